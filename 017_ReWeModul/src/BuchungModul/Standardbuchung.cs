/*
 * Holds one booking, a row in the buchung table, and posts it. An instance is filled by the
 * caller, by Load from the database, or as a carry-forward copy of another booking. The posting
 * methods insert the row, create the individual Soll and Haben entries (Buchungsvorgang), create
 * or settle open items and payments, and update linked documents. The transactional entry points
 * (StandardBuchungVerbuchen, OPBuchung, SaldenvortragsBuchung, AufteilenVerbuchen and the static
 * VortragsBuchung) call BuchungVerbuchen before they create any entry that references this
 * instance, and they run the sum and open-item consistency checks before committing. State passes
 * between these calls through fields: the three tax-key slots, the tax accounts derived from slot
 * 0 and the aufteilen flag. Delete removes the same chain inside one transaction and then lowers
 * the numbers of later bookings of the fiscal year.
 */
using System;
using System.Collections;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul;
using FormularModul;
using GeschäftspartnerModul;
using System.Collections.Generic;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.LaufendeNummern;
using BelegeModul;
using WährungsModul;
using WindowsControlLibrary.Globalization;

namespace BuchungModul
{

    /// <summary>
    /// Klasse für Standard Summen Buchungen
    /// Vorgänge in der Datenbank: Buchung, Buchungsvorgang, OP
    /// </summary>
    public class Standardbuchung : ILockableDatensatz
    {
        #region membervariablen
        /// <summary>
        /// Connection taken from the user's Datenbankverbindung. Every BeginTransaction, Commit and
        /// Rollback of this class goes through it, including the static VortragsBuchung, which
        /// takes the same property from its user argument.
        /// </summary>
        private DB_Connection dbConn;
        private User user;
        /// <summary>
        /// Row lock on this buchung row. Only the constructor that loads an existing booking
        /// creates it, so it stays null for new bookings and carry-forward copies; Editiermodus and
        /// LeaveEditmode test for null before using it.
        /// </summary>
        private DataRowLocker rowVersionInfo;
        /// <summary>
        /// Taken once in the constructors, or copied from the source booking for a carry-forward
        /// copy. It supplies the rounding precision, the Soll-Besteuerung flag, the DATEV setting
        /// and all fixed counter accounts used by the posting methods.
        /// </summary>
        private readonly FiBuParameter fibuParameter;
        /// <summary>
        /// Number of tax slots. The arrays stSchl, Steuersatz, StSchlWert, SteuerBetrag and
        /// stSchlIDs all have this length. Index i maps to the database columns with suffix i+1, so
        /// slot 0 is SteuerschluesselID1, fpSteuersatz1, fpSteuerBetrag1 and fpStSchlWert1.
        /// </summary>
        public const int StSchlCount = 3;
        public string BuchungText = "";
        /// <summary>
        /// Text that AufteilenVerbuchen uses for split lines on customer, supplier or collective
        /// accounts in place of the line's own BuchungText.
        /// </summary>
        public string AusgangBuchText = "";
        public string Belegnummer1 = "";
        /// <summary>
        /// Written to aUrsprungsBelegnr1 on insert and read back by Load. Save does not update it,
        /// unlike Belegnummer1 and Belegnummer2.
        /// </summary>
        public string UrsprungsBelegnummer1 = "";
        public string Belegnummer2 = "";
        /// <summary>
        /// Stays 0 until BuchungVerbuchen inserts the row and stores the generated ID. Save,
        /// Delete, the lookup helpers and the consistency checks build their SQL with this value,
        /// so they only work after an insert or Load.
        /// </summary>
        private int BuchungID = 0;
        public DateTime Belegdatum;
        public DateTime BuchungDatum;
        /// <summary>
        /// Holds the entry created last. The posting methods overwrite it with every new
        /// Buchungsvorgang and use it only to call SpeichernBelegNr on that entry.
        /// BuchungsvorgängeLöschen relies on it holding the last loaded entry when its loop ends.
        /// </summary>
        private Buchungsvorgang aktBuchVorgang;
        private BuchungPeriode aktPeriode;
        /// <summary>
        /// The account number and account kind together identify each side. The KontoHaben and
        /// KontoSoll getters rebuild the cached objects from these two values, and they return null
        /// unless both are set.
        /// </summary>
        private int kontoHabenNr;
        private int kontoSollNr;
        private IKontoInterface kontoHaben;
        private IKontoInterface kontoSoll;
        private KontoArt kontoArtHaben;
        private KontoArt kontoArtSoll;
        /// <summary>
        /// Tax keys for the three slots. Slot 0 drives every tax calculation and the derived tax
        /// accounts. Slots 1 and 2 are only filled by Load or by an assigned array, and
        /// BuchungVerbuchen writes all three to the row.
        /// </summary>
        private Steuerschlüssel[] stSchl = new Steuerschlüssel[StSchlCount];
        public decimal Betrag;
        public decimal SkontoBetrag;
        public decimal SkontoSteuer;
        /// <summary>
        /// Parallel per-slot values. Steuersatz is the rate, StSchlWert is the value returned by
        /// BruttoSteuernAbschlagen for Betrag, and SteuerBetrag is Betrag minus that value.
        /// SteuernErmitteln fills slot 0 and clears slots 1 and 2. AufteilenVerbuchen instead adds
        /// up the tax amounts of the split lines per slot.
        /// </summary>
        public decimal[] Steuersatz = new decimal[StSchlCount];
        public decimal[] StSchlWert = new decimal[StSchlCount];
        public decimal[] SteuerBetrag = new decimal[StSchlCount];
        private ZahlungsArt zahlungsArt;
        private Zahlungsbedingung aktZahlungsbedingung;
        /// <summary>
        /// Output of SteuerschlüsselPrüfen. It holds the tax key ID and the key kind derived from
        /// the account pair; 0 and NullSchlüssel mean no tax.
        /// </summary>
        public int tmpSteuerschlüssel;
        public SchlüsselArt tmpSteuerschlüsselArt;
        /// <summary>
        /// When true, the posting methods also create a WiederkehrendeBuchung from this booking and
        /// its Konten, and Delete removes it again for Ausgangsbeleg and SaldenvortragSK bookings.
        /// </summary>
        public bool PeriodischVerbuchen;
        /// <summary>
        /// The value -1 tells StandardBuchungVerbuchen and AufteilenVerbuchen to use the user's
        /// standard payment terms for the recurring booking. Any other value is passed on as the
        /// payment-terms ID.
        /// </summary>
        public int WiederkehrendeZBEDID;
        public ZephirDate DatumletzteBuchung;
        public int AnzWiederholungen;
        public bool OhneEndZeitpunkt;
        public int SitzungID;
        /// <summary>
        /// Kept in step with aktPeriode by the AktPeriode setter and set by Load, so that the
        /// AktPeriode getter can create the period object on first use.
        /// </summary>
        private int periodeID;
        private string kostenstelle = "";
        private string kostenträger = "";
        /// <summary>
        /// Batch state of the row. A new insert always stores Offen. Delete reads the current value
        /// from the database and refuses when it is Geschlossen.
        /// </summary>
        private StapelKennzeichenTyp stapelKennzeichen = StapelKennzeichenTyp.Offen;
        /// <summary>
        /// Split-booking flag. When it is true, BuchungVerbuchen skips SteuernErmitteln so that the
        /// tax sums prepared by AufteilenVerbuchen are kept. StandardBuchungVerbuchen then also
        /// skips the entries, the cost-centre postings and the carry-forward copies. The successful
        /// paths and most failure paths reset it to false.
        /// </summary>
        private bool aufteilen = false;
        /// <summary>
        /// When true, BuchungsvorgängeBuchen and VortragBuchungsvorgängeBuchen add SkontoBetrag to
        /// the amount posted on the person-account side and on the receivables or payables entry.
        /// </summary>
        public bool SkontoEin;
        /// <summary>
        /// Marks carry-forward bookings. BuchungsvorgängeBuchen uses it so that, with SkontoEin, a
        /// Saldenvortrag Sachkonto other than the Sachkonto carry-forward account is treated like a
        /// person account.
        /// </summary>
        public bool VortragBuchung = false;
        /// <summary>Beleg-ID der Datenbank-Belegtabelle zu einer erstellten Buchung</summary>
        private int urBelegID = 0;
        /// <summary>
        /// Read from BearbeiterID by Load and copied into carry-forward copies. An insert always
        /// stores the posting user's ID instead.
        /// </summary>
        private int bearbeiterID;
        /// <summary>
        /// Cost centres per side. The cost objects (KTR) use the same Kostenstelle type.
        /// BuchungVerbuchen turns them into the Kostenstelle and Kostenträger text columns, and
        /// KostenstellenVerbuchen books net turnover on them for Sachkonto sides.
        /// </summary>
        private Kostenstelle kstSoll;
        private Kostenstelle kstHaben;
        private Kostenstelle ktrSoll;
        private Kostenstelle ktrHaben;
        public Herkunft Herkunft;
        /// <summary>
        /// Split lines for AufteilenVerbuchen and for the recurring-booking template. Each line
        /// carries its own account, side, amounts, tax key and cost objects.
        /// </summary>
        public List<Hilfskonto> Konten = new List<Hilfskonto>();
        /// <summary>
        /// IDs of the open items that OPBuchung settles in its ausbuchen, teilausbuchen and
        /// ausbuchenmitZahlung cases. The caller fills the list before calling OPBuchung.
        /// </summary>
        public List<int> OPs = new List<int>();
        private int[] stSchlIDs = new int[StSchlCount];
        /// <summary>
        /// Accounts derived from tax slot 0. Only the AktStSchl getter and setter assign them, so
        /// they are current only after AktStSchl has been read or assigned. BuchungsvorgängeBuchen
        /// reads AktStSchl before it uses VStKonto and MwstKonto.
        /// </summary>
        private IKontoInterface KostenKonto;
        private IKontoInterface ErlösKonto;
        private IKontoInterface SkontoKonto;
        private IKontoInterface MwstKonto;
        private IKontoInterface VStKonto;
        public int DatevSchl;
        /// <summary>
        /// Working objects of OPBuchung and ZahlungLöschen. They hold the payment, its current
        /// position, the allocation of a position to an open item, and the open item being settled.
        /// </summary>
        private Zahlung aktZahlung;
        private Zahlungsposition aktPosition;
        private OPZahlungZuordnung opZahlungZuordnung;
        private OffenePosten aktOPBuchung;
        /// <summary>
        /// Running booking number. Only Load (from the stored Nummer) and BuchungVerbuchen (a new
        /// number for the fiscal year) set it, so it is null on a new instance until the insert.
        /// </summary>
        private LaufendeNummer nummer;
        private bool datevAktiv;
        /// <summary>
        /// Exchange rate of the booking. The constructor for new bookings sets it to 1.00.
        /// OPBuchung and OPVerbuchen copy it onto payments and open items, and WertAnzeigen and
        /// WertEingeben multiply or divide by it.
        /// </summary>
        private decimal kurs;
        private int währungID;
        private Währung währung;
        /// <summary>
        /// True when währungID differs from the client currency of User.Current. Load, the Währung
        /// setter and the constructors recompute it; the constructor for new bookings sets it to
        /// false.
        /// </summary>
        private bool isFremdwährung;
        #endregion

        #region properties

        public int ID
        {
            get { return BuchungID; }
        }

        /// <summary>
        /// Parses the stored running number as an integer. Because nummer is only set by Load and
        /// BuchungVerbuchen, reading this on an unsaved instance fails.
        /// </summary>
        public int Nummer
        {
            get { return int.Parse(nummer.Nummer); }
        }

        /// <summary>
        /// The getter creates the period from periodeID on first access when the ID is valid;
        /// otherwise it returns the cached object, which may be null. The setter keeps periodeID in
        /// step, and null resets it to 0.
        /// </summary>
        public BuchungPeriode AktPeriode
        {
            get
            {
                // BuchungVerbuchen and a few other methods read the aktPeriode field directly, so
                // code that only set periodeID must read this property once before an insert.
                if (aktPeriode == null && DatensatzToolkit.IsValidID(periodeID))
                {
                    aktPeriode = new BuchungPeriode(User.Current, periodeID);
                }
                return aktPeriode;
            }
            set
            {
                aktPeriode = value;
                if (aktPeriode != null)
                    periodeID = aktPeriode.ID;
                else
                    periodeID = 0;
            }
        }

        /// <summary>Beleg-ID der Datenbank-Belegtabelle zu einer erstellten Buchung</summary>
        public int UrBelegID { get { return urBelegID; } set { urBelegID = value; } }

        public bool DatevAktiv
        {
            get { return datevAktiv; }
            set { datevAktiv = value; }
        }

        /// <summary>
        /// Builds a User object for bearbeiterID on every access and returns its full name, or an
        /// empty string when the ID is not valid.
        /// </summary>
        public string Bearbeiter
        {
            get
            {
                if (!DatensatzToolkit.IsValidID(bearbeiterID))
                    return "";
                var user = new User(this.user, bearbeiterID);
                return user.VollName;
            }
        }

        /// <summary>
        /// Rounding precision for tax and skonto amounts, taken from the FiBu parameters.
        /// </summary>
        private int NachkommaStelle { get { return fibuParameter.NachkommaStelle; } }

        /// <summary>
        /// Read-only for callers; only Load and Delete change the cached value.
        /// </summary>
        public StapelKennzeichenTyp StapelKennzeichen
        {
            get { return stapelKennzeichen; }
        }

        public ZahlungsArt ZahlungsArt
        {
            get { return zahlungsArt; }
            set { zahlungsArt = value; }
        }

        public Zahlungsbedingung Zahlungsbedingung
        {
            get { return aktZahlungsbedingung; }
            set { aktZahlungsbedingung = value; }
        }

        /// <summary>
        /// Returns the Haben account and rebuilds it through KontoFactory from kontoHabenNr and
        /// kontoArtHaben when the cache is empty or the cached SachKonto or PersonKonto reports a
        /// changed row version. An invalid number or a missing kind clears the cache and returns
        /// null. The setter stores the object and copies its number and kind, or clears both for
        /// null.
        /// </summary>
        public IKontoInterface KontoHaben
        {
            get
            {
                if (DatensatzToolkit.IsValidID(kontoHabenNr) && kontoArtHaben != null)
                {
                    // The && binds tighter than ||, so a cached account is replaced only if it is
                    // null, or if it is a SachKonto or a PersonKonto whose RowLockerVersionChanged
                    // is true.
                    if (kontoHaben == null || kontoHaben is FiBuModul.SachKonto && ((FiBuModul.SachKonto)kontoHaben).RowLockerVersionChanged || kontoHaben is PersonKonto && ((PersonKonto)kontoHaben).RowLockerVersionChanged)
                    {
                        kontoHaben = KontoFactory.CreateKonto(user, kontoHabenNr, kontoArtHaben);
                    }
                }
                else
                {
                    kontoHaben = null;
                }

                return kontoHaben;
            }
            set
            {
                kontoHaben = value;
                if (kontoHaben != null)
                {
                    kontoHabenNr = kontoHaben.KontoNr;
                    kontoArtHaben = kontoHaben.KontoArt;
                }
                else
                {
                    kontoHabenNr = 0;
                    kontoArtHaben = null;
                }
            }
        }

        /// <summary>
        /// Same caching and rebuild rules as KontoHaben, applied to the Soll side through
        /// kontoSollNr and kontoArtSoll.
        /// </summary>
        public IKontoInterface KontoSoll
        {
            get
            {
                if (DatensatzToolkit.IsValidID(kontoSollNr) && kontoArtSoll != null)
                {
                    if (kontoSoll == null || kontoSoll is FiBuModul.SachKonto && ((FiBuModul.SachKonto)kontoSoll).RowLockerVersionChanged || kontoSoll is PersonKonto && ((PersonKonto)kontoSoll).RowLockerVersionChanged)
                    {
                        kontoSoll = KontoFactory.CreateKonto(user, kontoSollNr, kontoArtSoll);
                    }
                }
                else
                {
                    kontoSoll = null;
                }

                return kontoSoll;
            }
            set
            {
                kontoSoll = value;
                if (kontoSoll != null)
                {
                    kontoSollNr = kontoSoll.KontoNr;
                    kontoArtSoll = kontoSoll.KontoArt;
                }
                else
                {
                    kontoSollNr = 0;
                    kontoArtSoll = null;
                }
            }
        }

        /// <summary>
        /// Gives tax slot 0, creating a zero key (ID 0) when the slot is empty. Both getter and
        /// setter refresh the revenue, cost, input-tax and skonto accounts from the key. MwstKonto
        /// is the key's MwStKonto with Soll-Besteuerung and its MwStNFKonto otherwise. Assigning
        /// null stores a zero key.
        /// </summary>
        public Steuerschlüssel AktStSchl
        {
            get
            {
                if (stSchl[0] == null)
                {
                    stSchl[0] = new Steuerschlüssel(user, 0);
                }
                ErlösKonto = stSchl[0].Erlöskonto;
                KostenKonto = stSchl[0].Kostenkonto;
                VStKonto = stSchl[0].VstKonto;
                SkontoKonto = stSchl[0].SkontoKonto;
                MwstKonto = fibuParameter.SollBesteuerung ? stSchl[0].MwStKonto : stSchl[0].MwStNFKonto;
                return stSchl[0];
            }
            set
            {
                if (value == null)
                    stSchl[0] = new Steuerschlüssel(user, 0);
                else
                    stSchl[0] = value;

                ErlösKonto = stSchl[0].Erlöskonto;
                KostenKonto = stSchl[0].Kostenkonto;
                VStKonto = stSchl[0].VstKonto;
                SkontoKonto = stSchl[0].SkontoKonto;
                MwstKonto = fibuParameter.SollBesteuerung ? stSchl[0].MwStKonto : stSchl[0].MwStNFKonto;
            }
        }

        /// <summary>
        /// Gives or replaces the whole slot array by reference. BuchungVerbuchen reads indexes 0 to
        /// 2, so an assigned array needs at least StSchlCount entries.
        /// </summary>
        public Steuerschlüssel[] Steuerschlüssel
        {
            get { return stSchl; }
            set { stSchl = value; }
        }

        public Kostenstelle KSTSoll
        {
            set { kstSoll = value; }
            get { return kstSoll; }
        }

        public Kostenstelle KSTHaben
        {
            set { kstHaben = value; }
            get { return kstHaben; }
        }

        public Kostenstelle KTRSoll
        {
            set { ktrSoll = value; }
            get { return ktrSoll; }
        }

        public Kostenstelle KTRHaben
        {
            set { ktrHaben = value; }
            get { return ktrHaben; }
        }

        /// <summary>
        /// Text columns filled by BuchungVerbuchen from the cost-centre objects, or read by Load;
        /// on an unsaved instance they stay empty.
        /// </summary>
        public string Kostenstelle
        {
            get { return kostenstelle; }
        }

        public string Kostenträger
        {
            get { return kostenträger; }
        }

        public decimal Kurs
        {
            set { kurs = value; }
            get { return kurs; }
        }

        /// <summary>
        /// The setter stores the object, takes its ID (0 for null) and recomputes isFremdwährung
        /// against the client currency of User.Current. The getter loads the currency by währungID
        /// on first access, which is how instances built by Load or by the copy constructor obtain
        /// it.
        /// </summary>
        public Währung Währung
        {
            set
            {
                währung = value;
                if (währung != null)
                    währungID = value.ID;
                else
                    währungID = 0;
                isFremdwährung = (währungID != User.Current.Mandant.WährungID);
            }
            get
            {
                if (währung == null)
                {
                    währung = Währung.GetByID(währungID);
                }
                return währung;
            }
        }

        public bool IsFremdwährung
        {
            get { return isFremdwährung; }
        }

        /// <returns>true wenn die Buchung auf mehrere Konten aufgeteilt wird</returns>
        public bool Aufteilen
        {
            get { return aufteilen; }
            set { aufteilen = value; }
        }
        #endregion

        #region konstruktoren
        /// <summary>Erstellen neuer Standardbuchung ab Buchung 3</summary>
        public Standardbuchung(User user)
        {
            // Creates an unsaved booking. BuchungID stays 0, the currency is the client currency
            // at rate 1.00, DATEV export is on and the batch state is Offen. No row lock is
            // created, so Editiermodus reports true only through IsNew.
            this.user = user;
            dbConn = user.Datenbankverbindung;
            fibuParameter = FiBuModul.FiBuParameter.GetFibuParameter(user);
            BuchungID = 0;
            stapelKennzeichen = StapelKennzeichenTyp.Offen;
            währungID = user.Mandant.WährungID;
            kurs = 1.00M;
            isFremdwährung = false;
            OPs = new List<int>();
            datevAktiv = true;

            // Both flags stay true until a posting method commits; Reject clears them without
            // touching the field values.
            isnew = true;
            modified = true;
            Aufteilen = false;
        }

        /// <summary>Aufgerufen durch BuchungenListe mit neuer BuchungID für eine Standardbuchung</summary>
        /// <param name="BuchungID"></param>
        public Standardbuchung(User user, int BuchungID)
        {
            // Load runs first and throws when no row has this ID, so the row lock is created only
            // for a booking that exists.
            this.user = user;
            datevAktiv = true;
            Aufteilen = false;
            fibuParameter = FiBuModul.FiBuParameter.GetFibuParameter(user);
            dbConn = user.Datenbankverbindung;
            this.BuchungID = BuchungID;
            Load();
            rowVersionInfo = CreateDataRowLocker();
        }

        /// <summary>Erstellen neue Vorträgbuchung aus der bestehenden</summary>
        public Standardbuchung(Standardbuchung buchung, KontoSeite seite)
        {
            // Builds an unsaved carry-forward copy for one side. The chosen side keeps the source
            // account, and the other side gets the Saldenvortrag account that matches its kind
            // from the FiBu parameters. The copy is never saved here; callers run BuchungVerbuchen
            // and BuchungsvorgängeBuchen on it inside their own transaction.
            this.user = User.Current;
            dbConn = user.Datenbankverbindung;
            BuchungID = 0;
            datevAktiv = true;
            stapelKennzeichen = StapelKennzeichenTyp.Offen;
            fibuParameter = buchung.fibuParameter;
            OPs = new List<int>();

            // Reuses the session of the current period. If there is none, it creates, saves and
            // releases a new session named Vortragsbuchung. The copy takes its SitzungID and
            // period from that session rather than from the source booking.
            Sitzung aktSitzung = Sitzung.SitzungAktPeriode();
            if (aktSitzung == null)
            {
                aktSitzung = new Sitzung(user);
                aktSitzung.QueryEditmode();
                aktSitzung.Bezeichnung = "Vortragsbuchung";
                aktSitzung.Save();
                aktSitzung.LeaveEditmode();
            }
            SitzungID = aktSitzung.ID;
            aktPeriode = aktSitzung.AktPeriode;


            Herkunft = Herkunft.SaldenvortragSK;
            VortragBuchung = true;

            BuchungText = "Vortragsbuchung";
            BuchungDatum = buchung.BuchungDatum;
            Belegdatum = buchung.Belegdatum;
            // Both document numbers get the prefix "SV ", so a source number "RE-10" becomes "SV
            // RE-10", and an empty second number becomes "SV ".
            Belegnummer1 = "SV " + buchung.Belegnummer1;
            Belegnummer2 = "SV " + buchung.Belegnummer2;

            kurs = buchung.Kurs;
            währungID = buchung.währungID;
            isFremdwährung = (währungID != User.Current.Mandant.WährungID);
            if (seite == KontoSeite.Soll)
            {
                KontoSoll = buchung.KontoSoll;
                // The field kontoSoll is current here because the KontoSoll setter on the line
                // above stored the object.
                if (kontoSoll.KontoArt == KontoArt.Sachkonto)
                {
                    KontoHaben = fibuParameter.SaldenvortragSKkonto;
                    // A Sachkonto side carries only the net amount when the source had a tax key.
                    // For example, Betrag 119.00 with SteuerBetrag[0] 19.00 and key ID 7 gives
                    // 100.00, while key ID 0 keeps 119.00. Reading buchung.AktStSchl also creates
                    // a zero key on the source if its slot 0 was empty.
                    Betrag = buchung.AktStSchl.ID == 0 ? buchung.Betrag : buchung.Betrag - buchung.SteuerBetrag[0];
                }

                else if (kontoSoll.KontoArt == KontoArt.Kunde)
                {
                    // Customer and supplier sides keep the gross Betrag and are matched with the
                    // customer or supplier carry-forward account.
                    KontoHaben = fibuParameter.SaldenvortragKukonto;
                    Betrag = buchung.Betrag;
                }
                else
                {
                    KontoHaben = fibuParameter.SaldenvortragLikonto;
                    Betrag = buchung.Betrag;
                }
            }
            else
            {
                // Mirror of the Soll branch: the Haben account is kept, and the carry-forward
                // account goes to the Soll side with the same amount rules.
                KontoHaben = buchung.KontoHaben;
                if (kontoHaben.KontoArt == KontoArt.Sachkonto)
                {
                    KontoSoll = fibuParameter.SaldenvortragSKkonto;
                    Betrag = buchung.AktStSchl.ID == 0 ? buchung.Betrag : buchung.Betrag - buchung.SteuerBetrag[0];
                }
                else if (kontoHaben.KontoArt == KontoArt.Kunde)
                {
                    KontoSoll = fibuParameter.SaldenvortragKukonto;
                    Betrag = buchung.Betrag;
                }
                else
                {
                    KontoSoll = fibuParameter.SaldenvortragLikonto;
                    Betrag = buchung.Betrag;
                }
            }
            // The copy carries no cost centres. The cost objects, the tax arrays and the Konten
            // list keep their defaults.
            kstHaben = null;
            kstSoll = null;
            bearbeiterID = buchung.bearbeiterID;
            DatevSchl = buchung.DatevSchl;
            SkontoBetrag = buchung.SkontoBetrag;
            SkontoEin = buchung.SkontoEin;
            PeriodischVerbuchen = buchung.PeriodischVerbuchen;
            datevAktiv = buchung.datevAktiv;
            urBelegID = 0;
            // The zero key is assigned last, so the copy posts without tax in
            // BuchungsvorgängeBuchen and its derived tax accounts belong to key 0.
            AktStSchl = new Steuerschlüssel(user, 0);
        }

        #endregion


        #region ILockableDatensatz Members




        /// <summary>
        /// Record state flags of the ILockableDatensatz contract. isnew and modified start true for
        /// new bookings, and deleted is set only after a successful Delete.
        /// </summary>
        private bool isnew;
        private bool modified;
        private bool deleted;
        public bool IsNew { get { return isnew; } }
        public bool Modified { get { return modified; } }
        public bool Deleted { get { return deleted; } }
        public void SetModified() { modified = true; }
        /// <summary>
        /// Writes the editable header fields (document date, text, both document numbers, DATEV key
        /// and DATEV flag) to the existing row. It then calls SpeichernKorrektur on every
        /// Buchungsvorgang of the booking with the new text and on every open item of the booking,
        /// all inside one transaction. It needs a loaded booking, because it updates by ID and
        /// calls Modify on the row lock. On any error the transaction is rolled back and the
        /// exception is rethrown.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("buchung", "BuchungID=" + ID, new Parameter("dateBelegdatum", Belegdatum),
                    new Parameter("aBuchungText", BuchungText), new Parameter("aBelegnr1", Belegnummer1),
                    new Parameter("aBelegnr2", Belegnummer2), new Parameter("DatevSteuerschluessel", DatevSchl),
                    new Parameter("bDatevAktiv", DatevAktiv)
                    );
                //korrektur in buchungsVorgängen
                IList buchvorgIdLst = dbConn
                    .getSingleColumn("select BuchungvorgangID from Buchungsvorgang where buchungID = " + ID);

                // getSingleColumn is iterated as strings, and each ID is parsed before the entry
                // is loaded and corrected.
                foreach (string buchvorgID in buchvorgIdLst)
                {
                    Buchungsvorgang bv = new Buchungsvorgang(user, int.Parse(buchvorgID));
                    bv.SpeichernKorrektur(BuchungText);
                }

                //korrektur in Offenen posten
                IList opIdLst = dbConn.getSingleColumn("select opID from offene_posten where buchungID = " + ID);
                
                foreach (string opId in opIdLst)
                {
                    OffenePosten op = new OffenePosten(user, int.Parse(opId));
                    op.SpeichernKorrektur();
                }

                // The flags and the row version are updated before Commit, so a failing Commit
                // leaves them changed while the data is rolled back.
                modified = false;
                isnew = false;
                rowVersionInfo.Modify();
                dbConn.Commit();
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }
        /// <summary>
        /// Diese Methode setzt den geänderten Datensatz auf den Ausgangszustand zurück
        /// </summary>
        public void Reject()
        {
            // Only the in-memory flags are reset. Fields that the caller changed are not reloaded,
            // and a new booking no longer reports IsNew afterwards.
            if (isnew) { modified = false; isnew = false; } // Wurde der Datensatz neu angelegt, wird sämtliche Änderung für Nichtig erklärt
            modified = false; // Änderungen sind für nichtig erklärt
        }
        /// <summary>Löschen einer Standardbuchung
        /// Aufruf durch BuchungsListe.BuchungLöschenMenuItem_Click</summary>
        public void Delete()
        {
            // The batch state is read again from the database instead of the cached field, so a
            // session closed since Load still blocks deletion.
            stapelKennzeichen =
                (StapelKennzeichenTyp)
                int.Parse(
                    dbConn.gettext(
                        "select eStapelKennzeichen from Buchung where BuchungID=" + ID));
            if (stapelKennzeichen == StapelKennzeichenTyp.Geschlossen)
                throw new ApplicationException(Sprachtools.Translate("Die Sitzung ist bereits geschlossen!"));
            if (Deleted) throw new ApplicationException(Sprachtools.Translate("Die Buchung ist bereits gelöscht!"));

            // In the last month of the previous year, or while the year-end closing is
            // preliminary, a booking that touches an account with balance carry-over cannot be
            // deleted.
            if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr ||
                AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
            {
                if (KontoSoll.Saldoübernahme || KontoHaben.Saldoübernahme)
                    throw new ZephirIllegalOperationException(
                        Sprachtools.Translate(
                            "Die Buchung Nr.{0} kann nicht gelöscht werden\nda sie im Vorjahr liegt!",
                            nummer));
            }
            // QueryEditmode takes the row lock and reloads every field with Load before anything
            // is removed. It runs outside the try block, so its own ApplicationException for a
            // lock held by another user reaches the caller directly.
            QueryEditmode();

            try
            {
                // Order inside the transaction: entries first, then open items, payments and
                // recurring templates according to Herkunft, then the document links, and only
                // then the buchung row. The open-item check and the renumbering follow, so a
                // failure in any step rolls back all of them.
                dbConn.BeginTransaction();
                //Buchungsvorgänge
                BuchungsvorgängeLöschen();

                // Outgoing invoices and Sachkonto carry-forward bookings own an open item and may
                // own a recurring template.
                if (Herkunft == Herkunft.Ausgangsbeleg || Herkunft == Herkunft.SaldenvortragSK)
                {
                    // 0. Herkunft = OP
                    OffenePostenLöschen();
                    // Ist die Buchung eine periodische Routine, dann muss der Eintrag in der wiederkehrenden Tabelle gelöscht werden
                    if (PeriodischVerbuchen)
                    {
                        WiederkehrendeBuchungLöschen();
                    }
                }

                // Payments created from the open-item list are reversed by ZahlungLöschen, which
                // reopens or deletes the settled open items.
                if (Herkunft == Herkunft.Zahlung || Herkunft == Herkunft.ZahlungDirekt)
                {
                    // 1. Herkunft = OP , Zahlung
                    ZahlungLöschen();
                }
                // Incoming invoices and credit notes only own an open item.
                if (Herkunft == Herkunft.Eingangsrechnung || Herkunft == Herkunft.Eingangsgutschrift) 
                {
                    OffenePostenLöschen();
                }

                #region Löschen aus der Belegtabelle
                // BelegID steht klappt bei allen BeleggängeArten, außer beim Vortrag
                if (urBelegID != 0)
                {
                    // The linked document is marked as not posted again, and its edit mode is
                    // released even when Save fails.
                    IBeleg bl = new Beleg_aus_DB(urBelegID);
                    try
                    {
                        bl.QueryEditmode();
                        bl.Verbucht = false;
                        bl.Save();
                    }
                    finally
                    {
                        bl.LeaveEditmode();
                    }
                }
                // Der Kassenbeleg muss aber korrigiert werden
                string kassenbelegID = dbConn.gettext("select  kassenbelegID from Kassenbeleg where buchungID =" + ID);
                // A Kassenbeleg that points to this booking is marked unposted and detached by
                // setting its BuchungID to 0. A null result of the lookup skips this step.
                if (kassenbelegID != null)
                {
                    Kassenbeleg kb = new Kassenbeleg(user, int.Parse(kassenbelegID));
                    kb.Verbucht = false;
                    kb.BuchungID = 0;
                    kb.Save();
                }
                #endregion


                // Buchung endgültig löschen
                dbConn.nonquery("delete from Buchung where BuchungID=" + ID);

                // Checked after the row is gone, because the person account's open items must
                // again match its balance once the open item and its entries are removed.
                if (!KonsistenzPrüfungOPSumme())
                    throw new ZephirIllegalOperationException(KonsistenzWarnung_OPSumme);

                // Runs inside the same transaction, so the renumbering is undone together with the
                // delete on rollback.
                NummernAktualisieren();
                deleted = true;
                dbConn.Commit();
            }
            catch (Exception e)
            {
                // On failure the split flag is cleared, the transaction is rolled back and the row
                // lock is released. Known exception types are turned into ApplicationExceptions
                // that name the booking number; any other exception is rethrown.
                aufteilen = false;
                dbConn.Rollback();
                LeaveEditmode();
                // A constraint violation means other records such as reminders or payments still
                // reference this booking, which the message reports as existing follow-up
                // documents.
                if (e is ZephirConstraintException)
                    throw new ApplicationException(
                        Sprachtools.Translate(
                            "Die Buchung Nr.{0} kann nicht gelöscht werden.\nEs sind bereits Folgebelege (Mahnung, Zahlung usw.) vorhanden!",
                            nummer));
                if (e is EditmodeFailedException)
                    throw new ApplicationException(
                        Sprachtools.Translate(
                            "Die Buchung Nr.{0} kann nicht gelöscht werden.\n{1}", nummer, e.Message));
                if (e is ZephirIllegalOperationException)
                    throw new ApplicationException(
                        Sprachtools.Translate(
                            "Die Buchung Nr.{0} kann nicht gelöscht werden.\n{1}", nummer, e.Message));
                throw e;
            }
        }


        /// <summary>Load-Methode für Standardbuchung ab Buchung 3</summary>
        private void Load()
        {
            // Reads the booking joined with its period and session, so a booking whose period or
            // session row is missing is reported as not found as well.
            using (IDataReaderEx result = dbConn.getResultReaderEx(
                "SELECT * FROM buchung bu, buchungsperiode p, sitzung si " +
                "WHERE si.SitzungID=bu.SitzungID AND p.PeriodeID=bu.PeriodeID AND bu.BuchungID=" + BuchungID))
            {
                if (!result.Read())
                {
                    throw new ApplicationException(
                        Sprachtools.Translate("Der Datensatz konnte nicht gefunden werden"));
                }
                BuchungText = result.GetString("aBuchungText");
                Herkunft = (Herkunft)result.GetInt32("eHerkunft");
                BuchungDatum = result.GetDateTime("dateaktDatum");
                Belegdatum = result.GetDateTime("dateBelegDatum");
                Belegnummer1 = result.GetString("aBelegnr1");
                UrsprungsBelegnummer1 = result.GetString("aUrsprungsBelegnr1");
                Belegnummer2 = result.GetString("aBelegnr2");
                kontoHabenNr = result.GetInt32("KontoHaben");
                kontoSollNr = result.GetInt32("KontoSoll");
                kostenstelle = result.GetString("Kostenstelle");
                kostenträger = result.GetString("Kostentraeger");
                bearbeiterID = result.GetInt32("BearbeiterID");
                DatevSchl = result.GetInt32("DatevSteuerschluessel");
                Betrag = result.GetDecimal("fpBetrag");
                SkontoBetrag = result.GetDecimal("fpSkonto");
                periodeID = result.GetInt32("PeriodeID");
                SitzungID = result.GetInt32("sitzungID");
                PeriodischVerbuchen = result.GetBoolean("bPeriodischVerbuchen");
                datevAktiv = result.GetBoolean("bDatevAktiv");
                BuchungID = result.GetInt32("BuchungID");
                kontoArtHaben = KontoArt.GetByID(result.GetInt32("eKontoArtHaben"));
                kontoArtSoll = KontoArt.GetByID(result.GetInt32("eKontoArtSoll"));
                stapelKennzeichen = (StapelKennzeichenTyp)result.GetInt32("eStapelKennzeichen");
                // urBelegID is read null-tolerantly, so a booking without a document link loads
                // with the value GetNullsafeInt returns for NULL.
                urBelegID = result.GetNullsafeInt("urBelegID");
                nummer = new LaufendeNummer(result.GetString("Nummer"));
                kurs = result.GetDecimal("fpKurs");
                währungID = result.GetInt32("waehrungID");
                // Foreign currency is judged against the client of User.Current, not of the user
                // passed to the constructor.
                isFremdwährung = (währungID != User.Current.Mandant.WährungID);
                string index;
                // Reads the three tax slots from the columns with suffix 1 to 3. For example, i =
                // 1 reads SteuerschluesselID2, fpSteuerBetrag2, fpSteuersatz2 and fpStSchlWert2
                // into index 1.
                for (int i = 0; i < stSchlIDs.Length; i++)
                {
                    index = (i + 1).ToString();
                    stSchlIDs[i] = DB_Connection.DBToInt(result.GetValue("SteuerschluesselID" + index));
                    SteuerBetrag[i] = result.GetDecimal("fpSteuerBetrag" + index);
                    Steuersatz[i] = result.GetDecimal("fpSteuersatz" + index);
                    StSchlWert[i] = result.GetDecimal("fpStSchlWert" + index);
                }

                result.Close();
            }

            // The tax-key objects are built only after the reader loop has finished and the reader
            // has been closed.
            int j;
            for (j = 0; j < stSchlIDs.Length; j++)
            {
                // A stored ID of -1 as converted by DBToInt leaves the slot null. Any other ID,
                // including 0, loads a Steuerschlüssel object.
                stSchl[j] = (stSchlIDs[j] == -1) ? null : new Steuerschlüssel(user, stSchlIDs[j]);
            }
        }
        #endregion

        /// <summary>Diese Methode speichert und verbucht eine einfache Standardbuchung</summary>
        /// <returns></returns>
        public bool StandardBuchungVerbuchen()
        {
            // Posts a single booking. The row is inserted first, then the optional recurring
            // template and the open item. Without aufteilen, the entries, the cost-centre postings
            // and the carry-forward copies follow. Everything runs in one transaction that is
            // committed only when both consistency checks pass.
            try
            {
                dbConn.BeginTransaction();
                // BuchungVerbuchen must come first: it computes the taxes and stores the new
                // BuchungID, and the template, the open item and the entries all reference this
                // instance.
                BuchungVerbuchen();
                if (PeriodischVerbuchen)
                {
                    // The recurring template receives this booking and the Konten list. With
                    // WiederkehrendeZBEDID -1 it gets the standard payment terms, and it takes the
                    // current Soll-Besteuerung setting.
                    WiederkehrendeBuchung wdhBuchung = new WiederkehrendeBuchung(user, this, Konten)
                    {
                        wdhZahlbedingungID = (WiederkehrendeZBEDID == -1) ? Zahlungsbedingung.GetStandardZBedingung(user).ID : WiederkehrendeZBEDID,
                        SollBesteuerung = fibuParameter.SollBesteuerung
                    };
                    wdhBuchung.Save();
                }
                // Creates the open item for the person-account side. The returned object is not
                // used here, and nothing is created when neither side is a customer or supplier.
                OPVerbuchen();

                // Nur bei einfachen Buchungen, die Standarttransaktion abschließen
                if (!aufteilen)
                {
                    // Split bookings stop after the open item; their entries are created by
                    // AufteilenVerbuchen from the Konten lines instead.
                    BuchungsvorgängeBuchen();
                    KostenstellenVerbuchen();
                    // In the last month of the previous year, or while the year-end closing is
                    // preliminary, a side whose account carries its balance over also gets a
                    // carry-forward copy. The copy is inserted and posted in the same transaction;
                    // no open item is created for it.
                    if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                    {
                        if (KontoSoll.Saldoübernahme)
                        {
                            Standardbuchung kopie = new Standardbuchung(this, KontoSeite.Soll);
                            kopie.BuchungVerbuchen();
                            kopie.BuchungsvorgängeBuchen();
                        }
                    }

                    if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                    {
                        if (KontoHaben.Saldoübernahme)
                        {
                            Standardbuchung kopie = new Standardbuchung(this, KontoSeite.Haben);
                            kopie.BuchungVerbuchen();
                            kopie.BuchungsvorgängeBuchen();
                        }
                    }
                }

                // Both checks run against data that is not yet committed. Their exceptions are
                // ApplicationException subclasses only if ZephirIllegalOperationException derives
                // from one, which decides which catch block wraps them.
                if (!KonsistenzPrüfungSumme()) throw new ZephirIllegalOperationException(KonsistenzWarnung_Summe);
                if (!KonsistenzPrüfungOPSumme()) throw new ZephirIllegalOperationException(KonsistenzWarnung_OPSumme);

                dbConn.Commit();
                // These flags change only after Commit succeeds.
                Aufteilen = false;
                isnew = false;
                modified = false;
                return true;
            }
            catch (ApplicationException aex)
            {
                // ApplicationExceptions are rolled back and rethrown with a translated prefix;
                // this branch leaves aufteilen unchanged.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler in der Buchung aufgetreten!\n{0}", aex.Message));
            }
            catch (Exception ex)
            {
                // Any other exception clears the split flag, rolls back and is rethrown unchanged.
                aufteilen = false;
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>Offenen Posten für Debitor oder Kreditor verbuchen</summary>
        /// <returns></returns>
        public OffenePosten OPVerbuchen()
        {
            // Creates the open item for the first person-account side found; Soll is checked
            // first. A customer or supplier on Soll gets UmsatzSoll = Betrag and a negative
            // Restbetrag, so 500.00 gives -500.00. The OP takes this booking's currency and rate,
            // and the method returns null when both sides are Sachkonten.
            if (KontoSoll.KontoArt == KontoArt.Kunde || KontoSoll.KontoArt == KontoArt.Lieferant)
            {
                OffenePosten op = new OffenePosten(user, this, KontoSoll);
                op.UmsatzSoll = Betrag;
                op.Restbetrag = -Betrag;
                op.SkontoAusrechnen();
                op.Währung = Währung;
                op.Kurs = Kurs;
                op.OPVerbuchen();
                return op;
            }
            else if (KontoHaben.KontoArt == KontoArt.Kunde || KontoHaben.KontoArt == KontoArt.Lieferant)
            {
                // A customer or supplier on Haben gets UmsatzHaben = Betrag and a positive
                // Restbetrag. This branch is reached only when Soll is not a person account.
                OffenePosten op = new OffenePosten(user, this, KontoHaben);
                op.UmsatzHaben = Betrag;
                op.Restbetrag = Betrag;
                op.Währung = Währung;
                op.Kurs = Kurs;
                op.SkontoAusrechnen();
                op.OPVerbuchen();
                return op;
            }
            return null;
        }


        /// <summary>
        /// Creates the skonto entries for one settled open item; nothing happens when its
        /// SkontoAbzug is 0. The net skonto goes to the key's skonto account and the tax part goes
        /// to its input-tax account for suppliers or its MwStKonto for customers, both against the
        /// person account. The side is chosen from the sign of the OP's Restbetrag.
        /// </summary>
        private void SkontoVerbuchen(OffenePosten aktOP)
        {
            string buchungstext = "Skonto ";
            // The text drops "Zahlung " and "Gutschrift " anywhere in the booking text, so
            // "Zahlung RE 12" becomes "Skonto RE 12".
            buchungstext += BuchungText.Replace("Zahlung ", "").Replace("Gutschrift ", "");

            if (aktOP.SkontoAbzug != 0)
            {
                // A zero-rate key on the open item's original booking is replaced in memory by the
                // default purchase key for supplier bookings or the default sales key for customer
                // bookings, so that the skonto carries tax. The supplier test comes first.
                if (aktOP.AktBuchung.AktStSchl.Schlüsselart == SchlüsselArt.NullSchlüssel
                    && (KontoSoll.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Lieferant))
                {
                    aktOP.AktBuchung.AktStSchl = new Steuerschlüssel(user, fibuParameter.StSchlEinkaufID);
                }
                else if (aktOP.AktBuchung.AktStSchl.Schlüsselart == SchlüsselArt.NullSchlüssel
                    && (KontoHaben.KontoArt == KontoArt.Kunde || KontoSoll.KontoArt == KontoArt.Kunde))
                {
                    aktOP.AktBuchung.AktStSchl = new Steuerschlüssel(user, fibuParameter.StSchlVerkaufID);
                }
                else
                {
                    // Reassigning the same key runs the AktStSchl setter, which refreshes the
                    // derived tax accounts of the open item's booking.
                    aktOP.AktBuchung.AktStSchl = aktOP.AktBuchung.AktStSchl;
                }

                Steuerschlüssel StSchl = aktOP.AktBuchung.AktStSchl;
                decimal steuersatz = StSchl.Steuersatz;
                // The tax part is SkontoAbzug minus the value BruttoSteuernAbschlagen returns for
                // it, rounded to NachkommaStelle. If that function returns 10.00 for a SkontoAbzug
                // of 11.90, SkontoSteuer is 1.90 and 10.00 goes to the skonto account.
                decimal skontoSteuer = aktOP.SkontoAbzug - FMath.BruttoSteuernAbschlagen(aktOP.SkontoAbzug, steuersatz);
                SkontoSteuer = Math.Round(skontoSteuer, NachkommaStelle);
                IKontoInterface vStKonto = StSchl.VstKonto;
                IKontoInterface mwStKonto = StSchl.MwStKonto;
                IKontoInterface skontoKonto = StSchl.SkontoKonto;

                // The first branch covers a positive Restbetrag with the person account on Soll
                // and a negative one with the person account on Haben. The else branch creates the
                // same pairs with the entry sides swapped. The four account-kind checks below are
                // separate ifs, so each one that matches adds its own pair.
                if ((KontoSoll.KontoArt == KontoArt.Kunde && aktOP.Restbetrag > 0)
                    || (KontoSoll.KontoArt == KontoArt.Lieferant && aktOP.Restbetrag > 0)
                    || (KontoHaben.KontoArt == KontoArt.Lieferant && aktOP.Restbetrag < 0)
                    || (KontoHaben.KontoArt == KontoArt.Kunde && aktOP.Restbetrag < 0))
                {
                    // Each pair is the net skonto followed by its tax. Both entries copy the
                    // document numbers of the open item through SpeichernBelegNr.
                    if (KontoSoll.KontoArt == KontoArt.Lieferant)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, skontoKonto, KontoHaben, (aktOP.SkontoAbzug - SkontoSteuer), KontoSeite.Haben, null, null, StSchl, buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, vStKonto, KontoHaben, SkontoSteuer, KontoSeite.Haben, null, null, StSchl, "VSt.aus " + buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    if (KontoHaben.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, skontoKonto, KontoSoll, (aktOP.SkontoAbzug - SkontoSteuer), KontoSeite.Soll, null, null, StSchl, buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, mwStKonto, KontoSoll, SkontoSteuer, KontoSeite.Soll, null, null, StSchl, "MwSt.aus " + buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    if (KontoHaben.KontoArt == KontoArt.Lieferant)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, skontoKonto, KontoSoll, (aktOP.SkontoAbzug - SkontoSteuer), KontoSeite.Soll, null, null, StSchl, buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, vStKonto, KontoSoll, SkontoSteuer, KontoSeite.Soll, null, null, StSchl, "VSt.aus " + buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    if (KontoSoll.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, skontoKonto, KontoHaben, (aktOP.SkontoAbzug - SkontoSteuer), KontoSeite.Haben, null, null, StSchl, buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, mwStKonto, KontoHaben, SkontoSteuer, KontoSeite.Haben, null, null, StSchl, "MwSt.aus " + buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                }
                else
                {
                    // Reversed direction: the same accounts and amounts as above, but a supplier
                    // on Soll books on the Soll side and a customer on Haben books on the Haben
                    // side.
                    if (KontoSoll.KontoArt == KontoArt.Lieferant)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, skontoKonto, KontoHaben, (aktOP.SkontoAbzug - SkontoSteuer), KontoSeite.Soll, null, null, StSchl, buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, vStKonto, KontoHaben, SkontoSteuer, KontoSeite.Soll, null, null, StSchl, "VSt.aus " + buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    if (KontoHaben.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, skontoKonto, KontoSoll, (aktOP.SkontoAbzug - SkontoSteuer), KontoSeite.Haben, null, null, StSchl, buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, mwStKonto, KontoSoll, SkontoSteuer, KontoSeite.Haben, null, null, StSchl, "MwSt.aus " + buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    if (KontoHaben.KontoArt == KontoArt.Lieferant)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, skontoKonto, KontoSoll, (aktOP.SkontoAbzug - SkontoSteuer), KontoSeite.Haben, null, null, StSchl, buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, vStKonto, KontoSoll, SkontoSteuer, KontoSeite.Haben, null, null, StSchl, "VSt.aus " + buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    if (KontoSoll.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, skontoKonto, KontoHaben, (aktOP.SkontoAbzug - SkontoSteuer), KontoSeite.Soll, null, null, StSchl, buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, mwStKonto, KontoHaben, SkontoSteuer, KontoSeite.Soll, null, null, StSchl, "MwSt.aus " + buchungstext);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                }
            }
        }


        /// <summary>Direktbuchung von Zahlung aus Tabelle OP</summary>
        /// <returns>true wenn erfolgreich verbucht wurde</returns>
        /// <param name="restbetrag"></param>
        /// <param name="zahlungsart"></param>
        /// <param name="OPrestbetrag"></param>
        /// <param name="bezahlt">gibt an, ob die Rechnung von der Offenen Tabelle aus bezahlt wurde</param>
        public bool OPBuchung(RestbetragDialogResult restbetrag, ZahlungsArt zahlungsart, decimal OPrestbetrag, bool bezahlt)
        {
            // Posts a payment booking made from the open-item list. RestbetragDialogResult picks
            // one of four ways to treat the open items in OPs and this booking's own amount. Every
            // case inserts the row first and builds a Zahlung with positions and OP allocations.
            // The carry-forward copies and both consistency checks follow, all inside one
            // transaction.
            bool minus = false;
            try
            {
                dbConn.BeginTransaction();
                // The row is inserted before the switch, so ID is valid for the payment's
                // BuchungID and for every entry created below.
                BuchungVerbuchen();
                switch (restbetrag)
                {
                    // offenlassen: this booking gets its entries and a new open item of its own,
                    // which is then tied to a payment of kind Kein for its full remaining amount
                    // and locked against further payment runs. This needs a customer or supplier
                    // on one side, since the OP returned by OPVerbuchen is used directly.
                    case RestbetragDialogResult.offenlassen:
                        BuchungsvorgängeBuchen();
                        OffenePosten aktOP = OPVerbuchen();
                        aktOP.QueryEditmode();
                        aktZahlung = new Zahlung(user, ZahlungsArt.Kein);
                        aktZahlung.Währung = Währung;
                        aktZahlung.Kurs = Kurs;
                        aktZahlung.QueryEditmode();
                        aktPosition = new Zahlungsposition(user, aktZahlung);
                        opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, aktOP);
                        // The allocation covers the absolute remaining amount without skonto; a
                        // Restbetrag of -250.00 allocates 250.00.
                        opZahlungZuordnung.ZahlungsBetrag = Math.Abs(aktOP.Restbetrag);
                        opZahlungZuordnung.SkontoAbzug = 0;
                        opZahlungZuordnung.Save();

                        aktPosition.SkontoBetrag = aktOP.SkontoAbzug;
                        aktPosition.OPBetrag = aktOP.Restbetrag;
                        aktPosition.KundenNummer = aktOP.Geschäftspartner.KontoArt.Bezeichnung + " " + aktOP.Geschäftspartner.KontoNr;
                        aktPosition.KundenOrt = aktOP.Geschäftspartner.Anschrift.Ort;
                        aktPosition.Firmenname = aktOP.Geschäftspartner.FirmBez1;
                        aktPosition.Firmenname2 = aktOP.Geschäftspartner.FirmBez2;
                        aktPosition.Betrag = Betrag;

                        aktPosition.Save();
                        // The payment lock is set on the new open item so that it is not offered
                        // for payment again.
                        aktOP.ZahlungGesperrt = true;
                        aktOP.Save();
                        aktOP.LeaveEditmode();

                        // The payment holds exactly one position, whose total is the absolute
                        // booking amount.
                        aktZahlung.GesamtBetrag = Math.Abs(Betrag);
                        aktZahlung.AnzahlDatensätze = 1;
                        aktZahlung.BuchungID = ID;
                        aktZahlung.Herkunft = Herkunft.Zahlung;
                        aktZahlung.Verbucht = true;
                        aktZahlung.Save();
                        aktZahlung.LeaveEditmode();

                        // A linked document is marked posted and closed, paid only when the caller
                        // passed bezahlt, and its already-paid amount is taken from the
                        // allocations of the new open item.
                        if (urBelegID != 0)
                        {
                            IBeleg bl = new Beleg_aus_DB(urBelegID);
                            try
                            {
                                bl.QueryEditmode();
                                if (bezahlt)
                                    bl.Bezahlt = true;

                                bl.Verbucht = true;
                                bl.Abgeschlossen = true;
                                bl.BereitsBezahlt = BereitsBezahlt(aktOP);
                                bl.Save();
                            }
                            finally
                            {
                                bl.LeaveEditmode();
                            }
                        }
                        break;
                    // ausbuchen: every open item in OPs is settled in full at this booking's rate.
                    // It gets its own currency-adjusted entries, skonto entries, payment position
                    // and allocation, and is then closed with the document date.
                    case RestbetragDialogResult.ausbuchen:
                        aktZahlung = new Zahlung(user, zahlungsart);
                        aktZahlung.Währung = Währung;
                        aktZahlung.Kurs = Kurs;
                        aktZahlung.QueryEditmode();
                        foreach (int OPID in OPs)
                        {
                            OffenePosten op = new OffenePosten(user, OPID);
                            // An open item flagged ZVSammel aborts the whole transaction; the
                            // message points to the 'Zahlungen buchen' function.
                            if (op.ZVSammel)
                                throw new ApplicationException(Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden"));
                            op.QueryEditmode();
                            // Setting ZahlungsBetrag to the full Restbetrag and Zahlungskurs to
                            // this rate before the entries are built lets
                            // BuchungsvorgängeBuchen(op) compute the exchange difference from the
                            // OP's own rate and this payment rate.
                            op.ZahlungsBetrag = op.Restbetrag;
                            op.Zahlungskurs = Kurs;
                            op.Save();
                            op.LeaveEditmode();
                            // The entries for the open item come before its skonto entries, and
                            // both read the item as saved above.
                            BuchungsvorgängeBuchen(op);
                            SkontoVerbuchen(op);

                            aktPosition = new Zahlungsposition(user, aktZahlung);
                            aktPosition.SkontoBetrag = op.SkontoAbzug;
                            aktPosition.OPBetrag = op.Restbetrag;
                            aktPosition.KundenNummer = op.Geschäftspartner.KontoArt.Bezeichnung + " " +
                                                       op.Geschäftspartner.KontoNr;
                            aktPosition.KundenOrt = op.Geschäftspartner.Anschrift.Ort;
                            aktPosition.Firmenname = op.Geschäftspartner.FirmBez1;
                            aktPosition.Firmenname2 = op.Geschäftspartner.FirmBez2;

                            opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, op);
                            // The allocation is the absolute remaining amount minus skonto;
                            // Restbetrag -1000.00 with SkontoAbzug 20.00 allocates 980.00.
                            opZahlungZuordnung.ZahlungsBetrag = Math.Abs(op.Restbetrag) - op.SkontoAbzug;
                            opZahlungZuordnung.SkontoAbzug = op.SkontoAbzug;
                            opZahlungZuordnung.Save();

                            // The sign is taken before OPAusbuchen closes the item. Negative items
                            // reduce the running payment total and positive ones increase it, so
                            // items of -300.00 and +100.00 without skonto give -300.00 and then
                            // -200.00, which becomes 200.00 after the loop.
                            minus = (op.Restbetrag < 0);
                            aktPosition.Betrag = Math.Abs(op.Restbetrag) - op.SkontoAbzug;

                            op.OPAusbuchen(new ZephirDate(Belegdatum));
                            if (minus)
                            {
                                aktZahlung.GesamtBetrag = aktZahlung.GesamtBetrag - aktPosition.Betrag;
                            }
                            else
                            {
                                aktZahlung.GesamtBetrag = aktZahlung.GesamtBetrag + aktPosition.Betrag;
                            }
                            aktZahlung.AnzahlDatensätze += 1;
                            // The exchange difference is booked per open item, after the item has
                            // been closed and before its position is saved.
                            aktZahlung.KursDifferenzBuchen(this, op);
                            aktPosition.Save();

                            // The open item's original document is marked paid, and its
                            // already-paid amount is refreshed from the allocations.
                            if (op.AktBuchung.urBelegID != 0)
                            {
                                IBeleg bl = new Beleg_aus_DB(op.AktBuchung.urBelegID);
                                try
                                {
                                    bl.QueryEditmode();
                                    bl.Bezahlt = true;
                                    bl.BereitsBezahlt = BereitsBezahlt(op);
                                    bl.Save();
                                }
                                finally
                                {
                                    bl.LeaveEditmode();
                                }
                            }
                        }

                        // Only the absolute value of the signed running total is stored on the
                        // payment.
                        aktZahlung.GesamtBetrag = Math.Abs(aktZahlung.GesamtBetrag);
                        aktZahlung.Herkunft = Herkunft.Zahlung;
                        aktZahlung.BuchungID = ID;
                        aktZahlung.Verbucht = true;
                        aktZahlung.Save();
                        aktZahlung.LeaveEditmode();

                        break;
                    // teilausbuchen: this booking's own entries are created once, then each open
                    // item in OPs receives a partial payment of Betrag and the remaining amount
                    // passed in OPrestbetrag. Each open item in the list receives the same two
                    // amounts.
                    case RestbetragDialogResult.teilausbuchen:
                        BuchungsvorgängeBuchen();
                        aktZahlung = new Zahlung(user, zahlungsart);
                        aktZahlung.Währung = Währung;
                        aktZahlung.Kurs = Kurs;
                        aktZahlung.QueryEditmode();
                        foreach (int OPID in OPs)
                        {
                            OffenePosten op = new OffenePosten(user, OPID);
                            if (op.ZVSammel)
                                throw new ApplicationException(Sprachtools.Translate("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden."));
                            op.QueryEditmode();
                            SkontoVerbuchen(op);

                            aktPosition = new Zahlungsposition(user, aktZahlung);
                            aktPosition.SkontoBetrag = op.SkontoAbzug;
                            aktPosition.OPBetrag = op.Restbetrag;
                            aktPosition.KundenNummer = op.Geschäftspartner.KontoArt.Bezeichnung + " " + op.Geschäftspartner.KontoNr;
                            aktPosition.KundenOrt = op.Geschäftspartner.Anschrift.Ort;
                            aktPosition.Firmenname = op.Geschäftspartner.FirmBez1;
                            aktPosition.Firmenname2 = op.Geschäftspartner.FirmBez2;
                            opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, op);
                            // The allocation and the position carry the booking amount as entered,
                            // without subtracting skonto.
                            opZahlungZuordnung.ZahlungsBetrag = Betrag;
                            opZahlungZuordnung.SkontoAbzug = op.SkontoAbzug;
                            opZahlungZuordnung.Save();
                            aktPosition.Betrag = Betrag;

                            // Both amounts are converted from this booking's rate into the OP's
                            // rate. With Betrag 100.00, Kurs 1.10 and op.Kurs 1.00, the rounded
                            // 110.00 is divided by 1.00, so the OP records a payment of 110.00.
                            op.ZahlungsBetrag = FMath.Round(FMath.Round(Betrag * Kurs) / op.Kurs);
                            op.Zahlungskurs = Kurs;
                            op.Restbetrag = FMath.Round(FMath.Round(OPrestbetrag * Kurs) / op.Kurs);
                            op.Save();
                            op.LeaveEditmode();
                            aktZahlung.GesamtBetrag = aktZahlung.GesamtBetrag + Betrag;
                            aktZahlung.AnzahlDatensätze += 1;
                            aktZahlung.KursDifferenzBuchen(this, op);
                            aktPosition.Save();

                            // After a partial payment the original document stays unpaid, and only
                            // its already-paid amount is updated.
                            if (op.AktBuchung.urBelegID != 0)
                            {
                                IBeleg bl = new Beleg_aus_DB(op.AktBuchung.urBelegID);
                                try
                                {
                                    bl.QueryEditmode();
                                    bl.Bezahlt = false;
                                    bl.BereitsBezahlt = BereitsBezahlt(op);
                                    bl.Save();
                                }
                                finally
                                {
                                    bl.LeaveEditmode();
                                }
                            }
                        }

                        aktZahlung.Herkunft = Herkunft.Zahlung;
                        aktZahlung.BuchungID = ID;
                        aktZahlung.Verbucht = true;
                        aktZahlung.Save();
                        aktZahlung.LeaveEditmode();
                        break;

                    // Settles the listed OPs like "ausbuchen" and then opens an OP for this
                    // booking's own amount. That new OP receives the allocation and the payment
                    // lock after the loop.
                    case RestbetragDialogResult.ausbuchenmitZahlung:
                        // The open items in OPs are handled as in ausbuchen, except that the
                        // running total adds every position without looking at the sign.
                        aktZahlung = new Zahlung(user, zahlungsart);
                        aktZahlung.Währung = Währung;
                        aktZahlung.Kurs = Kurs;
                        aktZahlung.QueryEditmode();
                        foreach (var OPID in OPs)
                        {
                            aktOPBuchung = new OffenePosten(user, OPID);
                            if (aktOPBuchung.ZVSammel)
                                throw new ApplicationException("Der Offene Posten kann nicht mehr manuell ausgebucht werden. Es ist die Funktion 'Zahlungen buchen' zu verwenden");
                            aktOPBuchung.QueryEditmode();
                            aktOPBuchung.ZahlungsBetrag = aktOPBuchung.Restbetrag;
                            aktOPBuchung.Zahlungskurs = Kurs;
                            aktOPBuchung.Save();
                            aktOPBuchung.LeaveEditmode();
                            BuchungsvorgängeBuchen(aktOPBuchung);
                            SkontoVerbuchen(aktOPBuchung);

                            aktPosition = new Zahlungsposition(user, aktZahlung);
                            aktPosition.SkontoBetrag = aktOPBuchung.SkontoAbzug;
                            aktPosition.OPBetrag = aktOPBuchung.Restbetrag;
                            aktPosition.KundenNummer = aktOPBuchung.Geschäftspartner.KontoArt.Bezeichnung + " " + aktOPBuchung.Geschäftspartner.KontoNr;
                            aktPosition.KundenOrt = aktOPBuchung.Geschäftspartner.Anschrift.Ort;
                            aktPosition.Firmenname = aktOPBuchung.Geschäftspartner.FirmBez1;
                            aktPosition.Firmenname2 = aktOPBuchung.Geschäftspartner.FirmBez2;

                            opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, aktOPBuchung);
                            opZahlungZuordnung.ZahlungsBetrag = Math.Abs(aktOPBuchung.Restbetrag) - aktOPBuchung.SkontoAbzug;
                            opZahlungZuordnung.SkontoAbzug = aktOPBuchung.SkontoAbzug;
                            opZahlungZuordnung.Save();

                            aktPosition.Betrag = Math.Abs(aktOPBuchung.Restbetrag) - aktOPBuchung.SkontoAbzug;
                            aktOPBuchung.OPAusbuchen(new ZephirDate(Belegdatum));
                            // This running total is overwritten with Betrag after the loop.
                            aktZahlung.GesamtBetrag = aktZahlung.GesamtBetrag + aktPosition.Betrag;
                            aktZahlung.AnzahlDatensätze += 1;
                            aktZahlung.KursDifferenzBuchen(this, aktOPBuchung);
                            aktPosition.Save();

                            if (aktOPBuchung.AktBuchung.urBelegID != 0)
                            {
                                IBeleg bl = new Beleg_aus_DB(aktOPBuchung.AktBuchung.urBelegID);
                                try
                                {
                                    bl.QueryEditmode();
                                    bl.Bezahlt = true;
                                    bl.BereitsBezahlt = BereitsBezahlt(aktOPBuchung);
                                    bl.Save();
                                }
                                finally
                                {
                                    bl.LeaveEditmode();
                                }
                            }
                        }

                        // The new open item is created before this booking's entries.
                        // QueryEditmode is called on it directly, so one side must be a customer
                        // or supplier.
                        aktOPBuchung = OPVerbuchen();
                        aktOPBuchung.QueryEditmode();
                        BuchungsvorgängeBuchen();

                        aktPosition = new Zahlungsposition(user, aktZahlung);
                        opZahlungZuordnung = new OPZahlungZuordnung(user, aktPosition, aktOPBuchung);
                        aktPosition.SkontoBetrag = aktOPBuchung.SkontoAbzug;
                        aktPosition.OPBetrag = aktOPBuchung.Restbetrag;
                        aktPosition.KundenNummer = aktOPBuchung.Geschäftspartner.KontoArt.Bezeichnung + " " + aktOPBuchung.Geschäftspartner.KontoNr;
                        aktPosition.KundenOrt = aktOPBuchung.Geschäftspartner.Anschrift.Ort;
                        aktPosition.Firmenname = aktOPBuchung.Geschäftspartner.FirmBez1;
                        aktPosition.Firmenname2 = aktOPBuchung.Geschäftspartner.FirmBez2;
                        aktPosition.Betrag = Betrag;

                        aktPosition.Save();
                        aktOPBuchung.ZahlungGesperrt = true;
                        aktOPBuchung.Save();
                        aktOPBuchung.LeaveEditmode();

                        // The payment total is this booking's amount, not the sum of the settled
                        // positions.
                        aktZahlung.GesamtBetrag = Betrag;
                        aktZahlung.Herkunft = Herkunft.Zahlung;
                        aktZahlung.BuchungID = ID;
                        aktZahlung.Verbucht = true;
                        aktZahlung.Save();
                        aktZahlung.LeaveEditmode();

                        // This booking's own document is updated only when the caller passed
                        // bezahlt, and then it is marked unpaid with the already-paid amount of
                        // the new open item.
                        if (urBelegID != 0)
                        {
                            if (bezahlt)
                            {
                                IBeleg bl = new Beleg_aus_DB(urBelegID);
                                try
                                {
                                    bl.QueryEditmode();
                                    bl.Bezahlt = false;
                                    bl.BereitsBezahlt = BereitsBezahlt(aktOPBuchung);
                                    bl.Save();
                                }
                                finally
                                {
                                    bl.LeaveEditmode();
                                }
                            }
                        }

                        break;
                }

                // Same carry-forward rule as in StandardBuchungVerbuchen, applied after whichever
                // case ran.
                if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    if (KontoSoll.Saldoübernahme)
                    {
                        Standardbuchung kopie = new Standardbuchung(this, KontoSeite.Soll);
                        kopie.BuchungVerbuchen();
                        kopie.BuchungsvorgängeBuchen();
                    }
                }

                if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    if (KontoHaben.Saldoübernahme)
                    {
                        Standardbuchung kopie = new Standardbuchung(this, KontoSeite.Haben);
                        kopie.BuchungVerbuchen();
                        kopie.BuchungsvorgängeBuchen();
                    }
                }

                if (!KonsistenzPrüfungSumme()) throw new ZephirIllegalOperationException(KonsistenzWarnung_Summe);
                if (!KonsistenzPrüfungOPSumme()) throw new ZephirIllegalOperationException(KonsistenzWarnung_OPSumme);

                dbConn.Commit();
                isnew = false;
                modified = false;
                aufteilen = false;
                return true;
            }
            catch (ApplicationException aex)
            {
                // ApplicationExceptions, including those of the ZVSammel checks, are rolled back
                // and rethrown with a translated prefix; other exceptions also clear aufteilen.
                dbConn.Rollback();
                throw
                    new ApplicationException(Sprachtools.Translate("Fehler in der Buchung aufgetreten.\n{0}",
                                                                   aex.Message));
            }
            catch (Exception ex)
            {
                aufteilen = false;
                dbConn.Rollback();
                throw ex;
            }
        }


        /// <summary>
        /// Posts a carry-forward booking. It inserts the row, creates its entries and open item,
        /// adds carry-forward copies under the same period rule, checks both sums and commits.
        /// Unlike StandardBuchungVerbuchen, the entries come before the open item and the aufteilen
        /// flag is ignored.
        /// </summary>
        public bool SaldenvortragsBuchung()
        {
            try
            {
                dbConn.BeginTransaction();
                BuchungVerbuchen();
                BuchungsvorgängeBuchen();
                OPVerbuchen();

                if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    if (KontoSoll.Saldoübernahme)
                    {
                        Standardbuchung kopie = new Standardbuchung(this, KontoSeite.Soll);
                        kopie.BuchungVerbuchen();
                        kopie.BuchungsvorgängeBuchen();
                    }
                }

                if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    if (KontoHaben.Saldoübernahme)
                    {
                        Standardbuchung kopie = new Standardbuchung(this, KontoSeite.Haben);
                        kopie.BuchungVerbuchen();
                        kopie.BuchungsvorgängeBuchen();
                    }
                }

                if (!KonsistenzPrüfungSumme()) throw new ZephirIllegalOperationException(KonsistenzWarnung_Summe);
                if (!KonsistenzPrüfungOPSumme()) throw new ZephirIllegalOperationException(KonsistenzWarnung_OPSumme);

                dbConn.Commit();
                aufteilen = false;
                isnew = false;
                modified = false;
                return true;
            }
            catch (ApplicationException aex)
            {
                dbConn.Rollback();
                throw
                    new ApplicationException(Sprachtools.Translate("Fehler in der Buchung aufgetreten!\n{0}",
                                                                   aex.Message));
            }
            catch (Exception ex)
            {
                aufteilen = false;
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>Zusammensetzen des Steuerkontenschlüssels und Einfügen in die Datenbanktabelle Buchung </summary>
        public void BuchungVerbuchen()
        {
            // Inserts the buchung row and stores the generated ID. Taxes are computed first unless
            // aufteilen is set. The running number is drawn for the fiscal year of aktPeriode,
            // which must therefore be set. It opens no transaction of its own, so callers wrap it.
            try
            {
                // Reading KontoSoll and KontoHaben here also rebuilds stale cached accounts before
                // their numbers and kinds are written.
                if (KontoSoll == null) throw new ApplicationException(Sprachtools.Translate("Konto Soll ist nicht definiert"));
                if (KontoHaben == null) throw new ApplicationException(Sprachtools.Translate("Konto Haben ist nicht definiert"));

                // When aufteilen is set, the slot values prepared by AufteilenVerbuchen are kept.
                // Otherwise SteuernErmitteln derives slot 0 from Betrag and clears slots 1 and 2.
                if (!aufteilen)
                {
                    SteuernErmitteln(Betrag);
                }

                // Soll overrides Haben because it is assigned later. With a Haben cost centre 100
                // and a Soll cost centre 200 the stored Kostenstelle is "200"; the Kostenträger
                // text follows the same rule.
                if (kstHaben != null) kostenstelle = kstHaben.Nummer.ToString();
                if (kstSoll != null) kostenstelle = kstSoll.Nummer.ToString();
                if (ktrHaben != null) kostenträger = ktrHaben.Nummer.ToString();
                if (ktrSoll != null) kostenträger = ktrSoll.Nummer.ToString();

                // The number is determined over bookings joined to their periods and filtered by
                // the JahrID of aktPeriode, so numbering is per fiscal year.
                nummer = new LaufendeNummer(dbConn, false, "Buchung b left join buchungsperiode bp on bp.periodeID=b.periodeID", "b.Nummer", "jahrID =" + aktPeriode.JahrID);
                // The insert writes all three tax slots, both account kinds, Offen as batch state
                // and the posting user as BearbeiterID. The DATEV flag is stored as given only
                // when the DATEV setting is alleBuchungen; otherwise false is stored.
                BuchungID = dbConn.InsertValues_ID("buchung",
                    new Parameter("PeriodeID", aktPeriode.ID),
                    new Parameter("SitzungID", SitzungID),
                    new Parameter("Nummer", nummer),
                    new Parameter("KontoSoll", KontoSoll.KontoNr),
                    new Parameter("KontoHaben", KontoHaben.KontoNr),
                    new Parameter("fpBetrag", Betrag),
                    new Parameter("SteuerschluesselID1", stSchl[0]),
                    new Parameter("SteuerschluesselID2", stSchl[1]),
                    new Parameter("SteuerschluesselID3", stSchl[2]),
                    new Parameter("fpSteuersatz1", Steuersatz[0]),
                    new Parameter("fpSteuersatz2", Steuersatz[1]),
                    new Parameter("fpSteuersatz3", Steuersatz[2]),
                    new Parameter("fpSteuerBetrag1", SteuerBetrag[0]),
                    new Parameter("fpSteuerBetrag2", SteuerBetrag[1]),
                    new Parameter("fpSteuerBetrag3", SteuerBetrag[2]),
                    new Parameter("fpStSchlWert1", StSchlWert[0]),
                    new Parameter("fpStSchlWert2", StSchlWert[1]),
                    new Parameter("fpStSchlWert3", StSchlWert[2]),
                    new Parameter("dateAktDatum", BuchungDatum),
                    new Parameter("dateBelegdatum", Belegdatum),
                    new Parameter("aBuchungText", BuchungText),
                    new Parameter("eHerkunft", Herkunft),
                    new Parameter("UrBelegID", DB_Connection.NullsafeInt(UrBelegID)),
                    new Parameter("aBelegnr1", Belegnummer1), 
                    new Parameter("aUrsprungsBelegnr1", UrsprungsBelegnummer1), 
                    new Parameter("aBelegnr2", Belegnummer2),
                    new Parameter("eKontoArtSoll", KontoSoll.KontoArt),
                    new Parameter("eKontoArtHaben ", KontoHaben.KontoArt),
                    new Parameter("eStapelKennzeichen ", StapelKennzeichenTyp.Offen),
                    new Parameter("BearbeiterID", user.ID),
                    new Parameter("bPeriodischVerbuchen", PeriodischVerbuchen),
                    new Parameter("Kostenstelle", kostenstelle), new Parameter("Kostentraeger", kostenträger),
                    new Parameter("DatevSteuerSchluessel", DatevSchl),
                    new Parameter("fpSkonto", SkontoBetrag),
                    new Parameter("bDatevAktiv", (fibuParameter.DatevSchnittstelle == DatevSchnittstelle.alleBuchungen) ? DatevAktiv : false),
                    new Parameter("bSollbesteuerung", fibuParameter.SollBesteuerung),
                    new Parameter("fpKurs", Kurs),
                    new Parameter("WaehrungID", Währung));
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>Buchen von Summen in aufzuteilenden Buchungen</summary>
        /// <param name="Steuerschlüssel"></param>
        /// <param name="Konten"></param>
        public void AufteilenVerbuchen(Steuerschlüssel[] Steuerschlüssel, List<Hilfskonto> Konten)
        {
            // Reading and writing back each account runs its getter, which rebuilds it through
            // KontoFactory when it is missing or its row version changed. The setter then stores
            // the resulting number and kind.
            KontoSoll = KontoSoll;
            KontoHaben = KontoHaben;
            // The split lines and the tax slots are taken from the arguments, so later calls such
            // as the recurring template see these lines.
            this.Konten = Konten;
            stSchl = Steuerschlüssel;
            // An account created for number 0 with the Sachkonto kind serves as the counter
            // account of every entry created from the split lines.
            IKontoInterface kheit = KontoFactory.CreateKonto(user, 0, KontoArt.Sachkonto);

            try
            {
                dbConn.BeginTransaction();
                // All slot rates and tax amounts are cleared before the lines are summed, so
                // values from an earlier calculation do not remain.
                for (int j = 0; j < stSchl.Length; j++)
                {
                    Steuersatz[j] = 0.00M;
                    SteuerBetrag[j] = 0.00M;
                }
                // A line adds its gross minus net amount to every slot whose key matches its own
                // key. Two lines of 119.00/100.00 and 59.50/50.00 with the key of slot 0 give
                // SteuerBetrag[0] = 28.50 and the rate of that key.
                foreach (Hilfskonto hk in Konten)
                {
                    for (int k = 0; k < stSchl.Length; k++)
                    {
                        if (DatensatzToolkit.Vergleich(hk.Steuerschlüssel, stSchl[k]))
                        {
                            Steuersatz[k] = hk.Steuerschlüssel.Steuersatz;
                            SteuerBetrag[k] = SteuerBetrag[k] + (hk.BruttoBetrag - hk.NettoBetrag);
                        }
                    }
                }

                // The sums above survive only when the caller set Aufteilen to true beforehand,
                // because otherwise BuchungVerbuchen recomputes slot 0 from Betrag.
                BuchungVerbuchen();

                if (PeriodischVerbuchen)
                {
                    WiederkehrendeBuchung wdhBuchung = new WiederkehrendeBuchung(user, this, Konten)
                    {
                        wdhZahlbedingungID = (WiederkehrendeZBEDID == -1) ? Zahlungsbedingung.GetStandardZBedingung(user).ID : WiederkehrendeZBEDID,
                        SollBesteuerung = fibuParameter.SollBesteuerung
                    };
                    wdhBuchung.Save();
                }

                // The open item is created from the header accounts and Betrag, as for a single
                // booking.
                OPVerbuchen();

                // Customer, supplier and collective-account lines use AusgangBuchText so their
                // entries show one common text; other lines use their own text.
                foreach (Hilfskonto hk in Konten)
                {
                    //bei Debitoren & Kreditoren pauschaler Buchungstext, für Soll und Haben gleich
                    if (hk.Konto.KontoArt == KontoArt.Kunde || hk.Konto.KontoArt == KontoArt.Lieferant || hk.Konto.Funktion == KontoFunktion.Sammelkonto)
                    {
                        BuchungText = AusgangBuchText;
                    }
                    else
                    {
                        BuchungText = hk.BuchungText;
                    }
                    // A Soll line books cost-centre and cost-object turnover in the Soll column.
                    // It then books its main entry and, for customers and suppliers, an entry of
                    // the full line amount on the receivables or payables account.
                    if (hk.KontoSeite == KontoSeite.Soll)
                    {
                        // Soll-Beträge auf Kostenstellen,Kostenträger
                        if (hk.Kostenstelle != null)
                        {
                            // The cast requires hk.Konto to be a SachKonto whenever the line has a
                            // cost centre or cost object.
                            hk.Kostenstelle.UmsatzBuchen((FiBuModul.SachKonto)hk.Konto, hk.Betrag, 0, aktPeriode);
                        }
                        if (hk.Kostenträger != null)
                        {
                            hk.Kostenträger.UmsatzBuchen((FiBuModul.SachKonto)hk.Konto, hk.Betrag, 0, aktPeriode);
                        }

                        // With a tax key, the line account gets the net amount and the tax goes to
                        // a separate entry; with key ID 0 the gross amount is booked on the line
                        // account.
                        if (hk.Steuerschlüssel.ID != 0)
                        {
                            aktBuchVorgang = new Buchungsvorgang(this, hk.Konto, kheit, hk.NettoBetrag, KontoSeite.Soll, hk.Kostenstelle, hk.Kostenträger, hk.Steuerschlüssel, BuchungText);
                        }
                        else
                        {
                            aktBuchVorgang = new Buchungsvorgang(this, hk.Konto, kheit, hk.BruttoBetrag, KontoSeite.Soll, hk.Kostenstelle, hk.Kostenträger, hk.Steuerschlüssel, BuchungText);
                        }
                        // Debitortransaktionen
                        if (hk.Konto.KontoArt == KontoArt.Kunde)
                        {
                            //Hauptbuchung
                            aktBuchVorgang = new Buchungsvorgang(this, fibuParameter.Forderungenkonto, kheit, hk.Betrag, KontoSeite.Soll, null, null, hk.Steuerschlüssel, BuchungText);
                        }

                        //Kreditortransaktionen
                        else if (hk.Konto.KontoArt == KontoArt.Lieferant)
                        {
                            aktBuchVorgang = new Buchungsvorgang(this, fibuParameter.Verbindlichkeitenkonto, kheit, hk.Betrag, KontoSeite.Soll, null, null, hk.Steuerschlüssel, BuchungText);
                        }

                        // MWSt- /VStransaktionen
                        if (hk.Steuerschlüssel.ID != 0)
                        {
                            // The tax entry uses the key's MwSt account for lines whose account
                            // has the Mehrwertst function and its input-tax account for the Vorst
                            // function; other functions get no tax entry.
                            decimal steuerbetrag = (hk.BruttoBetrag - hk.NettoBetrag);
                            if (hk.Konto.Funktion == KontoFunktion.Mehrwertst)
                            {
                                aktBuchVorgang = new Buchungsvorgang(this, hk.Steuerschlüssel.MwStKonto, kheit, steuerbetrag, KontoSeite.Soll, null, null, hk.Steuerschlüssel, "MwSt. " + hk.BuchungText);
                            }
                            else if (hk.Konto.Funktion == KontoFunktion.Vorst)
                            {
                                aktBuchVorgang = new Buchungsvorgang(this, hk.Steuerschlüssel.VstKonto, kheit, steuerbetrag, KontoSeite.Soll, null, null, hk.Steuerschlüssel, "VorSt. " + hk.BuchungText);
                            }
                        }
                    }

                    else if (hk.KontoSeite == KontoSeite.Haben)
                    {
                        // Haben-Beträge auf Kostenstellen,Kostenträger
                        if (hk.Kostenstelle != null)
                        {
                            // Haben lines pass the amount in the same argument position as Soll
                            // lines do.
                            hk.Kostenstelle.UmsatzBuchen((FiBuModul.SachKonto)hk.Konto, hk.Betrag, 0, aktPeriode);
                        }
                        if (hk.Kostenträger != null)
                        {
                            hk.Kostenträger.UmsatzBuchen((FiBuModul.SachKonto)hk.Konto, hk.Betrag, 0, aktPeriode);
                        }

                        // Haben lines repeat the Soll logic with all entries on the Haben side.
                        if (hk.Steuerschlüssel.ID != 0)
                        {
                            aktBuchVorgang = new Buchungsvorgang(this, hk.Konto, kheit, hk.NettoBetrag, KontoSeite.Haben, hk.Kostenstelle, hk.Kostenträger, hk.Steuerschlüssel, BuchungText);
                        }
                        else
                        {
                            aktBuchVorgang = new Buchungsvorgang(this, hk.Konto, kheit, hk.BruttoBetrag, KontoSeite.Haben, hk.Kostenstelle, hk.Kostenträger, hk.Steuerschlüssel, BuchungText);
                        }
                        // Debitortransaktionen
                        if (hk.Konto.KontoArt == KontoArt.Kunde)
                        {
                            //Hauptbuchung
                            aktBuchVorgang = new Buchungsvorgang(this, fibuParameter.Forderungenkonto, kheit, hk.Betrag, KontoSeite.Haben, null, null, hk.Steuerschlüssel, BuchungText);
                        }
                        //Kreditortransaktionen
                        else if (hk.Konto.KontoArt == KontoArt.Lieferant)
                        {
                            aktBuchVorgang = new Buchungsvorgang(this, fibuParameter.Verbindlichkeitenkonto, kheit, hk.Betrag, KontoSeite.Haben, null, null, hk.Steuerschlüssel, BuchungText);
                        }

                        // MWSt- /VStransaktionen
                        if (hk.Steuerschlüssel.ID != 0)
                        {
                            decimal steuerbetrag = (hk.BruttoBetrag - hk.NettoBetrag);
                            if (hk.Konto.Funktion == KontoFunktion.Mehrwertst)
                            {
                                // BuchungText is set to the line's own text before the tax entry,
                                // so the prefixed tax text uses the line's text even for customer
                                // or supplier lines.
                                BuchungText = hk.BuchungText;
                                aktBuchVorgang = new Buchungsvorgang(this, hk.Steuerschlüssel.MwStKonto, kheit, steuerbetrag, KontoSeite.Haben, null, null, hk.Steuerschlüssel, "MwSt. " + BuchungText);
                            }
                            else if (hk.Konto.Funktion == KontoFunktion.Vorst)
                            {
                                BuchungText = hk.BuchungText;
                                aktBuchVorgang = new Buchungsvorgang(this, hk.Steuerschlüssel.VstKonto, kheit, steuerbetrag, KontoSeite.Haben, null, null, hk.Steuerschlüssel, "VorSt. " + BuchungText);
                            }
                        }
                    }
                }


                // Both checks run over everything created above before the commit.
                if (!KonsistenzPrüfungSumme()) throw new ZephirIllegalOperationException(KonsistenzWarnung_Summe);
                if (!KonsistenzPrüfungOPSumme()) throw new ZephirIllegalOperationException(KonsistenzWarnung_OPSumme);

                dbConn.Commit();
                isnew = false;
                modified = false;
                aufteilen = false;
            }
            catch (ApplicationException aex)
            {
                dbConn.Rollback();
                throw
                    new ApplicationException(Sprachtools.Translate("Fehler in der Buchung aufgetreten!\n{0}",
                                                                   aex.Message));
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>Vortrag der Voranmeldesteuern</summary>
        public void VerstAnzahlungBuchen()
        {
            // Posts the entries for an advance-payment tax carry-forward on the current
            // transaction. Customer accounts are the default. The four counter accounts are loaded
            // by fixed account numbers and switched when a supplier is involved.
            IKontoInterface VerbTrKreditor = fibuParameter.Forderungenkonto;
            IKontoInterface VerbTrDebitor = fibuParameter.SaldenvortragKukonto;
            IKontoInterface VerbTrKredUSTAKZahlg = SachKonto.SachKontoLaden(user, 1717);
            IKontoInterface VerbTrDebUSTAKZahlg = SachKonto.SachKontoLaden(user, 1593);

            decimal betrag = Betrag;

            // A supplier on either side takes precedence over a customer when the counter accounts
            // are chosen.
            if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Lieferant)
            {
                VerbTrKreditor = fibuParameter.Verbindlichkeitenkonto;
                VerbTrDebitor = fibuParameter.SaldenvortragLikonto;
                VerbTrKredUSTAKZahlg = SachKonto.SachKontoLaden(user, 1510);
                VerbTrDebUSTAKZahlg = SachKonto.SachKontoLaden(user, 1793);
            }
            else if (KontoSoll.KontoArt == KontoArt.Kunde || KontoHaben.KontoArt == KontoArt.Kunde)
            {
                VerbTrKreditor = fibuParameter.Forderungenkonto;
                VerbTrDebitor = fibuParameter.SaldenvortragKukonto;
                VerbTrKredUSTAKZahlg = SachKonto.SachKontoLaden(user, 1717);
                VerbTrDebUSTAKZahlg = SachKonto.SachKontoLaden(user, 1593);
            }

            // The main pair books the full amount on both header accounts with their cost centres.
            aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, betrag, KontoSeite.Soll, kstSoll, ktrSoll, AktStSchl, BuchungText);
            aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, betrag, KontoSeite.Haben, kstHaben, ktrHaben, AktStSchl, BuchungText);

            // A person account on either side adds an entry of the full amount on the receivables
            // or payables account, using that person account's own tax key.
            if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
            {
                aktBuchVorgang = new Buchungsvorgang(this, VerbTrKreditor, KontoHaben, betrag, KontoSeite.Soll, kstSoll, ktrSoll, KontoSoll.Steuerschlüssel, BuchungText);
            }
            if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
            {
                aktBuchVorgang = new Buchungsvorgang(this, VerbTrKreditor, KontoSoll, betrag, KontoSeite.Haben, kstHaben, ktrHaben, KontoHaben.Steuerschlüssel, BuchungText);
            }

            // Without a tax key, the two loaded carry-over accounts are booked against each other
            // with the full amount.
            if (AktStSchl.ID == 0)
            {
                aktBuchVorgang = new Buchungsvorgang(this, VerbTrDebUSTAKZahlg, VerbTrKredUSTAKZahlg, betrag, KontoSeite.Soll, null, null, AktStSchl, BuchungText);
                aktBuchVorgang = new Buchungsvorgang(this, VerbTrKredUSTAKZahlg, VerbTrDebUSTAKZahlg, betrag, KontoSeite.Haben, null, null, AktStSchl, BuchungText);
            }
            else
            {
                // With a tax key, the Haben side gets the amount minus SteuerBetrag[0] and the
                // difference goes to MwstKonto, so 119.00 with 19.00 tax splits into 100.00 and
                // 19.00.
                if (AktStSchl.Schlüsselart == SchlüsselArt.Mehrwertsteuer)
                {
                    aktBuchVorgang = new Buchungsvorgang(this, VerbTrDebUSTAKZahlg, VerbTrKredUSTAKZahlg, betrag, KontoSeite.Soll, null, null, AktStSchl, BuchungText);
                    aktBuchVorgang = new Buchungsvorgang(this, VerbTrKredUSTAKZahlg, VerbTrDebUSTAKZahlg, (betrag - SteuerBetrag[0]), KontoSeite.Haben, kstHaben, ktrHaben, AktStSchl, BuchungText);
                    aktBuchVorgang = new Buchungsvorgang(this, MwstKonto, VerbTrDebUSTAKZahlg, SteuerBetrag[0], KontoSeite.Haben, null, null, AktStSchl, "MwSt. " + BuchungText);
                }
                else
                {
                    aktBuchVorgang = new Buchungsvorgang(this, VerbTrDebUSTAKZahlg, VerbTrKredUSTAKZahlg, betrag, KontoSeite.Soll, null, null, AktStSchl, BuchungText);
                    aktBuchVorgang = new Buchungsvorgang(this, VerbTrKredUSTAKZahlg, VerbTrDebUSTAKZahlg, (betrag - SteuerBetrag[0]), KontoSeite.Haben, kstHaben, ktrHaben, AktStSchl, BuchungText);
                    aktBuchVorgang = new Buchungsvorgang(this, MwstKonto, VerbTrDebUSTAKZahlg, SteuerBetrag[0], KontoSeite.Haben, null, null, AktStSchl, "MwSt. " + BuchungText);
                }
            }
        }

        /// <summary>
        /// Creates the entries of a single booking from the header accounts, Betrag, SkontoBetrag
        /// and tax slot 0. Without a tax key it books both sides and the ledger entry for a person
        /// account. With a key it books the gross amount on one side, the net amount on the other
        /// and the tax on the matching tax account. It opens no transaction and expects
        /// BuchungVerbuchen to have run, so that SteuerBetrag[0] and ID are set.
        /// </summary>
        public void BuchungsvorgängeBuchen()
        {
            IKontoInterface Forderungenkonto;
            decimal betrag = Betrag;

            // A supplier on either side selects the payables account for the ledger entry;
            // otherwise the receivables account is used.
            if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Lieferant)
            {
                Forderungenkonto = fibuParameter.Verbindlichkeitenkonto;
                _ = fibuParameter.SaldenvortragLikonto;
            }
            else if (KontoSoll.KontoArt == KontoArt.Kunde || KontoHaben.KontoArt == KontoArt.Kunde)
            {
                Forderungenkonto = fibuParameter.Forderungenkonto;
                _ = fibuParameter.SaldenvortragKukonto;
            }
            else
            {
                Forderungenkonto = fibuParameter.Forderungenkonto;
                _ = fibuParameter.SaldenvortragKukonto;
            }

            // Reading AktStSchl here also refreshes MwstKonto and VStKonto, which the tax branches
            // below use.
            if (AktStSchl.ID == 0)
            {
                if (SkontoEin)
                {
                    // With skonto, a person-account side, or a Saldenvortrag account other than
                    // the Sachkonto carry-forward account during a carry-forward booking, is
                    // booked gross of skonto with the account's own key. Betrag 980.00 and
                    // SkontoBetrag 20.00 give 1000.00.
                    if (KontoSoll.KontoArt != KontoArt.Sachkonto || (VortragBuchung && KontoSoll.Saldenvortragkonto && KontoSoll.ID != fibuParameter.SaldenvortragSKkonto.ID))
                        aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, (betrag + SkontoBetrag), KontoSeite.Soll, kstSoll, ktrSoll, KontoSoll.Steuerschlüssel, BuchungText);
                    else
                        aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, betrag, KontoSeite.Soll, kstSoll, ktrSoll, AktStSchl, BuchungText);
                }
                else
                    aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, betrag, KontoSeite.Soll, kstSoll, ktrSoll, AktStSchl, BuchungText);

                if (SkontoEin)
                {
                    if (KontoHaben.KontoArt != KontoArt.Sachkonto || (VortragBuchung && KontoHaben.Saldenvortragkonto && KontoHaben.ID != fibuParameter.SaldenvortragSKkonto.ID))
                        aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, (betrag + SkontoBetrag), KontoSeite.Haben, kstHaben, ktrHaben, KontoHaben.Steuerschlüssel, BuchungText);
                    else
                        aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, betrag, KontoSeite.Haben, kstHaben, ktrHaben, AktStSchl, BuchungText);
                    
                }
                else
                    aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, betrag, KontoSeite.Haben, kstHaben, ktrHaben, AktStSchl, BuchungText);

                // The ledger entries for person accounts also use the amount including skonto when
                // SkontoEin is set.
                if (SkontoEin)
                {
                    betrag = Betrag + SkontoBetrag;
                }
                // Each person-account side gets an entry of the same amount on the receivables or
                // payables account on the same side.
                if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
                {
                    aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoHaben, betrag, KontoSeite.Soll, kstSoll, ktrSoll, KontoSoll.Steuerschlüssel, BuchungText);
                }
                if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
                {
                    aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoSoll, betrag, KontoSeite.Haben, kstHaben, ktrHaben, KontoHaben.Steuerschlüssel, BuchungText);
                }
            }
            else
            {
                // Sales-tax keys: when the Haben account has the Mehrwertst function, Soll gets
                // the gross amount, Haben the net amount and MwstKonto the tax. Betrag 119.00 with
                // SteuerBetrag[0] 19.00 gives 119.00, 100.00 and 19.00.
                if (AktStSchl.Schlüsselart == SchlüsselArt.Mehrwertsteuer)
                {
                    if (KontoHaben.Funktion == KontoFunktion.Mehrwertst)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, betrag, KontoSeite.Soll, null, null, AktStSchl, BuchungText);
                        aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, (betrag - SteuerBetrag[0]), KontoSeite.Haben, kstHaben, ktrHaben, AktStSchl, BuchungText);
                        aktBuchVorgang = new Buchungsvorgang(this, MwstKonto, KontoSoll, SteuerBetrag[0], KontoSeite.Haben, null, null, AktStSchl, "MwSt. " + BuchungText);

                        // Only a person account on Soll gets a ledger entry in this sub-case.
                        if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
                        {
                            aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoHaben, betrag, KontoSeite.Soll, null, null, KontoSoll.Steuerschlüssel, BuchungText);
                        }
                    }
                    else
                    {
                        // Otherwise the split is mirrored: Haben is gross, and Soll receives the
                        // net amount plus a Soll tax entry on MwstKonto.
                        aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, Betrag, KontoSeite.Haben, null, null, AktStSchl, BuchungText);
                        aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, (betrag - SteuerBetrag[0]), KontoSeite.Soll, kstSoll, ktrSoll, AktStSchl, BuchungText);
                        aktBuchVorgang = new Buchungsvorgang(this, MwstKonto, KontoHaben, SteuerBetrag[0], KontoSeite.Soll, null, null, AktStSchl, "MwSt. " + BuchungText);

                        if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
                        {
                            aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoSoll, betrag, KontoSeite.Haben, null, null, KontoHaben.Steuerschlüssel, BuchungText);
                        }
                    }
                }
                else if (KontoSoll.Funktion == KontoFunktion.Vorst)
                {
                    // Input tax on the Soll account: Haben gets the gross amount, Soll the net
                    // amount and VStKonto the tax on the Soll side.
                    aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, betrag, KontoSeite.Haben, null, null, AktStSchl, BuchungText);
                    aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, (betrag - SteuerBetrag[0]), KontoSeite.Soll, kstSoll, ktrSoll, AktStSchl, BuchungText);
                    aktBuchVorgang = new Buchungsvorgang(this, VStKonto, KontoHaben, SteuerBetrag[0], KontoSeite.Soll, null, null, AktStSchl, "VorSt. " + BuchungText);

                    if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoSoll, betrag, KontoSeite.Haben, null, null, KontoHaben.Steuerschlüssel, BuchungText);
                    }
                }
                else
                {
                    // All remaining keys book Soll gross, Haben net and the tax on VStKonto on the
                    // Haben side.
                    aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, betrag, KontoSeite.Soll, null, null, AktStSchl, BuchungText);
                    aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, (betrag - SteuerBetrag[0]), KontoSeite.Haben, kstHaben, ktrHaben, AktStSchl, BuchungText);
                    aktBuchVorgang = new Buchungsvorgang(this, VStKonto, KontoSoll, SteuerBetrag[0], KontoSeite.Haben, null, null, AktStSchl, "VorSt. " + BuchungText);
                    if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoHaben, betrag, KontoSeite.Soll, null, null, KontoSoll.Steuerschlüssel, BuchungText);
                    }
                }
            }
        }

        /// <summary>Buchen von Vortragsbuchungen aus bestehender Standardbuchung</summary>
        public void VortragBuchungsvorgängeBuchen()
        {
            // Creates carry-forward entries on the current transaction. Sachkonto sides with
            // balance carry-over are booked against the Sachkonto carry-forward account and back.
            // Person-account sides get three entries that link the ledger account, the person
            // carry-forward account and the person account. All entries use the five-argument
            // Buchungsvorgang constructor, without cost centres, tax key or text.
            IKontoInterface Forderungenkonto = fibuParameter.Forderungenkonto;
            IKontoInterface SaldenvortragDebiKreditoren = fibuParameter.SaldenvortragKukonto;
            IKontoInterface offenerPostenAssistentKto = fibuParameter.SaldenvortragSKkonto;

            decimal betrag = Betrag;

            if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Lieferant)
            {
                Forderungenkonto = fibuParameter.Verbindlichkeitenkonto;
                SaldenvortragDebiKreditoren = fibuParameter.SaldenvortragLikonto;
            }
            else if (KontoSoll.KontoArt == KontoArt.Kunde || KontoHaben.KontoArt == KontoArt.Kunde)
            {
                Forderungenkonto = fibuParameter.Forderungenkonto;
                SaldenvortragDebiKreditoren = fibuParameter.SaldenvortragKukonto;
            }
            // For each Sachkonto side with carry-over, the two entries book the same amount in
            // opposite directions between that account and the carry-forward account.
            if (KontoSoll.KontoArt == KontoArt.Sachkonto)
            {
                if (KontoSoll.Saldoübernahme == true)
                {
                    aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, offenerPostenAssistentKto, betrag, KontoSeite.Soll);
                    aktBuchVorgang = new Buchungsvorgang(this, offenerPostenAssistentKto, KontoSoll, betrag, KontoSeite.Haben);
                }
            }
            if (KontoHaben.KontoArt == KontoArt.Sachkonto)
            {
                if (KontoHaben.Saldoübernahme == true)
                {
                    aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, offenerPostenAssistentKto, betrag, KontoSeite.Haben);
                    aktBuchVorgang = new Buchungsvorgang(this, offenerPostenAssistentKto, KontoHaben, betrag, KontoSeite.Soll);
                }
            }

            // Person-account entries include skonto when SkontoEin is set, just as in
            // BuchungsvorgängeBuchen.
            if (SkontoEin)
            {
                betrag = Betrag + SkontoBetrag;
            }

            // A person account on Soll gets the ledger account in Soll, the person carry-forward
            // account in Haben and the person account in Soll; Haben sides get the mirrored sides.
            if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
            {
                aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, offenerPostenAssistentKto, betrag, KontoSeite.Soll);
                aktBuchVorgang = new Buchungsvorgang(this, SaldenvortragDebiKreditoren, Forderungenkonto, betrag, KontoSeite.Haben);
                aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, SaldenvortragDebiKreditoren, betrag, KontoSeite.Soll);
            }
            if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
            {
                aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, offenerPostenAssistentKto, betrag, KontoSeite.Haben);
                aktBuchVorgang = new Buchungsvorgang(this, SaldenvortragDebiKreditoren, Forderungenkonto, betrag, KontoSeite.Soll);
                aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, SaldenvortragDebiKreditoren, betrag, KontoSeite.Haben);
            }
        }

        /// <summary>
        /// Creates the entries that settle one open item, in this booking's currency. It does
        /// something only when tax slot 0 has ID 0; with any other key it creates no entries and
        /// leaves KursGuV unchanged. The amount is the open item's absolute remaining amount,
        /// converted when the rates differ, and the exchange difference is stored in the item's
        /// KursGuV.
        /// </summary>
        public void BuchungsvorgängeBuchen(OffenePosten aktOP)
        {
            IKontoInterface Forderungenkonto = fibuParameter.Forderungenkonto;
            IKontoInterface SaldenvortragDebiKreditoren = fibuParameter.SaldenvortragKukonto;

            decimal betrag = Betrag;

            if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Lieferant)
            {
                Forderungenkonto = fibuParameter.Verbindlichkeitenkonto;
                SaldenvortragDebiKreditoren = fibuParameter.SaldenvortragLikonto;
            }
            else if (KontoSoll.KontoArt == KontoArt.Kunde || KontoHaben.KontoArt == KontoArt.Kunde)
            {
                Forderungenkonto = fibuParameter.Forderungenkonto;
                SaldenvortragDebiKreditoren = fibuParameter.SaldenvortragKukonto;
            }

            // Reading AktStSchl here also creates a zero key when slot 0 is empty, so such a
            // booking takes this branch.
            if (AktStSchl.ID == 0)
            {
                decimal betragbuch;
                decimal betragFibu = Math.Abs(aktOP.Restbetrag);
                // A conversion happens only when this booking is in a foreign currency, the item's
                // rate differs from this booking's rate, and the item has the same currency, which
                // is not the client currency. The field währung is compared directly, so the
                // Währung property must have been read or set before.
                if (isFremdwährung && aktOP.Kurs != kurs && aktOP.Währung.ID == währung.ID && aktOP.Währung.ID != User.Current.Mandant.WährungID)
                {
                    // The amount is recomputed at the payment rate. A Restbetrag of -200.00 at
                    // item rate 1.10 and Zahlungskurs 1.00 gives betragFibu 200.00 and betragbuch
                    // 220.00.
                    betragbuch = FMath.Round((FMath.Round(betragFibu * aktOP.Kurs, NachkommaStelle) / aktOP.Zahlungskurs), NachkommaStelle);
                    // The sign of the difference starts from whether the item is a credit note. It
                    // is flipped for a negative Soll or Haben turnover and again for supplier
                    // bookings. In the example above, a positive result gives KursGuV -20.00 and a
                    // negative one +20.00.
                    bool positiv = (aktOP.OffenerPostenTyp == OPTyp.Gutschrift);
                    if (aktOP.UmsatzSoll < 0 || aktOP.UmsatzHaben < 0)
                        positiv = !positiv;

                    if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Lieferant)
                        positiv = !positiv;

                    if (positiv)
                        aktOP.KursGuV = betragFibu - betragbuch;
                    else
                        aktOP.KursGuV = betragbuch - betragFibu;
                }
                else
                {
                    // Without conversion the full remaining amount is booked and KursGuV is
                    // cleared.
                    betragbuch = betragFibu;
                    aktOP.KursGuV = 0.0M;
                }
                // The first branch covers a positive Restbetrag with a person account on Soll and
                // a negative one with a person account on Haben. The else branch books the same
                // amounts with the entry sides swapped.
                if ((KontoSoll.KontoArt == KontoArt.Lieferant && aktOP.Restbetrag > 0)
                    || (KontoHaben.KontoArt == KontoArt.Lieferant && aktOP.Restbetrag < 0)
                    || (KontoHaben.KontoArt == KontoArt.Kunde && aktOP.Restbetrag < 0)
                    || (KontoSoll.KontoArt == KontoArt.Kunde && aktOP.Restbetrag > 0))
                {
                    // With skonto, a person-account side is booked with the full amount under its
                    // own key, while a Sachkonto side gets the amount minus skonto. The skonto
                    // part itself is left to SkontoVerbuchen.
                    if (aktOP.SkontoAbzug != 0 && KontoSoll.KontoArt != KontoArt.Sachkonto)
                    {
                        //Soll-Buchung, Skonto mit USt-Kontenbuchung im Bruttowert
                        aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, betragbuch, KontoSeite.Soll, kstSoll, ktrSoll, KontoSoll.Steuerschlüssel, BuchungText);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    else
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, (betragbuch - aktOP.SkontoAbzug), KontoSeite.Soll, kstSoll, ktrSoll, AktStSchl, BuchungText);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }

                    if (aktOP.SkontoAbzug != 0 && KontoHaben.KontoArt != KontoArt.Sachkonto)
                    {
                        //Haben-Buchung,Skonto mit USt-Kontenbuchung im Bruttowert
                        aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, betragbuch, KontoSeite.Haben, kstHaben, ktrHaben, KontoHaben.Steuerschlüssel, BuchungText);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    else
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, (betragbuch - aktOP.SkontoAbzug), KontoSeite.Haben, kstHaben, ktrHaben, AktStSchl, BuchungText);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }

                    // Ledger entries on the receivables or payables account always use the full
                    // amount; every entry copies the item's document numbers.
                    if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoHaben, betragbuch, KontoSeite.Soll, kstSoll, ktrSoll, KontoSoll.Steuerschlüssel, BuchungText);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoSoll, betragbuch, KontoSeite.Haben, kstHaben, ktrHaben, KontoHaben.Steuerschlüssel, BuchungText);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                }
                else
                {
                    // Reversed direction: the same four decisions as above, but each entry is
                    // booked on the opposite side.
                    if (aktOP.SkontoAbzug != 0 && KontoSoll.KontoArt != KontoArt.Sachkonto)
                    {
                        //Haben-Buchung , Skonto mit USt-Kontenbuchung im Bruttowert
                        aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, betragbuch, KontoSeite.Haben, kstSoll, ktrSoll, KontoSoll.Steuerschlüssel, BuchungText);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    else
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, KontoHaben, (betragbuch - aktOP.SkontoAbzug), KontoSeite.Haben, kstSoll, ktrSoll, AktStSchl, BuchungText);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    if (aktOP.SkontoAbzug != 0 && KontoHaben.KontoArt != KontoArt.Sachkonto)
                    {
                        //Soll-Buchung  , Skonto mit USt-Kontenbuchung im Bruttowert
                        aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, betragbuch, KontoSeite.Soll, kstHaben, ktrHaben, KontoHaben.Steuerschlüssel, BuchungText);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    else
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, KontoSoll, (betragbuch - aktOP.SkontoAbzug), KontoSeite.Soll, kstHaben, ktrHaben, AktStSchl, BuchungText);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }

                    if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoHaben, betragbuch, KontoSeite.Haben, kstSoll, ktrSoll, KontoSoll.Steuerschlüssel, BuchungText);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, KontoSoll, betragbuch, KontoSeite.Soll, kstHaben, ktrHaben, KontoHaben.Steuerschlüssel, BuchungText);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                }
            }
        }


        /// <summary>Buchen der Vortragsbuchungsvorgänge</summary>
        /// <param name="aktOP">Offener Posten Debitor/Kreditor</param>
        public void VortragBuchungsvorgängeBuchen(OffenePosten aktOP)
        {
            // Creates carry-forward entries for one open item with its absolute remaining amount.
            // As in the overload without parameters, the entries run through the Sachkonto
            // carry-forward account and the person carry-forward account. The direction follows
            // the sign of the item's Restbetrag. Entries are created only when tax slot 0 has ID
            // 0.
            IKontoInterface Forderungenkonto = fibuParameter.Forderungenkonto;
            IKontoInterface SaldenvortragDebitKreditoren = fibuParameter.SaldenvortragKukonto;
            IKontoInterface offenerPostenAssistentKto = fibuParameter.SaldenvortragSKkonto;

            if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Lieferant)
            {
                Forderungenkonto = fibuParameter.Verbindlichkeitenkonto;
                SaldenvortragDebitKreditoren = fibuParameter.SaldenvortragLikonto;
            }
            else if (KontoSoll.KontoArt == KontoArt.Kunde || KontoHaben.KontoArt == KontoArt.Kunde)
            {
                Forderungenkonto = fibuParameter.Forderungenkonto;
                SaldenvortragDebitKreditoren = fibuParameter.SaldenvortragKukonto;
            }

            if (AktStSchl.ID == 0)
            {
                // The modified flag is cleared before any entry is created.
                modified = false;
                decimal betragFibu = Math.Abs(aktOP.Restbetrag);

                // A positive Restbetrag with a person account on Soll, or a negative one with a
                // person account on Haben, keeps the normal sides. Otherwise every entry below is
                // booked on the opposite side.
                if ((KontoSoll.KontoArt == KontoArt.Lieferant && aktOP.Restbetrag > 0)
                    || (KontoHaben.KontoArt == KontoArt.Kunde && aktOP.Restbetrag < 0)
                    || (KontoHaben.KontoArt == KontoArt.Lieferant && aktOP.Restbetrag < 0)
                    || (KontoSoll.KontoArt == KontoArt.Kunde && aktOP.Restbetrag > 0))
                {
                    if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, offenerPostenAssistentKto, betragFibu, KontoSeite.Soll);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, offenerPostenAssistentKto, Forderungenkonto, betragFibu, KontoSeite.Haben);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, SaldenvortragDebitKreditoren, betragFibu, KontoSeite.Soll);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, offenerPostenAssistentKto, betragFibu, KontoSeite.Haben);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, offenerPostenAssistentKto, Forderungenkonto, betragFibu, KontoSeite.Soll);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, SaldenvortragDebitKreditoren, betragFibu, KontoSeite.Haben);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                }
                else
                {
                    // Reversed direction: the same three entries per person-account side with
                    // their sides swapped; each entry copies the item's document numbers.
                    if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoSoll.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, offenerPostenAssistentKto, betragFibu, KontoSeite.Haben);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, offenerPostenAssistentKto, Forderungenkonto, betragFibu, KontoSeite.Soll);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, KontoSoll, SaldenvortragDebitKreditoren, betragFibu, KontoSeite.Haben);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                    if (KontoHaben.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Kunde)
                    {
                        aktBuchVorgang = new Buchungsvorgang(this, Forderungenkonto, offenerPostenAssistentKto, betragFibu, KontoSeite.Soll);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, offenerPostenAssistentKto, Forderungenkonto, betragFibu, KontoSeite.Haben);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktBuchVorgang = new Buchungsvorgang(this, KontoHaben, SaldenvortragDebitKreditoren, betragFibu, KontoSeite.Soll);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                    }
                }
            }
        }



        /// <summary>Verbuchen der KST-Buchungen</summary>
        public void KostenstellenVerbuchen()
        {
            // Books net turnover on the cost centres and cost objects of Sachkonto sides: Haben
            // objects get it in the Haben argument and Soll objects in the Soll argument. The net
            // amount is Betrag minus SteuerBetrag[0], so 119.00 with 19.00 tax books 100.00. Each
            // object is reloaded by its ID before booking.
            if (kstHaben != null && KontoHaben.KontoArt == KontoArt.Sachkonto)
            {
                Kostenstelle kst = new Kostenstelle(user, kstHaben.ID);
                kst.UmsatzBuchen((FiBuModul.SachKonto)KontoHaben, 0, Betrag - SteuerBetrag[0], aktPeriode);
            }
            if (kstSoll != null && KontoSoll.KontoArt == KontoArt.Sachkonto)
            {
                Kostenstelle kst = new Kostenstelle(user, kstSoll.ID);
                kst.UmsatzBuchen((FiBuModul.SachKonto)KontoSoll, Betrag - SteuerBetrag[0], 0, aktPeriode);
            }
            if (ktrSoll != null && KontoSoll.KontoArt == KontoArt.Sachkonto)
            {
                Kostenstelle kst = new Kostenstelle(user, ktrSoll.ID);
                kst.UmsatzBuchen((FiBuModul.SachKonto)KontoSoll, Betrag - SteuerBetrag[0], 0, aktPeriode);
            }
            if (ktrHaben != null && KontoHaben.KontoArt == KontoArt.Sachkonto)
            {
                Kostenstelle kst = new Kostenstelle(user, ktrHaben.ID);
                kst.UmsatzBuchen((FiBuModul.SachKonto)KontoHaben, 0, Betrag - SteuerBetrag[0], aktPeriode);
            }
        }

        /// <summary>Berechnen Proz.-Satz der USt von Brutto auf Netto und Steuerbetrag</summary>
        /// <returns>USt-Betrag des Bruttobetrags, wie in Steuerkonto zu buchen</returns>
        public decimal SteuernErmitteln(decimal Betrag)
        {
            // Overwrites the instance's Betrag with the argument before computing, so callers that
            // pass another amount change the booking amount as well.
            this.Betrag = Betrag;
            // The indexer goes through the Steuerschlüssel property, which returns the same array
            // as stSchl.
            if (Steuerschlüssel[0] != null)
            {
                Steuersatz[0] = Steuerschlüssel[0].Steuersatz;
                StSchlWert[0] = FMath.Round(FMath.BruttoSteuernAbschlagen(Betrag, Steuersatz[0]), NachkommaStelle);
                // SteuerBetrag[0] is Betrag minus the value BruttoSteuernAbschlagen returns,
                // rounded to NachkommaStelle. If it returns 100.00 for 119.00, StSchlWert[0] is
                // 100.00 and SteuerBetrag[0] is 19.00.
                SteuerBetrag[0] = Math.Round(Betrag - FMath.BruttoSteuernAbschlagen(Betrag, Steuersatz[0]), NachkommaStelle);
            }
            else
            {
                // An empty slot 0 becomes a zero key with all values 0, so a booking without a key
                // is stored with ID 0 instead of NULL.
                stSchl[0] = new Steuerschlüssel(user, 0);
                Steuersatz[0] = 0.00M;
                StSchlWert[0] = 0.00M;
                SteuerBetrag[0] = 0.00M;
            }
            // Slots 1 and 2 are always cleared; this method computes only slot 0.
            Steuersatz[1] = 0.00M;
            StSchlWert[1] = 0.00M;
            SteuerBetrag[1] = 0.00M;

            Steuersatz[2] = 0.00M;
            StSchlWert[2] = 0.00M;
            SteuerBetrag[2] = 0.00M;

            // Returns the tax amount of slot 0, which the posting methods read from
            // SteuerBetrag[0] as well.
            return SteuerBetrag[0];
        }

        /// <summary>Aktualisieren der lfd. Buchungsnummern nach Löschen eines Datensatzes</summary>
        private void NummernAktualisieren()
        {
            // Looks for the highest BuchungID above the deleted one within the same fiscal year. A
            // null result means no later booking exists in that year and nothing is renumbered.
            string maxBuchungID = dbConn.gettext("SELECT MAX(BuchungID) FROM buchung b LEFT JOIN buchungsperiode bp USING(PeriodeID) WHERE BuchungID>" + ID + " AND JahrID=" + AktPeriode.JahrID + " GROUP BY JahrID");
            // Every booking with an ID above the deleted one, up to that maximum, has its Nummer
            // lowered by one. Deleting ID 50 with later IDs 51 to 55 in the year lowers the
            // numbers of 51 to 55.
            if (maxBuchungID != null)
                dbConn.nonquery("UPDATE buchung SET Nummer=Nummer-1 WHERE BuchungID>" + ID + (maxBuchungID == null ? "" : " AND BuchungID<=" + maxBuchungID));
        }


        /// <summary>Aktuell verwendet für Zahlung aus OP-Liste</summary>
        public void SteuerschlüsselPrüfen()
        {
            // Returns without changing the result fields when either account is missing.
            if (KontoSoll == null || KontoHaben == null)
                return;

            // A customer in Soll takes the Haben account's key as sales tax when that account has
            // the Mehrwertst function; otherwise no tax.
            if (KontoSoll.KontoArt == KontoArt.Kunde)
            {
                if (KontoHaben.KontoArt == KontoArt.Sachkonto && ((FiBuModul.SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst)
                {
                    tmpSteuerschlüssel = KontoHaben.Steuerschlüssel.ID;
                    tmpSteuerschlüsselArt = SchlüsselArt.Mehrwertsteuer;
                }
                else
                {
                    tmpSteuerschlüssel = 0;
                    tmpSteuerschlüsselArt = SchlüsselArt.NullSchlüssel;
                }
            }
            else if (KontoSoll.KontoArt == KontoArt.Lieferant)
            {
                // A supplier in Soll takes the Haben account's key as input tax when that account
                // has the Vorst function.
                if (KontoHaben.KontoArt == KontoArt.Sachkonto && ((FiBuModul.SachKonto)KontoHaben).Funktion == KontoFunktion.Vorst)
                {
                    tmpSteuerschlüssel = KontoHaben.Steuerschlüssel.ID;
                    tmpSteuerschlüsselArt = SchlüsselArt.Vorsteuer;
                }
                else
                {
                    tmpSteuerschlüssel = 0;
                    tmpSteuerschlüsselArt = SchlüsselArt.NullSchlüssel;
                }
            }
            else if (KontoSoll.KontoArt == KontoArt.Sachkonto)
            {
                // With a Sachkonto in Soll, the key comes from whichever side carries a tax
                // function. The casts to SachKonto assume that the Haben account is also a
                // SachKonto whenever its kind is Sachkonto.
                if (KontoHaben.KontoArt == KontoArt.Kunde && ((FiBuModul.SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst)
                {
                    tmpSteuerschlüssel = KontoSoll.Steuerschlüssel.ID;
                    tmpSteuerschlüsselArt = SchlüsselArt.Mehrwertsteuer;
                }
                else if (KontoHaben.KontoArt == KontoArt.Lieferant && ((FiBuModul.SachKonto)KontoSoll).Funktion == KontoFunktion.Vorst)
                {
                    tmpSteuerschlüssel = KontoSoll.Steuerschlüssel.ID;
                    tmpSteuerschlüsselArt = SchlüsselArt.Vorsteuer;
                }
                else if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
                         ((FiBuModul.SachKonto)KontoSoll).Funktion == KontoFunktion.Geldkonto)
                {
                    // Between a Soll money account and a Haben tax account, the key and its kind
                    // come from the Haben account.
                    if (((FiBuModul.SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst ||
                        ((FiBuModul.SachKonto)KontoHaben).Funktion == KontoFunktion.Vorst)
                    {
                        tmpSteuerschlüssel = KontoHaben.Steuerschlüssel.ID;
                        tmpSteuerschlüsselArt = ((FiBuModul.SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst
                                                    ? SchlüsselArt.Mehrwertsteuer
                                                    : SchlüsselArt.Vorsteuer;
                    }
                    else
                    {
                        tmpSteuerschlüssel = 0;
                        tmpSteuerschlüsselArt = SchlüsselArt.NullSchlüssel;
                    }
                }
                else if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
                         ((FiBuModul.SachKonto)KontoHaben).Funktion == KontoFunktion.Geldkonto &&
                         (((FiBuModul.SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst ||
                         ((FiBuModul.SachKonto)KontoSoll).Funktion == KontoFunktion.Vorst))
                {
                    tmpSteuerschlüssel = KontoSoll.Steuerschlüssel.ID;
                    tmpSteuerschlüsselArt = ((FiBuModul.SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst
                                                ? SchlüsselArt.Mehrwertsteuer
                                                : SchlüsselArt.Vorsteuer;
                }
                else if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
                         ((FiBuModul.SachKonto)KontoHaben).Funktion == KontoFunktion.KeineUmsatzbuchung)
                {
                    if (((FiBuModul.SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst ||
                        ((FiBuModul.SachKonto)KontoSoll).Funktion == KontoFunktion.Vorst)
                    {
                        tmpSteuerschlüssel = KontoSoll.Steuerschlüssel.ID;
                        tmpSteuerschlüsselArt = ((FiBuModul.SachKonto)KontoSoll).Funktion == KontoFunktion.Mehrwertst
                                                    ? SchlüsselArt.Mehrwertsteuer
                                                    : SchlüsselArt.Vorsteuer;
                    }
                    else
                    {
                        tmpSteuerschlüssel = 0;
                        tmpSteuerschlüsselArt = SchlüsselArt.NullSchlüssel;
                    }
                }
                else if (KontoHaben.KontoArt == KontoArt.Sachkonto &&
                         ((FiBuModul.SachKonto)KontoSoll).Funktion == KontoFunktion.KeineUmsatzbuchung)
                {
                    if (((FiBuModul.SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst ||
                        ((FiBuModul.SachKonto)KontoHaben).Funktion == KontoFunktion.Vorst)
                    {
                        tmpSteuerschlüssel = KontoHaben.Steuerschlüssel.ID;
                        tmpSteuerschlüsselArt = ((FiBuModul.SachKonto)KontoHaben).Funktion == KontoFunktion.Mehrwertst
                                                    ? SchlüsselArt.Mehrwertsteuer
                                                    : SchlüsselArt.Vorsteuer;
                    }
                    else
                    {
                        tmpSteuerschlüssel = 0;
                        tmpSteuerschlüsselArt = SchlüsselArt.NullSchlüssel;
                    }
                }
                else
                {
                    // Any other account pair yields no tax.
                    tmpSteuerschlüssel = 0;
                    tmpSteuerschlüsselArt = SchlüsselArt.NullSchlüssel;
                }
            }
        }

        /// <summary>
        /// Copies both document numbers onto every entry already stored for this booking.
        /// </summary>
        public void SpeichernBelegNr(string belegNr1, string belegNr2)
        {
            IList buchvorgIdLst = dbConn.getSingleColumn("SELECT BuchungvorgangID FROM Buchungsvorgang WHERE BuchungID=" + ID);
            foreach (string buchvorgID in buchvorgIdLst)
            {
                Buchungsvorgang bv = new Buchungsvorgang(user, int.Parse(buchvorgID));
                bv.SpeichernBelegNr(belegNr1, belegNr2);
            }
        }


        /// <summary>Berechnung des bereits bezahlten Betrags</summary>
        /// <returns>Betrag der bereits bezahlt wurde lt. Buchungsvorgänge und OPZahlungZuordnung</returns>
        public decimal BelegBezahlt(IBeleg beleg)
        {
            // Sums Haben minus Soll remaining amounts over all open items of bookings linked to
            // the given document. The sign is flipped for suppliers, so a remaining Soll amount of
            // 300.00 on a supplier document gives +300.00. Without open items the result is 0.
            try
            {
                decimal ergebnis = 0.00M;
                string belgBez = dbConn.gettext(
                    "SELECT SUM(fpRestbetragHaben-fpRestbetragSoll) FROM offene_posten op LEFT JOIN buchung b USING(BuchungID) WHERE urBelegID=" + beleg.ID + " GROUP BY urBelegID");
                if (belgBez != null)
                {
                    ergebnis = decimal.Parse(belgBez);
                }

                if (beleg.Geschäftspartner.Typ == GeschäftspartnerTyp.Lieferant)
                {
                    ergebnis = (-1) * ergebnis;
                }
                return ergebnis;
            }
            catch (Exception e)
            {
                // On error the method rolls back the current transaction of the shared connection
                // before rethrowing, which also discards a caller's transaction.
                dbConn.Rollback();
                throw e;
            }

        }

        /// <summary>
        /// Returns the absolute sum of all payment allocations of the open item, or 0 when it has
        /// none. Allocations saved earlier in the same transaction are counted, which is why
        /// OPBuchung calls this after saving the allocation.
        /// </summary>
        public decimal BereitsBezahlt(OffenePosten aktOP)
        {
            decimal bezahlt = 0.00M;
            string belgBez = dbConn.gettext("SELECT SUM(fpZahlungsbetrag) FROM opzahlungzuordnung WHERE opID=" + aktOP.ID + " GROUP BY opID");
            if (belgBez != null)
            {
                bezahlt = Math.Abs(decimal.Parse(belgBez));
            }

            return bezahlt;
        }

        /// <summary>
        /// Sums Haben minus Soll turnover over this booking's entries whose account kind is
        /// Sachkonto. The booking is consistent only when the result is exactly 0; for example, a
        /// Soll entry of 119.00 against Haben entries of 100.00 and 19.00 passes.
        /// </summary>
        private bool KonsistenzPrüfungSumme()
        {
            decimal Ergebnis = decimal.Parse(dbConn.gettext("SELECT SUM(fpUmsatzhaben-fpUmsatzsoll) FROM buchungsvorgang WHERE eKontoArtKonto=" + KontoArt.Sachkonto.ID + " AND BuchungID=" + ID));
            return Ergebnis == 0;
        }

        /// <summary>
        /// Compares the current balance of the first person account found, Soll before Haben, with
        /// the total of its open items. Bookings between two Sachkonten always pass.
        /// </summary>
        private bool KonsistenzPrüfungOPSumme()
        {
            if (KontoSoll.KontoArt != KontoArt.Sachkonto)
            {
                return ((PersonKonto)KontoSoll).SaldoAktuell == ((PersonKonto)KontoSoll).OffenePosten;
            }
            else if (KontoHaben.KontoArt != KontoArt.Sachkonto)
            {
                return ((PersonKonto)KontoHaben).SaldoAktuell == ((PersonKonto)KontoHaben).OffenePosten;
            }
            return true;
        }

        /// <summary>
        /// Converts an amount for display in a foreign currency by multiplying by Kurs and rounding
        /// to the given digits: 100.00 at rate 1.25 gives 125.00. In the client currency the value
        /// is returned unchanged.
        /// </summary>
        public decimal WertAnzeigen(decimal wert, int währungsNKS)
        {
            if (isFremdwährung)
            {
                return FMath.Round(wert * Kurs, währungsNKS);
            }
            else
            {
                return wert;
            }
        }

        /// <summary>
        /// Inverse of WertAnzeigen: an entered foreign amount is divided by Kurs, so 125.00 at rate
        /// 1.25 gives 100.00; client-currency values pass through.
        /// </summary>
        public decimal WertEingeben(decimal wert, int währungsNKS)
        {
            if (isFremdwährung)
            {
                return FMath.Round(wert / Kurs, währungsNKS);
            }
            else
            {
                return wert;
            }
        }

        /// <summary>
        /// These overloads round to two decimal places instead of NachkommaStelle.
        /// </summary>
        public decimal WertAnzeigen(decimal wert)
        {
            return WertAnzeigen(wert, 2);
        }

        public decimal WertEingeben(decimal wert)
        {
            return WertEingeben(wert, 2);
        }



        /// <summary> Löschen der zugehörigen wiederkehrenden Buchung </summary> 
        private void WiederkehrendeBuchungLöschen()
        {
            WiederkehrendeBuchung.Löschen(this);
        }

        /// <summary>
        /// Loads every entry of this booking and calls KorrekturKontenErstellen on each.
        /// Cost-centre turnover is also removed, except for carry-forward and payment bookings.
        /// Löschen is called once, on the entry loaded last, with this booking.
        /// </summary>
        public void BuchungsvorgängeLöschen()
        {
            try
            {
                aktBuchVorgang = null;
                IList buchungIDs = dbConn.getSingleColumn("select BUCHUNGVORGANGID from Buchungsvorgang where BuchungID=" + ID); //wird eigentlich immer nur einmal vorhanden sein,außer bei Aufteilen
                foreach (string buchvorgID in buchungIDs)
                {
                    aktBuchVorgang = new Buchungsvorgang(user, int.Parse(buchvorgID));
                    aktBuchVorgang.KorrekturKontenErstellen(this);
                    // Carry-forward and payment bookings book no cost-centre turnover through
                    // their entries, so nothing is removed for them.
                    if (Herkunft != Herkunft.SaldenvortragSK && Herkunft != Herkunft.Zahlung)
                    {
                        aktBuchVorgang.KSTBuchenLöschen(aktPeriode);
                    }
                }
                // Nur beim Aufteilen wird es öfter wiederholt
                if (aktBuchVorgang != null)
                {
                    // When the booking has no entries, aktBuchVorgang stays null and no Löschen
                    // call is made.
                    aktBuchVorgang.Löschen(this);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>Löscht den Offenen Posten, falls dieser vorhanden ist</summary>
        private void OffenePostenLöschen()
        {
            //bei Haben oder Soll-Konten (auch) BuchungID prüfen. 
            if (kontoArtSoll != KontoArt.Sachkonto || kontoArtHaben != KontoArt.Sachkonto)
            {
                // Runs only when at least one side is not a Sachkonto. An open item is deleted
                // only while its status is offen; any other status means payments or reminders
                // exist and deletion is refused.
                try
                {
                    string tmp = dbConn.gettext("SELECT OPID FROM offene_posten WHERE BuchungID=" + ID);
                    if (tmp != null)
                    {
                        OffenePosten op = new OffenePosten(user, int.Parse(tmp));
                        if (op.OPStatus == OPStatus.offen)
                        {
                            op.OPLöschen(this);
                        }
                        else
                        {
                            throw new ApplicationException(Sprachtools.Translate("Es sind bereits Folgebelege vorhanden!"));
                        }
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
        }

        /// <summary>Löschen von Zahlung aus OP-Liste</summary>
        private void ZahlungLöschen()
        {
            try
            {
                // Payments posted directly while DATEV export was active cannot be reversed here.
                if (datevAktiv && Herkunft == Herkunft.ZahlungDirekt)
                {
                    throw new ZephirIllegalOperationException(Sprachtools.Translate("Die DATEV-Schnittstelle war beim Buchen aktiv!"));
                }

                // Looks up the payment of this booking. Without one, nothing is changed, and the
                // booking row is removed by Delete as usual.
                string tmp = dbConn.gettext("SELECT ZahlungID FROM zahlung z WHERE z.BuchungID=" + ID);
                if (tmp != null)
                {
                    aktZahlung = new Zahlung(user, int.Parse(tmp));
                    foreach (Zahlungsposition zlPos in aktZahlung.Zahlungsposition)
                    {
                        foreach (OPZahlungZuordnung opZz in zlPos.OPZahlungZuordnung)
                        {
                            OffenePosten op = new OffenePosten(user, opZz.OPID);
                            // An open, untouched open item that is tied only to this payment was
                            // created by this payment booking, so its allocation and the item
                            // itself are deleted. Untouched here means UmsatzHaben minus
                            // UmsatzSoll equals Restbetrag.
                            if (op.OPStatus == OPStatus.offen && aktZahlung.Herkunft == Herkunft.Zahlung &&
                                op.Anzahl_ZahlungsZuordnungen == 1 &&
                                op.UmsatzHaben - op.UmsatzSoll == op.Restbetrag)
                            {
                                opZz.Delete();
                                op.OPLöschen(this);
                                if (op.AktBuchung.urBelegID != 0)
                                {
                                    IBeleg bl = new Beleg_aus_DB(op.AktBuchung.urBelegID);
                                    try
                                    {
                                        bl.QueryEditmode();
                                        bl.Bezahlt = false;
                                        bl.BereitsBezahlt = BereitsBezahlt(op);
                                        bl.Save();
                                    }
                                    finally
                                    {
                                        bl.LeaveEditmode();
                                    }
                                }
                            }
                            else
                            {
                                // Every other open item is reopened and gets back the paid amount
                                // plus skonto. For an item with UmsatzHaben 1000.00, Restbetrag 0,
                                // payment 980.00 and skonto 20.00, the sign test gives 1000.00
                                // again.
                                op.QueryEditmode();
                                op.OPStatus = OPStatus.offen;
                                if (aktZahlung.Herkunft == Herkunft.Zahlung)
                                {
                                    // With several payment positions the sign follows the item's
                                    // turnover. With a single position it follows whether this
                                    // booking's Haben side is a Sachkonto.
                                    if (aktZahlung.Zahlungsposition.Count > 1)
                                    {
                                        if (op.UmsatzHaben - op.UmsatzSoll > 0)
                                        {
                                            op.Restbetrag = op.Restbetrag + opZz.ZahlungsBetrag + opZz.SkontoAbzug;
                                        }
                                        else
                                        { op.Restbetrag = op.Restbetrag - (opZz.ZahlungsBetrag + opZz.SkontoAbzug); }
                                    }
                                    else if (kontoArtHaben == KontoArt.Sachkonto)
                                    {
                                        op.Restbetrag = op.Restbetrag + opZz.ZahlungsBetrag + opZz.SkontoAbzug;
                                    }
                                    else
                                    {
                                        op.Restbetrag = op.Restbetrag - (opZz.ZahlungsBetrag + opZz.SkontoAbzug);
                                    }
                                }
                                else
                                {
                                    // Payments of other origin restore the amount from the item's
                                    // own ZahlungsBetrag and SkontoAbzug instead of the
                                    // allocation.
                                    if (op.ZahlungsBetrag > 0)
                                    {
                                        op.Restbetrag = op.Restbetrag + op.ZahlungsBetrag + op.SkontoAbzug;
                                    }
                                    else
                                    {
                                        op.Restbetrag = op.Restbetrag + op.ZahlungsBetrag - op.SkontoAbzug;
                                    }

                                }
                                op.Save();
                                op.LeaveEditmode();

                                if (op.AktBuchung.urBelegID != 0)
                                {
                                    IBeleg bl = new Beleg_aus_DB(op.AktBuchung.urBelegID);
                                    try
                                    {
                                        bl.QueryEditmode();
                                        bl.Bezahlt = false;
                                        // The allocation still exists at this point, so its
                                        // absolute amount is subtracted from the summed
                                        // allocations to give the already-paid amount after the
                                        // reversal.
                                        bl.BereitsBezahlt = BereitsBezahlt(op) - Math.Abs(opZz.ZahlungsBetrag);
                                        bl.Save();
                                    }
                                    finally
                                    {
                                        bl.LeaveEditmode();
                                    }
                                }
                            }
                        }
                    }

                    // Payments created from the open-item list are deleted. Payments of other
                    // origin are kept, marked unposted and detached from this booking.
                    if (aktZahlung.Herkunft == Herkunft.Zahlung)
                    {
                        aktZahlung.Delete();
                    }
                    else //bei Datev
                    {
                        aktZahlung.QueryEditmode();
                        aktZahlung.Verbucht = false;
                        aktZahlung.BuchungID = 0;
                        aktZahlung.Save();
                        aktZahlung.LeaveEditmode();
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        #region Editiermodus

        /// <summary>
        /// Takes the row lock and, when it is granted, reloads every field with Load so that edits
        /// start from the stored state. It returns false when the lock is not granted without an
        /// exception. It needs the row lock, which only loaded bookings have.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowVersionInfo.QueryEditmode())
                {
                    Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException mfe)
            {
                // A lock held by another user is reported with that user's full name.
                throw new ApplicationException(Sprachtools.Translate("Diese Buchung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird.", mfe.User.VollName));
            }
        }

        /// <summary>
        /// Reports the lock's edit mode for loaded bookings. Unsaved bookings, which have no lock,
        /// count as being edited while IsNew is true.
        /// </summary>
        public bool Editiermodus
        {
            get
            {
                if (rowVersionInfo != null)
                {
                    return rowVersionInfo.Editiermodus;
                }
                if (IsNew)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Releases the row lock when there is one. New bookings and copies have none, so the call
        /// does nothing for them.
        /// </summary>
        public void LeaveEditmode()
        {
            if (rowVersionInfo != null)
            {
                rowVersionInfo.LeaveEditmode();
            }
            return;
        }

        /// <summary>
        /// The lock covers the buchung row identified by BuchungID, so it must be created after ID
        /// is known.
        /// </summary>
        private DataRowLocker CreateDataRowLocker()
        {
            return new DataRowLocker(user, "buchung", "BuchungID", ID);
        }

        #endregion

        /// <summary>
        /// Sets bGedruckt on every buchung row whose eStapelKennzeichen equals 1, across all
        /// bookings and users of the connection.
        /// </summary>
        public static void DruckStatusSetzen()
        {
            try
            {
                User.Current.Datenbankverbindung.UpdateValues("buchung", "eStapelKennzeichen = " + 1,
                    new Parameter("bGedruckt", true));
            }
            catch (ApplicationException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds all carry-forward bookings for a year change in one transaction. It prepares the
        /// preliminary year-end closing, opens a new session, and books the previous-year balance
        /// of every business partner with open items and of every Sachkonto with balance carry-over
        /// against the matching carry-forward account. It then ends the session and commits; any
        /// failure rolls back everything.
        /// </summary>
        public static bool VortragsBuchung(User user, BuchungPeriode aktPeriode, FiBuParameter fibuParameter)
        {
            DB_Connection dbConn = user.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                // Jahresabschluss vorbereiten
                aktPeriode.VorlJahresAbschluss(fibuParameter);

                // Neue Sitzung 
                Sitzung aktSitzung = new Sitzung(user);
                // The session is saved and released before the bookings refer to its ID and
                // period.
                aktSitzung.QueryEditmode();
                aktSitzung.Bezeichnung = "Vortragsbuchung";
                aktSitzung.Save();
                aktSitzung.LeaveEditmode();

                //Person Konten
                IList KtoliKD = dbConn.getSingleColumn("SELECT DISTINCT KundenID FROM offene_posten WHERE eStatus <> " + 0 + " ORDER BY eKontoArt, dateBelegDatum");
                // Business partners are taken from open items whose eStatus is not 0, one booking
                // per partner.
                foreach (string KOztg in KtoliKD)
                {
                    GeschäftspartnerModul.Geschäftspartner GP = GeschäftspartnerModul.Geschäftspartner.GeschäftspartnerLaden(int.Parse(KOztg));
                    Standardbuchung buch = new Standardbuchung(user);
                    buch.AktPeriode = aktSitzung.AktPeriode;
                    buch.SitzungID = aktSitzung.ID;

                    // Each partner booking carries the absolute previous-year balance, and the
                    // sign decides the direction.
                    buch.Betrag = Math.Abs(GP.PersonKonto.SaldoVorJahr);
                    // A customer with a negative balance goes to Soll against the customer
                    // carry-forward account, and a positive balance to Haben. A balance of -250.00
                    // books 250.00 with the customer in Soll.
                    if (GP.Typ == GeschäftspartnerTyp.Kunde)
                    {
                        if (GP.PersonKonto.SaldoVorJahr < 0)
                        {
                            buch.KontoSoll = GP.PersonKonto;
                            buch.KontoHaben = buch.fibuParameter.SaldenvortragKukonto;
                        }
                        else
                        {
                            buch.KontoSoll = buch.fibuParameter.SaldenvortragKukonto;
                            buch.KontoHaben = GP.PersonKonto;
                        }
                    }
                    else
                    {
                        // For suppliers the rule is inverted: a positive balance puts the supplier
                        // in Haben against the supplier carry-forward account.
                        if (GP.PersonKonto.SaldoVorJahr > 0)
                        {
                            buch.KontoSoll = buch.fibuParameter.SaldenvortragLikonto;
                            buch.KontoHaben = GP.PersonKonto;
                        }
                        else
                        {
                            buch.KontoSoll = GP.PersonKonto;
                            buch.KontoHaben = buch.fibuParameter.SaldenvortragLikonto;
                        }
                    }
                    buch.AktStSchl = new Steuerschlüssel(user, 0);
                    buch.BuchungDatum = user.Datenbankverbindung.GetDate();
                    buch.Belegdatum = user.Datenbankverbindung.GetDate();
                    buch.BuchungText = "Vortragsbuchung";
                    buch.VortragBuchung = true;
                    buch.Herkunft = Herkunft.SaldenvortragSK;
                    // UrBelegID -1 is stored as the document reference of carry-forward bookings,
                    // so Delete's document step treats it as a linked document ID.
                    buch.UrBelegID = -1;
                    buch.Belegnummer1 = ("SV " + GP.PersonKonto.KontoNr);
                    buch.Belegnummer2 = "";
                    // Each booking is inserted and posted directly, without open items or
                    // carry-forward copies, and then checked on its own.
                    buch.BuchungVerbuchen();
                    buch.BuchungsvorgängeBuchen();

                    if (!buch.KonsistenzPrüfungSumme())
                        throw new ZephirIllegalOperationException(KonsistenzWarnung_Summe);

                    if (!buch.KonsistenzPrüfungOPSumme())
                        throw new ZephirIllegalOperationException(KonsistenzWarnung_OPSumme);
                }

                //Sach Konten
                IList KtoliSK = dbConn.getSingleColumn("SELECT DISTINCT Nummer FROM sachkonto WHERE SKRNummer = " +
                                                       FiBuModul.FiBuParameter.GetFibuParameter().SKR.ID +
                                                       " AND bSaldouebernahme = 1");
                // Accounts come from the current chart of accounts (the SKR ID of the FiBu
                // parameters) with balance carry-over enabled.
                foreach (string KOztg in KtoliSK)
                {
                    IKontoInterface konto = KontoFactory.CreateKonto(user, int.Parse(KOztg), KontoArt.Sachkonto);
                    Standardbuchung buch = new Standardbuchung(user);
                    buch.aktPeriode = aktSitzung.AktPeriode;
                    buch.SitzungID = aktSitzung.ID;
                    buch.Betrag = Math.Abs(konto.SaldoVorJahr);
                    // Zero balances and the receivables and payables accounts are skipped; a
                    // missing receivables or payables parameter does not exclude any account.
                    if (buch.Betrag != 0 && (buch.fibuParameter.Forderungenkonto == null || konto.KontoNr != buch.fibuParameter.Forderungenkonto.KontoNr) &&
                        (buch.fibuParameter.Verbindlichkeitenkonto == null || konto.KontoNr != buch.fibuParameter.Verbindlichkeitenkonto.KontoNr))
                    {
                        if (konto.SaldoVorJahr < 0)
                        {
                            buch.KontoSoll = konto;
                            buch.KontoHaben = buch.fibuParameter.SaldenvortragSKkonto;
                        }
                        else
                        {
                            buch.KontoSoll = buch.fibuParameter.SaldenvortragSKkonto;
                            buch.KontoHaben = konto;
                        }
                        buch.AktStSchl = new Steuerschlüssel(user, 0);
                        buch.BuchungDatum = user.Datenbankverbindung.GetDate();
                        buch.Belegdatum = user.Datenbankverbindung.GetDate();
                        buch.BuchungText = "Vortragsbuchung";

                        buch.VortragBuchung = true;
                        buch.Herkunft = Herkunft.SaldenvortragSK;
                        buch.UrBelegID = -1;
                        buch.Belegnummer1 = ("SV " + konto.KontoNr);
                        buch.Belegnummer2 = "";
                        buch.BuchungVerbuchen();
                        buch.BuchungsvorgängeBuchen();

                        // Sachkonto bookings are checked only for balanced sums, since they create
                        // no open items.
                        if (!buch.KonsistenzPrüfungSumme())
                            throw new ZephirIllegalOperationException(KonsistenzWarnung_Summe);
                    }
                }

                // The session is ended inside the transaction, so a failing commit also undoes the
                // session closing.
                Sitzung.SitzungBeenden(user, aktSitzung);
                dbConn.Commit();
                return true;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Message thrown with ZephirIllegalOperationException whenever KonsistenzPrüfungSumme
        /// fails.
        /// </summary>
        public static string KonsistenzWarnung_Summe
        {
            get
            {
                return
                    "Die Buchung ist inkonsistent.\nDie Summe der Soll-Buchungen entspricht nicht derjenigen der Haben-Buchungen!\nEs wird dringend empfohlen,\nden Vorgang abzubrechen und sich mit dem Systemverwalter in Verbindung zu setzen.";
            }
        }

        /// <summary>
        /// Message thrown when KonsistenzPrüfungOPSumme finds a person account whose open items do
        /// not match its balance.
        /// </summary>
        public static string KonsistenzWarnung_OPSumme
        {
            get { return "Die Gesamtsumme der Offenen Posten entspricht nicht dem Saldo!\n"; }
        }
    }
}
