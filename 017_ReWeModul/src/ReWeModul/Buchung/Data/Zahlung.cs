/*
 * Holds one payment record of the zahlung table, with its payment positions and the open items
 * assigned to them, and posts it to the ledger. The constructor that takes a ZahlungsArt inserts
 * the row at once and draws two running numbers. The ID constructor reads an existing row through
 * Load. Both create a DataRowLocker on the row, which backs QueryEditmode, LeaveEditmode and
 * Editiermodus. Verbuchen blocks a second posting and calls DatevZahlungVerbuchen, which in one
 * transaction can lock the accounts involved, posts every open item with its skonto,
 * exchange-difference, collective-account and follow-up entries, updates items and source
 * documents, and saves the payment as posted.
 */
using BuchungModul;
using DatabaseLibrary.Base.MultiRowLock;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using FiBuModul.Steuerschlüssel;
using Steuerschlüssel = FiBuModul.Steuerschlüssel;
using WaWi.Belege.Base;
using WaWi.Geschäftspartner;
using WaWi.MehrwertsteuerUmstellung;
using rwMdl = ReWeModul.Sitzung;
using WährungsModul;
using WindowsControlLibrary.Base.Helper;
using FiBuModul.Sachkonto;
using WaWi.Belege.Interfaces;

namespace ReWeModul.Buchung.Data
{
    /// <summary>
    /// State lives in private fields that Load fills from the zahlung row and Save writes back in
    /// full. A database row exists from construction on, so every instance refers to a stored
    /// record with a valid ID.
    /// </summary>
    public class Zahlung : ILockableDatensatz
    {
        #region Membervariablen
        User user;
        DB_Connection dbConn;
        /// <summary>
        /// modified is set only by SetModified and cleared by Save, Reject, Delete and a committed
        /// posting. deleted turns true only after Delete commits. verbucht blocks Verbuchen, and
        /// Delete when Herkunft is Zahlung.
        /// </summary>
        private bool modified = false, deleted = false, verbucht = false, awvMeldung = false;
        /// <summary>
        /// Lock on this payment's zahlung row, keyed by ZahlungID. It is created right after the
        /// insert or on the first Load. Editiermodus, QueryEditmode, LeaveEditmode and the Modify
        /// call after posting all go through it.
        /// </summary>
        private DataRowLocker rowVersionInfo;
        /// <summary>
        /// Either date may be null in memory. The public getters then return the database server's
        /// current date without storing it, so Save persists the date of the moment it runs.
        /// </summary>
        private ZephirDate datumErstellt, datumFällig;
        /// <summary>
        /// kurs starts at 1.00 for a new payment and is read from fpZahlungskurs on load. A
        /// foreign-currency Auslandsüberweisung divides each open item's payment amount by it.
        /// </summary>
        private decimal gesamtBetrag = 0m, gesamtBetragVorkommastellen = 0m, kurs;
        /// <summary>
        /// zahlungID is the key returned by the insert, or the one passed to the load constructor.
        /// währungID is the source from which the Währung property loads its object lazily, and it
        /// becomes 0 when Währung is set to null.
        /// </summary>
        private int anzahlDatensätze = 0, bearbeiterID, sachkontoID, währungID, zahlungID = 0;
        private ZahlungsArt zahlungsArt;
        private SachKonto sachKonto;
        private Währung währung;
        private Herkunft herkunft;
        /// <summary>
        /// Both lists are null until their property is first read, then filled from the database
        /// and kept. Load does not clear them, so a reload keeps the positions and open items that
        /// were read first.
        /// </summary>
        private List<Zahlungsposition> zahlungspositionList = null;
        private List<OffenePosten> opList = null;
        private LaufendeNummer lfdNummer, msgID;
        /// <summary>
        /// währung_A is reachable only through Währung_A, which throws for any ZahlungsArt other
        /// than Auslandsüberweisung.
        /// </summary>
        private string bankname, dateiname, iban, name, name2, ort, währung_A, strasse, swift;
        /// <summary>
        /// Posting record of the open item being processed. The posting loop replaces it for every
        /// open item, and KursDifferenzBuchen and Folgebuchung receive it as a parameter.
        /// </summary>
        private Standardbuchung aktBuchung;
        /// <summary>
        /// Per open item during posting: kontoHaben is set to the bank account passed in, and
        /// kontoSoll to whichever side of aktBuchung holds the PersonKonto.
        /// </summary>
        private IKontoInterface kontoHaben, kontoSoll;
        /// <summary>
        /// Side of the main posting entry. It is derived from account kind, sign of the amount and
        /// ZahlungsArt just before that entry is built.
        /// </summary>
        private KontoSeite kontoSeite;
        /// <summary>
        /// Holds only the Buchungsvorgang built last. Several are created in turn for each open
        /// item, and only some of them get SpeichernBelegNr called on them.
        /// </summary>
        private Buchungsvorgang aktBuchungsvorgang;
        /// <summary>
        /// FiBu settings loaded in both constructors. KursDifferenzBuchen reads the exchange gain
        /// and loss accounts and the SKRKolumbienEingestellt switch from them.
        /// </summary>
        private FiBuParameter aktParameter;
        /// <summary>
        /// Account and bank numbers are kept as long values. The _A fields are guarded like
        /// Währung_A and are usable only for Auslandsüberweisung.
        /// </summary>
        private long blz, kontoNr, blz_A, kontoNr_A, gesamtBLZ, gesamtKontoNr;
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Creates a payment row immediately: it sets defaults (server time as creation date, no
        /// ledger account, the mandant's currency, rate 1.00), draws the two running numbers,
        /// inserts the row and then builds the row locker from the new ID.
        /// </summary>
        public Zahlung(User User, ZahlungsArt ZahlungsArt)
        {
            user = User;
            aktParameter = FiBuParameter.GetFibuParameter();
            dbConn = user.Datenbankverbindung;
            // Stores the full server date and time. The DatumErstellt getter's fallback, by
            // contrast, uses only the date part.
            DatumErstellt = new ZephirDate(user.Datenbankverbindung.GetDateTime());
            this.sachkontoID = 0;
            // A new payment defaults to the mandant's home currency. Posting compares währungID
            // with the current mandant's WährungID to decide whether foreign-currency conversion
            // applies.
            this.währungID = User.Mandant.WährungID;
            this.kurs = 1.00m;
            // Two separate running numbers are drawn on the connection, one for the LfdNummer
            // column and one for the MsgID column of table Zahlung. Both go into the insert that
            // follows.
            this.lfdNummer = new LaufendeNummer(dbConn, false, "Zahlung", "LfdNummer", false);
            this.msgID = new LaufendeNummer(dbConn, false, "Zahlung", "MsgID", false);

            this.ZahlungsArt = ZahlungsArt;
            // The insert writes only the payment type and the two numbers and returns the
            // generated ZahlungID. All other columns stay at their database defaults until Save
            // runs.
            this.zahlungID = dbConn.InsertValues_ID("Zahlung", new Parameter("eZahlungsart", ZahlungsArt), new Parameter("LfdNummer", lfdNummer), new Parameter("MsgID", msgID));
            // Must come after the insert because CreateRowVersionInfo keys the lock on this.ID,
            // which is 0 before InsertValues_ID returns.
            this.rowVersionInfo = CreateRowVersionInfo();
        }

        /// <summary>
        /// Opens an existing payment. Load throws an ApplicationException when no row has this ID,
        /// so a constructed instance always has its fields read from the database.
        /// </summary>
        public Zahlung(User User, int ID)
        {
            user = User;
            aktParameter = FiBuParameter.GetFibuParameter();
            dbConn = user.Datenbankverbindung;
            // The ID has to be assigned before Load, because Load's query and the row locker it
            // creates both use zahlungID.
            this.zahlungID = ID;
            this.Load();
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// On first access, reads all ZahlungspositionID values of this payment and builds one
        /// Zahlungsposition per value. Later accesses return the cached list, so positions written
        /// to the database afterwards are not seen by this instance.
        /// </summary>
        public List<Zahlungsposition> Zahlungsposition
        {
            get
            {
                if (zahlungspositionList == null)
                {
                    this.zahlungspositionList = new List<Zahlungsposition>();
                    // getSingleColumn yields strings, which int.Parse turns back into IDs below. A
                    // payment without positions gives an empty list, and then posting and Delete
                    // loop over nothing.
                    IList<string> pk = dbConn.getSingleColumn("SELECT ZahlungspositionID FROM zahlungsposition WHERE ZahlungID=" + zahlungID.ToString());
                    foreach (string p in pk)
                    {
                        Zahlungsposition x = new Zahlungsposition(user, int.Parse(p));
                        zahlungspositionList.Add(x);
                    }
                }
                return zahlungspositionList;
            }
        }

        /// <summary>
        /// Collects the open items assigned to any position of this payment. The LEFT JOIN links
        /// each assignment row to its position, and the WHERE on ZahlungID drops assignments whose
        /// position belongs to another payment or has no match.
        /// </summary>
        public List<OffenePosten> OPListe
        {
            get
            {
                if (this.opList == null)
                {
                    this.opList = new List<OffenePosten>();
                    // An OPID that is assigned to several positions of this payment comes back
                    // once per assignment, and each occurrence becomes its own OffenePosten
                    // instance in the list.
                    IList<string> pk = dbConn.getSingleColumn("SELECT OPID FROM opzahlungzuordnung o LEFT JOIN zahlungsposition z ON z.ZahlungspositionID=o.ZahlungspositionID " +
                        "WHERE ZahlungID=" + this.ID);
                    foreach (string p in pk)
                    {
                        OffenePosten x = new OffenePosten(user, int.Parse(p));
                        this.opList.Add(x);
                    }
                }
                return opList;
            }
        }

        public LaufendeNummer Nummer
        {
            get { return this.lfdNummer; }
            set { this.lfdNummer = value; }
        }

        public LaufendeNummer MessageID
        {
            get { return this.msgID; }
            set { this.msgID = value; }
        }

        public Herkunft Herkunft
        {
            get { return herkunft; }
            set { herkunft = value; }
        }

        /// <summary>
        /// Falls back to the server's current date when no date is stored. Each such call builds a
        /// new object, so two reads may differ if the server date changes in between.
        /// </summary>
        public ZephirDate DatumErstellt
        {
            get
            {
                if (datumErstellt != null)
                    return datumErstellt;
                else
                    return new ZephirDate(dbConn.GetDateTime().Date);
            }
            set { datumErstellt = value; }
        }

        /// <summary>
        /// Same fallback as DatumErstellt. Posting writes this date as LetzteZahlung into every
        /// source document whose open item is fully settled.
        /// </summary>
        public ZephirDate DatumFällig
        {
            get
            {
                if (datumFällig != null)
                    return datumFällig;
                else
                    return new ZephirDate(dbConn.GetDateTime().Date);
            }
            set { datumFällig = value; }
        }

        public ZahlungsArt ZahlungsArt
        {
            get { return zahlungsArt; }
            set { zahlungsArt = value; }
        }

        /// <summary>
        /// Loads the currency object by währungID on first read and caches it. The setter keeps the
        /// ID in step with the object, and null gives ID 0.
        /// </summary>
        public Währung Währung
        {
            get
            {
                if (this.währung == null)
                {
                    this.währung = Währung.GetByID(this.währungID);
                }
                return this.währung;
            }
            set
            {
                this.währung = value;
                this.währungID = value != null ? value.ID : 0;
            }
        }

        public bool AWVMeldung
        {
            get { return this.awvMeldung; }
            set { this.awvMeldung = value; }
        }

        public bool Deleted
        {
            get { return this.deleted; }
        }

        public bool Editiermodus
        {
            get { return this.rowVersionInfo.Editiermodus; }
        }

        /// <summary>
        /// Reports false because both constructors leave the instance bound to an existing zahlung
        /// row, either inserted or loaded.
        /// </summary>
        public bool IsNew
        {
            get { return false; }
        }

        public bool Modified
        {
            get { return this.modified; }
            set { this.modified = value; }
        }

        public bool Verbucht
        {
            get { return verbucht; }
            set { verbucht = value; }
        }

        public decimal GesamtBetrag
        {
            get { return gesamtBetrag; }
            set { gesamtBetrag = value; }
        }

        public decimal GesamtBetragVorkommastellen
        {
            get { return gesamtBetragVorkommastellen; }
            set { gesamtBetragVorkommastellen = value; }
        }

        /// <summary>
        /// Example for a foreign Auslandsüberweisung: an open item paying 1100.00 with Kurs 1.10
        /// posts a main amount of FMath.Round(1100.00 / 1.10) = 1000.00.
        /// </summary>
        public decimal Kurs
        {
            get { return kurs; }
            set { kurs = value; }
        }

        public int AnzahlDatensätze
        {
            get { return anzahlDatensätze; }
            set { anzahlDatensätze = value; }
        }

        /// <summary>
        /// Read-only here. Save writes the current user's ID into BearbeiterID, so after the next
        /// Load this shows whoever saved last.
        /// </summary>
        public int BearbeiterID
        {
            get { return bearbeiterID; }
        }
        public int ID
        {
            get { return zahlungID; }
        }

        public string Bankname
        {
            get { return bankname; }
            set { bankname = value; }
        }

        public string Dateiname
        {
            get { return this.dateiname; }
            set { this.dateiname = value; }
        }

        public string Firmenname
        {
            get { return name; }
            set { name = value; }
        }

        public string Firmenname2
        {
            get { return name2; }
            set { name2 = value; }
        }

        public string IBAN
        {
            get { return iban; }
            set { iban = value; }
        }

        public long BLZ
        {
            get { return blz; }
            set { blz = value; }
        }

        public long KontoNr
        {
            get { return kontoNr; }
            set { kontoNr = value; }
        }

        public long GesamtBLZ
        {
            get { return gesamtBLZ; }
            set { gesamtBLZ = value; }
        }

        public long GesamtKontoNr
        {
            get { return gesamtKontoNr; }
            set { gesamtKontoNr = value; }
        }

        public string Ort
        {
            get { return ort; }
            set { ort = value; }
        }

        public string Strasse
        {
            get { return strasse; }
            set { strasse = value; }
        }

        public string SWIFT
        {
            get { return swift; }
            set { swift = value; }
        }

        /// <summary>
        /// Throws NotImplementedException on get and on set for every ZahlungsArt except
        /// Auslandsüberweisung, so callers must check ZahlungsArt before touching this property.
        /// </summary>
        public string Währung_A
        {
            get
            {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung)
                {
                    throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));
                }
                else
                {
                    return this.währung_A;
                }
            }
            set
            {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung)
                {
                    throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));
                }
                else
                {
                    this.währung_A = value;
                }
            }
        }

        /// <summary>
        /// Same Auslandsüberweisung guard as Währung_A, on both read and write.
        /// </summary>
        public long KontoNr_A
        {
            get
            {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung) throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));
                return kontoNr_A;
            }
            set
            {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung) throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));
                kontoNr_A = value;
            }
        }

        /// <summary>
        /// Same Auslandsüberweisung guard as Währung_A, on both read and write.
        /// </summary>
        public long BLZ_A
        {
            get
            {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung) throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));
                return blz_A;
            }
            set
            {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung) throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));
                blz_A = value;
            }
        }
        #endregion

        #region Private Methoden
        /// <summary>
        /// Erstellt eine neue RowVersionInfo
        /// </summary>
        /// <returns></returns>
        private DataRowLocker CreateRowVersionInfo()
        {
            // Lock on table zahlung with key column ZahlungID and the current ID. It therefore
            // needs zahlungID to be set before it is called.
            return new DataRowLocker(user, "zahlung", "ZahlungID", this.ID);
        }

        /// <summary>
        /// Posting core, run between BeginTransaction and Commit. First, when multi-row locking is
        /// configured, it collects and locks every ledger and person account the payment will
        /// touch. Then, for each open item, it builds a Standardbuchung and posts the main entry,
        /// skonto, exchange difference, collective-account entries and carry-over bookings. It
        /// checks consistency, updates the item and its source document, and runs the tax
        /// follow-up. Any exception rolls back, and the locker is released in finally.
        /// </summary>
        private void DatevZahlungVerbuchen(rwMdl.Sitzung AktSitzung, IKontoInterface Konto, DateTime Belegdatum, string BelegNr, string Buchungstext)
        {
            // Created even when multi-row locking is off, because every person account chosen in
            // the posting loop is handed this locker through SetMultiRowLocker.
            var MrlZahlung = new MRL_Person_Sachkonto(user);

            try
            {
                // Every posting step below runs inside this transaction, up to the Commit after
                // Save. A failure anywhere reaches the catch block, which rolls back on dbConn.
                dbConn.BeginTransaction();
                BelegController BelegController = BelegController.CreateBelegControllerStrong();
                // dictAktKonten gathers ledger accounts by ID and starts with the bank account.
                // dictErsetzKonten gathers person accounts. Keying by ID lets each account enter
                // the lock only once.
                var dictAktKonten = new Dictionary<int, ILockableDatensatz3>();
                var dictErsetzKonten = new Dictionary<int, ILockableDatensatz3>();

                // An account whose ID is already in a dictionary is appended to these lists
                // instead. Example: two open items of one supplier add the person account to
                // dictErsetzKonten first and to personenkontenInUseList second.
                var sachkontenInUseList = new List<IKontoInterface>();
                var personenkontenInUseList = new List<IKontoInterface>();

                dictAktKonten.Add(Konto.ID, Konto);

                // Wenn in allgemeinen Einstellungen konfiguriert - Personen- und Sachkonten des Zahlungsprozesses sperren
                if (MRL_Base.MRLVerwenden)
                {
                    // The collection runs only under the MRL setting. Otherwise both dictionaries
                    // stay almost empty, the in-use lists stay empty and the SetMultiRowLocker
                    // loops after Init do nothing.
                    foreach (Zahlungsposition zp in Zahlungsposition)
                    {
                        foreach (OffenePosten op in zp.OffenePosten)
                        {
                            // Geschäftspartner-Konten
                            if (!dictErsetzKonten.ContainsKey(op.Geschäftspartner.PersonKonto.ID))
                            {
                                // Person account of the open item's business partner. Duplicates
                                // across open items go to personenkontenInUseList.
                                dictErsetzKonten.Add(op.Geschäftspartner.PersonKonto.ID, op.Geschäftspartner.PersonKonto);
                            }
                            else
                            {
                                personenkontenInUseList.Add(op.Geschäftspartner.PersonKonto);
                            }

                            // EU-Umsatzsteuer im Ausland
                            if (op.AktBuchung.EUBuchung != null)
                            {
                                // When the original booking has an EU booking, both its Soll and
                                // its Haben account join the locked ledger accounts.
                                if (!dictAktKonten.ContainsKey(op.AktBuchung.EUBuchung.KontoSoll.ID))
                                {
                                    dictAktKonten.Add(op.AktBuchung.EUBuchung.KontoSoll.ID, op.AktBuchung.EUBuchung.KontoSoll);
                                }
                                else
                                {
                                    sachkontenInUseList.Add(op.AktBuchung.EUBuchung.KontoSoll);
                                }
                                if (!dictAktKonten.ContainsKey(op.AktBuchung.EUBuchung.KontoHaben.ID))
                                {
                                    dictAktKonten.Add(op.AktBuchung.EUBuchung.KontoHaben.ID, op.AktBuchung.EUBuchung.KontoHaben);
                                }
                                else
                                {
                                    sachkontenInUseList.Add(op.AktBuchung.EUBuchung.KontoHaben);
                                }
                            }
                            // EU-Umsatzsteuer im Inland
                            else
                            {
                                // Without an EU booking, every non-null tax key of the original
                                // booking is checked. For suppliers the Kostenkonto decides, for
                                // all other partners the Erlöskonto. Only when that account is
                                // flagged Folgebuchung are its VSt and MwSt accounts added.
                                IKontoInterface vstKonto = null;
                                IKontoInterface mwstKonto = null;
                                for (int j = 0; j < op.AktBuchung.Steuerschlüssel.Length; j++)
                                {
                                    Steuerschlüssel.Steuerschlüssel AktSchl = op.AktBuchung.Steuerschlüssel[j];
                                    if (AktSchl != null)
                                    {
                                        if ((op.Geschäftspartner.Typ == GeschäftspartnerTyp.Lieferant && AktSchl.Kostenkonto != null && ((SachKonto)AktSchl.Kostenkonto).Folgebuchung) ||
                                            (op.Geschäftspartner.Typ != GeschäftspartnerTyp.Lieferant && AktSchl.Erlöskonto != null && ((SachKonto)AktSchl.Erlöskonto).Folgebuchung))
                                        {
                                            if (op.Geschäftspartner.Typ == GeschäftspartnerTyp.Lieferant)
                                            {
                                                vstKonto = ((SachKonto)AktSchl.Kostenkonto).VstKonto;
                                                mwstKonto = ((SachKonto)AktSchl.Kostenkonto).MwStKonto;
                                            }
                                            else
                                            {
                                                vstKonto = ((SachKonto)AktSchl.Erlöskonto).VstKonto;
                                                mwstKonto = ((SachKonto)AktSchl.Erlöskonto).MwStKonto;
                                            }

                                            if (!dictAktKonten.ContainsKey(vstKonto.ID))
                                            {
                                                dictAktKonten.Add(vstKonto.ID, vstKonto);
                                            }
                                            else
                                            {
                                                sachkontenInUseList.Add(vstKonto);
                                            }
                                            if (!dictAktKonten.ContainsKey(mwstKonto.ID))
                                            {
                                                dictAktKonten.Add(mwstKonto.ID, mwstKonto);
                                            }
                                            else
                                            {
                                                sachkontenInUseList.Add(mwstKonto);
                                            }
                                        }
                                    }
                                }
                            }

                            // Skonto-Konten
                            if (op.SkontoAbzug != 0)
                            {
                                // With a skonto deduction, the skonto account of the skonto tax
                                // key is locked. Supplier accounts add the key's VSt account and
                                // all others its MwSt account, matching the accounts the skonto
                                // entries use later.
                                if (!dictAktKonten.ContainsKey(op.Skontosteuerschlüssel.SkontoKonto.ID))
                                {
                                    dictAktKonten.Add(op.Skontosteuerschlüssel.SkontoKonto.ID, op.Skontosteuerschlüssel.SkontoKonto);
                                }
                                else
                                {
                                    sachkontenInUseList.Add(op.Skontosteuerschlüssel.SkontoKonto);
                                }
                                if (op.Geschäftspartner.PersonKonto.KontoArt == KontoArt.Lieferant)
                                {
                                    if (!dictAktKonten.ContainsKey(op.Skontosteuerschlüssel.VstKonto.ID))
                                    {
                                        dictAktKonten.Add(op.Skontosteuerschlüssel.VstKonto.ID, op.Skontosteuerschlüssel.VstKonto);
                                    }
                                    else
                                    {
                                        sachkontenInUseList.Add(op.Skontosteuerschlüssel.VstKonto);
                                    }
                                }
                                else
                                {
                                    if (!dictAktKonten.ContainsKey(op.Skontosteuerschlüssel.MwStKonto.ID))
                                    {
                                        dictAktKonten.Add(op.Skontosteuerschlüssel.MwStKonto.ID, op.Skontosteuerschlüssel.MwStKonto);
                                    }
                                    else
                                    {
                                        sachkontenInUseList.Add(op.Skontosteuerschlüssel.MwStKonto);
                                    }
                                }
                            }

                            // Sammelkonten
                            if (ZahlungsArt == ZahlungsArt.Lastschrift)
                            {
                                // The collective account locked depends on the payment type: VK
                                // for Lastschrift, EK for Überweisung, Scheck and
                                // Auslandsüberweisung, the same accounts the later collective
                                // entries post to.
                                if (!dictAktKonten.ContainsKey(op.AktBuchung.SammelkontoVK.ID))
                                {
                                    dictAktKonten.Add(op.AktBuchung.SammelkontoVK.ID, op.AktBuchung.SammelkontoVK);
                                }
                                else
                                {
                                    sachkontenInUseList.Add(op.AktBuchung.SammelkontoVK);
                                }
                            }
                            else if (ZahlungsArt == ZahlungsArt.Überweisung || ZahlungsArt == ZahlungsArt.Scheck || ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                            {
                                if (!dictAktKonten.ContainsKey(op.AktBuchung.SammelkontoEK.ID))
                                {
                                    dictAktKonten.Add(op.AktBuchung.SammelkontoEK.ID, op.AktBuchung.SammelkontoEK);
                                }
                                else
                                {
                                    sachkontenInUseList.Add(op.AktBuchung.SammelkontoEK);
                                }
                            }
                        }
                    }

                    // Registers both dictionaries with the locker and then calls QueryEditMode on
                    // it. An exception from either reaches the catch block, which rolls back, and
                    // finally then calls LeaveEditMode.
                    MrlZahlung.Init(dictErsetzKonten, dictAktKonten);
                    MrlZahlung.QueryEditMode();
                }


                // Accounts that appeared more than once get the shared locker assigned directly.
                // Casting the list items to SachKonto and PersonKonto assumes those concrete
                // types.
                if (sachkontenInUseList.Count > 0)
                {
                    foreach (SachKonto skInUse in sachkontenInUseList)
                    {
                        skInUse.SetMultiRowLocker(MrlZahlung);
                    }
                }

                if (personenkontenInUseList.Count > 0)
                {
                    foreach (PersonKonto pkInUse in personenkontenInUseList)
                    {
                        pkInUse.SetMultiRowLocker(MrlZahlung);
                    }
                }

                // Posting phase: open items are processed one after another in position order, and
                // each gets its own Standardbuchung.
                foreach (Zahlungsposition zp in Zahlungsposition)
                {
                    foreach (OffenePosten op in zp.OffenePosten)
                    {
                        // The type check sits inside the loop, so it fires on the first open item.
                        // A payment without any open item skips it and is still marked posted
                        // below.
                        if (ZahlungsArt != ZahlungsArt.Überweisung && ZahlungsArt != ZahlungsArt.Scheck && ZahlungsArt != ZahlungsArt.Auslandsüberweisung && ZahlungsArt != ZahlungsArt.Lastschrift)
                            throw new ApplicationException(Sprachtools.Translate("Die Buchung der Zahlung dieser Art wird nicht unterstützt!"));

                        // A new posting record per open item takes collective accounts, the skonto
                        // amount, the source booking reference and the note from the open item's
                        // original booking, and the dates, period and text from the session and
                        // the arguments.
                        aktBuchung = new Standardbuchung(user);
                        aktBuchung.SammelkontoEK = op.AktBuchung.SammelkontoEK;
                        aktBuchung.SammelkontoVK = op.AktBuchung.SammelkontoVK;
                        aktBuchung.SkontoBetrag = op.SkontoAbzug;
                        aktBuchung.Belegdatum = Belegdatum;
                        aktBuchung.SitzungID = AktSitzung.SitzungID;
                        aktBuchung.Herkunft = Herkunft.Zahlung;
                        aktBuchung.BuchungDatum = user.Datenbankverbindung.GetDate();
                        aktBuchung.AktPeriode = AktSitzung.AktPeriode;
                        aktBuchung.BuchungText = Buchungstext;
                        aktBuchung.Fakturahinweis = op.AktBuchung.Fakturahinweis;
                        aktBuchung.Belegnummer1 = BelegNr;
                        aktBuchung.UrsprungsBelegnummer1 = op.BelegNr1;
                        aktBuchung.ZahlungID = zp.ZahlungID;
                        aktBuchung.OPBuchungID = op.AktBuchung.ID;

                        // Conversion applies only to an Auslandsüberweisung whose currency differs
                        // from the current mandant's. Every other case posts the absolute payment
                        // amount unchanged.
                        if (ZahlungsArt == ZahlungsArt.Auslandsüberweisung && this.währungID != User.Current.Mandant.WährungID)
                        {
                            aktBuchung.Betrag = FMath.Round(Math.Abs(op.ZahlungsBetrag) / Kurs);
                        }
                        else
                        {
                            aktBuchung.Betrag = Math.Abs(op.ZahlungsBetrag);
                        }
                        // The main posting uses the null tax key. The skonto tax is booked
                        // separately below through its own key.
                        aktBuchung.AktStSchl = Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer);
                        aktBuchung.SkontoEin = true;
                        aktBuchung.Kurs = Kurs;
                        aktBuchung.Währung = this.Währung;

                        string oPKtoNr = op.KontoNr;
                        KontoArt kontoArt = KontoArt.Kein;

                        if (oPKtoNr != null && oPKtoNr.Length > 0)
                        {
                            if ((oPKtoNr.StartsWith(Sprachtools.TranslateDom(Domain.Fibu, "K"), StringComparison.InvariantCultureIgnoreCase) && aktParameter.KennzeichenEinstellung == KennzeichenEinstellung.KundeLieferant)
                            || (oPKtoNr.StartsWith(Sprachtools.TranslateDom(Domain.fibu, "D"), StringComparison.InvariantCultureIgnoreCase) && aktParameter.KennzeichenEinstellung == KennzeichenEinstellung.DebitorKreditor))
                            {
                                kontoArt = KontoArt.Kunde;
                            }
                            else
                            {
                                kontoArt = KontoArt.Lieferant;
                            }
                        }
                        // The account kind used from here on comes from the partner's runtime
                        // type: a Kunden instance gives Kunde, anything else gives Lieferant.
                        kontoArt = op.Geschäftspartner is Kunden ? KontoArt.Kunde : KontoArt.Lieferant;
                        // The item's payment amount is Haben - Soll, a receivable's negative (as the runs check it); the
                        // customer branch below reads a Lastschrift with the collection's sign, a customer's receivable
                        // collected positive.
                        decimal zahlBetrag = kontoArt == KontoArt.Kunde && ZahlungsArt == ZahlungsArt.Lastschrift ? -op.ZahlungsBetrag : op.ZahlungsBetrag;
                        // Example for the sign flip above: a customer Lastschrift with
                        // ZahlungsBetrag -500.00 gives zahlBetrag 500.00. Supplier items choose
                        // sides by the raw ZahlungsBetrag: negative puts the bank in Soll and the
                        // person account in Haben. Customer items put the bank in Soll only for a
                        // positive zahlBetrag outside Überweisung. The person side always gets the
                        // shared locker.
                        if (kontoArt == KontoArt.Lieferant)
                        {
                            if (op.ZahlungsBetrag < 0.00m)
                            {
                                aktBuchung.KontoSoll = Konto;
                                aktBuchung.KontoHaben = op.Geschäftspartner.PersonKonto;
                                aktBuchung.KontoHaben.SetMultiRowLocker(MrlZahlung);
                            }
                            else
                            {
                                aktBuchung.KontoSoll = op.Geschäftspartner.PersonKonto;
                                aktBuchung.KontoHaben = Konto;
                                aktBuchung.KontoSoll.SetMultiRowLocker(MrlZahlung);
                            }
                        }
                        else
                        {
                            if (zahlBetrag > 0.00m)
                            {
                                if (kontoArt == KontoArt.Kunde && ZahlungsArt == ZahlungsArt.Überweisung)
                                {
                                    aktBuchung.KontoSoll = op.Geschäftspartner.PersonKonto;
                                    aktBuchung.KontoHaben = Konto;
                                    aktBuchung.KontoSoll.SetMultiRowLocker(MrlZahlung);
                                }
                                else
                                {
                                    aktBuchung.KontoSoll = Konto;
                                    aktBuchung.KontoHaben = op.Geschäftspartner.PersonKonto;
                                    aktBuchung.KontoHaben.SetMultiRowLocker(MrlZahlung);
                                }
                            }
                            else
                            {
                                aktBuchung.KontoSoll = op.Geschäftspartner.PersonKonto;
                                aktBuchung.KontoHaben = Konto;
                                aktBuchung.KontoSoll.SetMultiRowLocker(MrlZahlung);
                            }
                        }

                        // The main posting runs first. SkontoBetrag is then reset to zero so that
                        // the skonto block below accumulates only this item's net skonto, which
                        // the collective entries later add to the amount.
                        aktBuchung.BuchungVerbuchen();
                        aktBuchung.SkontoBetrag = 0.00m;
                        op.QueryEditmode();

                        // kontoHaben is the bank account. kontoSoll picks the PersonKonto from
                        // whichever side of aktBuchung it was placed on, so it is the person
                        // account regardless of direction.
                        kontoHaben = Konto;
                        kontoSoll = aktBuchung.KontoHaben is PersonKonto ? aktBuchung.KontoHaben : aktBuchung.KontoSoll;

                        kontoHaben.SetTempEditiermodus(true);
                        kontoSoll.SetTempEditiermodus(true);

                        // Suppliers take the side from the amount including skonto. Example:
                        // ZahlungsBetrag -100.00 and skonto 2.00 give -98.00, which is not above
                        // zero, so the side is Haben.
                        if (kontoArt == KontoArt.Lieferant)
                        {
                            kontoSeite = (op.ZahlungsBetrag + op.SkontoAbzug) > 0.00m ? KontoSeite.Soll : KontoSeite.Haben;
                        }
                        else
                        {
                            if (zahlBetrag > 0.00m)
                            {
                                kontoSeite = (kontoArt == KontoArt.Kunde && ZahlungsArt == ZahlungsArt.Überweisung) ? KontoSeite.Soll : KontoSeite.Haben;
                            }
                            else
                            {
                                kontoSeite = KontoSeite.Soll;
                            }
                        }
                        // zahlungsBetrag is gross including skonto and zahlungsBetrag_ZB excludes
                        // it. Example: ZahlungsBetrag -980.00 and skonto 20.00 give 1000.00 and
                        // 980.00.
                        decimal zahlungsBetrag = FMath.Round(Math.Abs(op.ZahlungsBetrag) + op.SkontoAbzug);
                        decimal zahlungsBetrag_ZB = FMath.Round(Math.Abs(op.ZahlungsBetrag));

                        // When the invoice rate and the payment rate of a foreign item differ,
                        // both amounts are rescaled. Example: 1000.00 × 1.10 / 1.20 gives about
                        // 916.67 before FMath.Round.
                        if (ZahlungsArt == ZahlungsArt.Auslandsüberweisung && this.währungID != User.Current.Mandant.WährungID && op.Kurs != op.Zahlungskurs)
                        {
                            zahlungsBetrag = FMath.Round(zahlungsBetrag * op.Kurs / op.Zahlungskurs);
                            zahlungsBetrag_ZB = FMath.Round(zahlungsBetrag_ZB * op.Kurs / op.Zahlungskurs);
                        }

                        // Main entry between person account and bank with the gross amount. The
                        // text carries the item's account number, invoice reference and the amount
                        // paid formatted with two decimals.
                        aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, kontoSoll, kontoHaben, zahlungsBetrag, kontoSeite, null, null, aktBuchung.AktStSchl,
                                                                Sprachtools.Translate("Zahlung {0}/RNr.{1}/ZB {2}", op.KontoNr, op.BelegnummerFürVerwendungszweck, zahlungsBetrag_ZB.ToString("n2")), 0);
                        aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                        //Ggf. Skonto, auch gleich nach der Hauptbuchung abarbeiten
                        if (op.SkontoAbzug != 0.00m)
                        {
                            // The skonto text carries the same account number, invoice reference
                            // and amount paid as the main entry.
                            string bezeichnung = Sprachtools.Translate("Skonto {0}/RNr.{1} /ZB {2}", op.KontoNr, op.BelegnummerFürVerwendungszweck, zahlungsBetrag_ZB.ToString("n2"));
                            decimal nettoSkonto = op.SkontoAbzug;
                            // A skonto on a booking with the null tax key needs a real key. The
                            // user is asked for a Vorsteuer key when a supplier account is
                            // involved. The chosen key replaces the key on both the original
                            // booking and the open item.
                            if (op.AktBuchung.AktStSchl.Schlüsselart == SchlüsselArt.NullSchlüssel)
                            {
                                if (kontoSoll.KontoArt == KontoArt.Lieferant || kontoHaben.KontoArt == KontoArt.Lieferant)
                                {
                                    Steuerschlüssel.Steuerschlüssel aktSchl = Zahlung.SteuerschlüsselSuchen(SchlüsselArt.Vorsteuer, op);
                                    op.AktBuchung.AktStSchl = aktSchl;
                                    op.Skontosteuerschlüssel = aktSchl;
                                }
                            }
                            // Evaluated after the supplier branch, so the Mehrwertsteuer dialog
                            // appears only if the key is still the null key and a customer account
                            // is involved. A cancelled dialog throws and rolls back the whole
                            // posting.
                            if (op.AktBuchung.AktStSchl.Schlüsselart == SchlüsselArt.NullSchlüssel)
                            {
                                if (kontoHaben.KontoArt == KontoArt.Kunde || kontoSoll.KontoArt == KontoArt.Kunde)
                                {
                                    Steuerschlüssel.Steuerschlüssel aktSchl = Zahlung.SteuerschlüsselSuchen(SchlüsselArt.Mehrwertsteuer, op);
                                    op.AktBuchung.AktStSchl = aktSchl;
                                    op.Skontosteuerschlüssel = aktSchl;
                                }
                            }
                            // The tax share is the skonto minus the value BruttoSteuernAbschlagen
                            // returns for it at the key's rate. The entries below post the skonto
                            // minus that share to the skonto account and the share to the tax
                            // account.
                            Steuerschlüssel.Steuerschlüssel schl = op.Skontosteuerschlüssel;
                            decimal satz = schl.Steuersatz;
                            decimal steuerAnteil = FMath.Round(op.SkontoAbzug - FMath.BruttoSteuernAbschlagen(op.SkontoAbzug, satz));

                            // Foreign Auslandsüberweisung items convert the skonto and its tax
                            // share with the same open-item-rate to payment-rate factor as the
                            // main amount.
                            if (ZahlungsArt == ZahlungsArt.Auslandsüberweisung && this.währungID != User.Current.Mandant.WährungID)
                            {
                                nettoSkonto = FMath.Round(nettoSkonto * op.Kurs / op.Zahlungskurs);
                                steuerAnteil = FMath.Round(steuerAnteil * op.Kurs / op.Zahlungskurs);
                            }

                            // SkontoBetrag was zeroed after the main posting, so it now equals
                            // this item's converted net skonto. The collective entries below add
                            // it on top of the payment amount.
                            aktBuchung.SkontoBetrag += nettoSkonto;
                            aktBuchung.SkontoSteuer += steuerAnteil;
                            IKontoInterface vstKonto = schl.VstKonto;
                            IKontoInterface mwstKonto = schl.MwStKonto;
                            IKontoInterface skKonto = schl.SkontoKonto;

                            // Supplier skonto entries go to the skonto account and the VSt account
                            // against the bank, in Haben when the payment amount is positive. A
                            // person account of any other kind gets no skonto entries.
                            if (kontoSoll.KontoArt == KontoArt.Lieferant)
                            {
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, skKonto, kontoHaben, nettoSkonto - steuerAnteil,
                                                                  (op.ZahlungsBetrag > 0.00m) ? KontoSeite.Haben : KontoSeite.Soll, null, null, op.AktBuchung.AktStSchl, bezeichnung, 0);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, vstKonto, kontoHaben, steuerAnteil,
                                                                  (op.ZahlungsBetrag > 0.00m) ? KontoSeite.Haben : KontoSeite.Soll, null, null, op.AktBuchung.AktStSchl, Sprachtools.Translate("VSt.aus ") + bezeichnung, 0);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                            }
                            else if (kontoSoll.KontoArt == KontoArt.Kunde)
                            {
                                // Customer skonto entries go to the skonto account and the MwSt
                                // account. They use Soll only for a positive zahlBetrag outside
                                // Überweisung, which mirrors the side choice of the main entry.
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, skKonto, kontoHaben, nettoSkonto - steuerAnteil,
                                                                  (zahlBetrag > 0.00m && ZahlungsArt != ZahlungsArt.Überweisung) ? KontoSeite.Soll : KontoSeite.Haben, null, null, op.AktBuchung.AktStSchl, bezeichnung, 0);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, mwstKonto, kontoHaben, steuerAnteil,
                                                                  (zahlBetrag > 0.00m && ZahlungsArt != ZahlungsArt.Überweisung) ? KontoSeite.Soll : KontoSeite.Haben, null, null, op.AktBuchung.AktStSchl, Sprachtools.Translate("MwSt.aus ") + bezeichnung, 0);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                            }
                        }

                        // Example for a supplier: Restbetrag -1000.00, ZahlungsBetrag -980.00 and
                        // skonto 20.00 give -1000.00 - (-980.00 - 20.00) = 0.00. A customer
                        // Lastschrift with Restbetrag -500.00, ZahlungsBetrag -490.00 and skonto
                        // 10.00 gives zahlBetrag 490.00 and -500.00 + 500.00 = 0.00.
                        if (op.Geschäftspartner.Typ == GeschäftspartnerTyp.Kunde)
                        {
                            if (ZahlungsArt == ZahlungsArt.Überweisung)
                            {
                                op.Restbetrag = (op.ZahlungsBetrag > 0.00m) ? op.Restbetrag - (op.ZahlungsBetrag + op.SkontoAbzug) : op.Restbetrag - (op.ZahlungsBetrag - op.SkontoAbzug);
                            }
                            else
                            {
                                op.Restbetrag = (zahlBetrag < 0.00m) ? op.Restbetrag + (zahlBetrag - op.SkontoAbzug) : op.Restbetrag + (zahlBetrag + op.SkontoAbzug);
                            }
                        }
                        else
                        {
                            op.Restbetrag = (op.ZahlungsBetrag > 0.00m) ? op.Restbetrag - (op.ZahlungsBetrag + op.SkontoAbzug) : op.Restbetrag - (op.ZahlungsBetrag - op.SkontoAbzug);
                        }

                        // The exchange difference is posted after Restbetrag is updated and before
                        // the item is closed or saved, on the same posting record.
                        KursDifferenzBuchen(aktBuchung, op);

                        // Only an exact zero closes the item with the document date. A remainder
                        // keeps the item open and clears its collection and blocking flags, so it
                        // can be selected for another payment.
                        if (op.Restbetrag == 0.00m)
                        {
                            op.OPAusbuchen(new ZephirDate(aktBuchung.Belegdatum));
                        }
                        else
                        {
                            op.ZVSammel = false;
                            op.ZahlungGesperrt = false;
                            op.Save();
                        }

                        //Bei jeder Zahlung die Ursprungsbelege (Rechnungen) durchgehen
                        if (op.AktBuchung.UrBelegID != 0)
                        {
                            // The source document is edited under a fresh token. Bezahlt and
                            // LetzteZahlung are set only when the item is fully settled, while
                            // BereitsBezahlt is recalculated each time. finally releases the token
                            // and clears the controller even if saving fails.
                            BelegBase Beleg = BelegController.Lade_Beleg(op.AktBuchung.UrBelegID);
                            Token token = new Token();
                            BelegController.SetRowLockerToken(op.AktBuchung.UrBelegID, token);
                            try
                            {
                                Beleg.QueryEditmode(true, token);
                                if (op.Restbetrag == 0.00m)
                                {
                                    Beleg.LetzteZahlung = DatumFällig;
                                    Beleg.Bezahlt = true;
                                }

                                Beleg.BereitsBezahlt = aktBuchung.BereitsBezahlt(op);
                                Beleg.Save();
                                Beleg.LeaveEditmode();
                            }
                            finally
                            {
                                BelegController.LeaveEditmode(token);
                                BelegController.Clear();
                            }
                        }

                        // The open item leaves edit mode only after its source document has been
                        // updated. An exception before this point leaves that to the rollback
                        // path.
                        op.LeaveEditmode();

                        // Lastschrift entries run through the VK collective account: first the
                        // amount paid against the account picked by the sign of zahlBetrag, then
                        // the amount plus skonto back against the posting's Soll account. A
                        // Gutschrift chooses that second account by sign and adds SkontoBetrag
                        // without taking its absolute value.
                        if (ZahlungsArt == ZahlungsArt.Lastschrift)
                        {
                            aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, zahlBetrag > 0.00m ? aktBuchung.KontoSoll : aktBuchung.KontoHaben, op.AktBuchung.SammelkontoVK,
                                                                Math.Abs(op.ZahlungsBetrag), zahlBetrag > 0.00m ? KontoSeite.Soll : KontoSeite.Haben, null, null, aktBuchung.AktStSchl,
                                                                aktBuchung.BuchungText, 0);
                            if (op.OffenerPostenTyp != OPTyp.Gutschrift)
                            {
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, op.AktBuchung.SammelkontoVK, aktBuchung.KontoSoll, Math.Abs(op.ZahlungsBetrag) + Math.Abs(aktBuchung.SkontoBetrag),
                                                                    zahlBetrag > 0.00m ? KontoSeite.Haben : KontoSeite.Soll, null, null, aktBuchung.AktStSchl,
                                                                    aktBuchung.BuchungText, 0);
                            }
                            else
                            {
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, op.AktBuchung.SammelkontoVK, zahlBetrag > 0.00m ? aktBuchung.KontoSoll : aktBuchung.KontoHaben, Math.Abs(op.ZahlungsBetrag) + aktBuchung.SkontoBetrag,
                                                                    zahlBetrag > 0.00m ? KontoSeite.Haben : KontoSeite.Soll, null, null, aktBuchung.AktStSchl,
                                                                    aktBuchung.BuchungText, 0);
                            }

                        }
                        else if (ZahlungsArt == ZahlungsArt.Überweisung || ZahlungsArt == ZahlungsArt.Scheck || ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                        {
                            // Transfer-type entries run through the EK collective account.
                            // Ordinary items book the amount plus skonto against the Haben
                            // account. A supplier Gutschrift picks account and side by sign, and
                            // any other Gutschrift books against the Haben account in Soll.
                            if (op.OffenerPostenTyp != OPTyp.Gutschrift)
                            {
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, op.AktBuchung.SammelkontoEK, aktBuchung.KontoHaben, Math.Abs(op.ZahlungsBetrag) + Math.Abs(aktBuchung.SkontoBetrag),
                                                                    op.ZahlungsBetrag < 0.00m ? KontoSeite.Haben : KontoSeite.Soll, null, null, aktBuchung.AktStSchl,
                                                                    aktBuchung.BuchungText, 0);
                            }
                            else if (kontoArt == KontoArt.Lieferant)
                            {
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, op.AktBuchung.SammelkontoEK, op.ZahlungsBetrag < 0.00m ? aktBuchung.KontoSoll : aktBuchung.KontoHaben, Math.Abs(op.ZahlungsBetrag) + aktBuchung.SkontoBetrag,
                                                                    op.ZahlungsBetrag < 0.00m ? KontoSeite.Haben : KontoSeite.Soll, null, null, aktBuchung.AktStSchl,
                                                                    aktBuchung.BuchungText, 0);
                            }
                            else
                            {
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, op.AktBuchung.SammelkontoEK, aktBuchung.KontoHaben, Math.Abs(op.ZahlungsBetrag) + aktBuchung.SkontoBetrag,
                                                                    KontoSeite.Soll, null, null, aktBuchung.AktStSchl,
                                                                    aktBuchung.BuchungText, 0);
                            }
                            // Second transfer entry, the amount paid without skonto, against the
                            // EK collective account. For suppliers the negative-amount case posts
                            // the Soll account in Soll. All other partners post the Haben account
                            // in Haben.
                            if (kontoArt == KontoArt.Lieferant)
                            {
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, op.ZahlungsBetrag < 0.00m ? aktBuchung.KontoSoll : aktBuchung.KontoHaben,
                                                                op.AktBuchung.SammelkontoEK, Math.Abs(op.ZahlungsBetrag), op.ZahlungsBetrag < 0.00m ? KontoSeite.Soll : KontoSeite.Haben,
                                                                null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText, 0);
                            }
                            else
                            {
                                aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, aktBuchung.KontoHaben, op.AktBuchung.SammelkontoEK, Math.Abs(op.ZahlungsBetrag),
                                                                KontoSeite.Haben, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText, 0);
                            }

                        }

                        //Folgebuchung bei Surbuchung aus Vorperiode oder vorläufigen Konten im JAB
                        if (aktBuchung.AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || aktBuchung.AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                        {
                            // In a period marked as last month of the previous year, or under a
                            // provisional year-end closing, a Soll account with Saldoübernahme
                            // gets a carry-over booking derived from this posting, posted together
                            // with its entries.
                            if (aktBuchung.KontoSoll.Saldoübernahme == true)
                            {
                                Standardbuchung vorBuchung = new Standardbuchung(aktBuchung, KontoSeite.Soll, false);
                                vorBuchung.BuchungVerbuchen();
                                vorBuchung.BuchungsvorgängeBuchen();
                            }
                        }

                        // Same carry-over rule for the Haben account of the posting.
                        if (aktBuchung.AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || aktBuchung.AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                        {
                            if (aktBuchung.KontoHaben.Saldoübernahme == true)
                            {
                                Standardbuchung vorBuchung = new Standardbuchung(aktBuchung, KontoSeite.Haben, false);
                                vorBuchung.BuchungVerbuchen();
                                vorBuchung.BuchungsvorgängeBuchen();
                            }
                        }

                        // Both consistency checks run after all entries of this item exist. A
                        // failure throws ZephirIllegalOperationException, which rolls back the
                        // whole payment, not just this item.
                        if (!aktBuchung.KonsistenzPrüfungSumme())
                        {
                            throw new ZephirIllegalOperationException(Standardbuchung.KonsistenzWarnung_Summe);
                        }
                        if (!aktBuchung.KonsistenzPrüfungOPSumme())
                        {
                            throw new ZephirIllegalOperationException(Standardbuchung.KonsistenzWarnung_OPSumme);
                        }

                        // Partners of type Kein get no tax follow-up. Lieferant partners are
                        // handled as Einkauf and all others as sales, and the payment booking is
                        // passed along so follow-up bookings can be linked to it.
                        if (op.Geschäftspartner.Typ != GeschäftspartnerTyp.Kein)
                        {
                            Zahlung.Folgebuchung(op.Geschäftspartner.Typ == GeschäftspartnerTyp.Lieferant, op, zahlungsBetrag_ZB,
                                                  Belegdatum, BelegNr, op.AktBuchung.Belegnummer2.ToString(), Buchungstext,
                                                  AktSitzung, Herkunft.Zahlung, aktBuchung, op.AktBuchung.Fakturahinweis);
                        }
                    }
                }
                // Reached only after every item has posted. The bank account is cast to SachKonto,
                // so a different account type throws here and rolls back. The payment is then
                // flagged, saved and committed, and modified is cleared only after the commit.
                sachKonto = (SachKonto)Konto;
                Verbucht = true;
                Save();
                dbConn.Commit();
                modified = false;
            }
            catch (Exception ex)
            {
                // Rolls back every posting, open-item and document change made on this connection,
                // then passes the exception on to the caller.
                dbConn.Rollback();
                throw ex;
            }
            finally
            {
                // Releases the locks taken through Init and QueryEditMode on both success and
                // failure, but only when multi-row locking is configured.
                if (MRL_Base.MRLVerwenden)
                    MrlZahlung.LeaveEditMode();
            }
        }

        /// <summary>
        /// Löscht die Datenbankzeile und die zugeordneten Zahlungspositionen
        /// wenn noch nicht verbucht und Herkunft == Herkunft.Zahlung
        /// </summary>
        public void Delete()
        {
            // Only a posted payment whose Herkunft is Zahlung is protected. A posted payment of
            // any other origin passes this check and is deleted.
            if (Verbucht && Herkunft == Herkunft.Zahlung)
                throw new ApplicationException(Sprachtools.Translate("Die Zahlung ist bereits gebucht und kann nicht gelöscht werden."));
            // Releasing open items, deleting positions and deleting the payment row happen in one
            // transaction. Any failure rolls back and rethrows, leaving deleted false.
            try
            {
                dbConn.BeginTransaction();
                foreach (Zahlungsposition zp in Zahlungsposition)
                {
                    foreach (OffenePosten op in zp.OffenePosten)
                    {
                        // Every open item enters edit mode. Only items whose status is not Leer
                        // get their blocking and collection flags cleared and saved, and every
                        // item leaves edit mode afterwards.
                        op.QueryEditmode();
                        if (op.OPStatus != OPStatus.Leer)
                        {
                            op.ZahlungGesperrt = false;
                            op.ZVSammel = false;
                            op.Save();
                        }
                        op.LeaveEditmode();
                    }
                    // Each position is deleted after its open items have been released, and the
                    // payment row itself is removed only after all positions are gone.
                    zp.Delete();
                }
                dbConn.DeleteRow("Zahlung", "ZahlungID=" + this.ID);
                dbConn.Commit();
                deleted = true;
                modified = false;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Posts the exchange gain or loss of one open item onto the given posting record. The
        /// three entries run between the person account, the gain or loss account and the
        /// collective account, with opposite sides for gain and loss.
        /// </summary>
        public void KursDifferenzBuchen(Standardbuchung AktBuchung, OffenePosten OP)
        {
            // Returns without posting when Standardbuchung.KursdifferenzNichtVorhanden reports no
            // difference for this open item and the payment's currency.
            if (Standardbuchung.KursdifferenzNichtVorhanden(OP, this.währungID)) { return; }

            IKontoInterface konto, sammelkontoEK;
            bool belegnrUpdate = false;

            // A negative KursGuV is handled as a loss and anything else, including zero, as a
            // gain. Only the absolute value is posted.
            decimal kursGuV = OP.KursGuV;
            string belegNr1 = AktBuchung.Belegnummer1;
            string belegNr2 = AktBuchung.Belegnummer2;
            // When the posting has no document numbers, the open item's numbers are put in for the
            // exchange entries. The original empty values are restored after the entries are
            // built.
            if (belegNr1 == "" && belegNr2 == "")
            {
                belegnrUpdate = true;
                AktBuchung.Belegnummer1 = OP.BelegNr1;
                AktBuchung.Belegnummer2 = OP.BelegNr2;
            }
            // For losses, the ErträgeKurskonto is used when the SKRKolumbien setting is on,
            // otherwise AufwendungenKurskonto. A missing account throws, which rolls back the
            // surrounding posting.
            if (kursGuV < 0.0m)
            {
                if (aktParameter.SKRKolumbienEingestellt)
                {
                    konto = aktParameter.ErträgeKurskonto;
                }
                else
                {
                    konto = aktParameter.AufwendungenKurskonto;
                }
                if (konto == null)
                {
                    throw new ApplicationException(Sprachtools.Translate("Bitte legen Sie das Konto für Aufwendungen aus Kursdifferenzen in der FiBu-Einrichtung fest!"));
                }
                else
                {
                    // Supplier person accounts use the EK collective account and all others the VK
                    // account, the same split the skonto locking uses.
                    if (OP.Geschäftspartner.PersonKonto.KontoArt == KontoArt.Lieferant)
                    {
                        sammelkontoEK = OP.AktBuchung.SammelkontoEK;
                    }
                    else
                    {
                        sammelkontoEK = OP.AktBuchung.SammelkontoVK;
                    }

                    // Loss entries: the person account, taken from whichever side of the posting
                    // holds the PersonKonto, against the loss account in Haben; then the reverse
                    // in Soll; then the collective account against the loss account in Haben.
                    aktBuchungsvorgang = new Buchungsvorgang(AktBuchung, AktBuchung.KontoSoll is PersonKonto ? AktBuchung.KontoSoll : AktBuchung.KontoHaben, konto,
                                                            Math.Abs(kursGuV), KontoSeite.Haben, null, null, AktBuchung.AktStSchl, Sprachtools.Translate("Kursverlust"), 0);
                    aktBuchungsvorgang = new Buchungsvorgang(AktBuchung, konto, AktBuchung.KontoSoll is PersonKonto ? AktBuchung.KontoSoll : AktBuchung.KontoHaben,
                                                            Math.Abs(kursGuV), KontoSeite.Soll, null, null, AktBuchung.AktStSchl, Sprachtools.Translate("Kursverlust"), 0);

                    aktBuchungsvorgang = new Buchungsvorgang(AktBuchung, sammelkontoEK, konto, Math.Abs(kursGuV), KontoSeite.Haben, null, null, AktBuchung.AktStSchl, Sprachtools.Translate("Kursverlust"), 0);
                }
            }
            else
            {
                // Gains always use ErträgeKurskonto, with the same missing-account check.
                konto = aktParameter.ErträgeKurskonto;
                if (konto == null)
                {
                    throw new ApplicationException(Sprachtools.Translate("Bitte legen Sie das Konto für Erträge aus Kursdifferenzen in der FiBu-Einrichtung fest!"));
                }
                else
                {
                    if (OP.Geschäftspartner.PersonKonto.KontoArt == KontoArt.Lieferant)
                    {
                        sammelkontoEK = OP.AktBuchung.SammelkontoEK;
                    }
                    else
                    {
                        sammelkontoEK = OP.AktBuchung.SammelkontoVK;
                    }

                    // Gain entries mirror the loss entries with Soll and Haben swapped.
                    aktBuchungsvorgang = new Buchungsvorgang(AktBuchung, AktBuchung.KontoSoll is PersonKonto ? AktBuchung.KontoSoll : AktBuchung.KontoHaben, konto,
                                                            Math.Abs(kursGuV), KontoSeite.Soll, null, null, AktBuchung.AktStSchl, Sprachtools.Translate("Kursgewinn"), 0);
                    aktBuchungsvorgang = new Buchungsvorgang(AktBuchung, konto, AktBuchung.KontoSoll is PersonKonto ? AktBuchung.KontoSoll : AktBuchung.KontoHaben,
                                                            Math.Abs(kursGuV), KontoSeite.Haben, null, null, AktBuchung.AktStSchl, Sprachtools.Translate("Kursgewinn"), 0);

                    aktBuchungsvorgang = new Buchungsvorgang(AktBuchung, sammelkontoEK, konto, Math.Abs(kursGuV), KontoSeite.Soll, null, null, AktBuchung.AktStSchl, Sprachtools.Translate("Kursgewinn"), 0);
                }
            }
            // Restores the document numbers that were empty on entry, so the caller's posting
            // record keeps its own numbers.
            if (belegnrUpdate == true)
            {
                AktBuchung.Belegnummer1 = belegNr1;
                AktBuchung.Belegnummer2 = belegNr2;
            }
        }

        /// <summary>
        /// Verlässt den Bearbeitungsmodus
        /// </summary>
        public void LeaveEditmode()
        {
            // Releases the row lock taken through QueryEditmode. Locks held on open items,
            // accounts or documents are not touched.
            this.rowVersionInfo.LeaveEditmode();
        }

        /// <summary>
        /// Reads the whole zahlung row into the fields and throws an ApplicationException when the
        /// ID does not exist. It runs from the ID constructor and again after every successful
        /// QueryEditmode.
        /// </summary>
        private void Load()
        {
            // The reader is disposed by the using block even when the not-found exception is
            // thrown.
            using (var rd = dbConn.getResultReaderEx("SELECT * FROM zahlung WHERE ZahlungID=" + this.zahlungID.ToString()))
            {
                if (!rd.Read())
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Zahlung konnte nicht gefunden werden."));
                }
                this.iban = rd.GetString("aIBAN");
                this.swift = rd.GetString("aSWIFT");
                this.kontoNr = rd.GetInt64("Kontonummer");
                this.blz = rd.GetInt64("BLZ");
                this.gesamtBLZ = rd.GetInt64("GesamtBLZ");
                this.gesamtKontoNr = rd.GetInt64("GesamtKontoNr");
                this.sachkontoID = rd.GetNullsafeInt("SachKontoID");
                this.bearbeiterID = rd.GetNullsafeInt("BearbeiterID");
                // Dates, Herkunft, type, total and count go through the properties, while the
                // other columns are written straight to the fields.
                this.DatumErstellt = rd.GetZephirDate("dateErstellt");
                this.DatumFällig = rd.GetZephirDate("dateFaellig");
                this.Herkunft = (Herkunft)rd.GetInt32("eHerkunft");
                this.ZahlungsArt = ZahlungsArt.GetByID(rd.GetInt32("eZahlungsart"));
                this.GesamtBetrag = rd.GetDecimal("fpGesamtBetrag");
                this.AnzahlDatensätze = rd.GetInt32("AnzahlC");
                // Running numbers are rebuilt from the stored column values. The constructor that
                // inserts instead builds them from the connection with table and column names.
                this.lfdNummer = new LaufendeNummer(rd.GetString("LfdNummer"));
                this.msgID = new LaufendeNummer(rd.GetString("MsgID"));
                this.Verbucht = rd.GetBoolean("bVerbucht");
                this.dateiname = rd.GetString("aDateiname");
                this.name = rd.GetString("aFirmenname");
                this.name2 = rd.GetString("aFirmenname2");
                this.währungID = rd.GetNullsafeInt("WaehrungID");
                this.kurs = rd.GetDecimal("fpZahlungskurs");
            }
            // The row locker is created only on the first load. Reloads from QueryEditmode keep
            // the existing locker and its edit state.
            if (this.rowVersionInfo == null)
                this.rowVersionInfo = CreateRowVersionInfo();
        }

        /// <summary>
        /// Aktiviert den Bearbeitungsmodus
        /// Im Fehlerfall - wenn der Datensatz woanders bearbeitet wird - wird ein Fehler geworfen.
        /// </summary>
        public bool QueryEditmode()
        {
            // Asks the row locker for edit mode and, on success, reloads the row so the fields
            // match the stored state before editing. A false result is passed through unchanged.
            try
            {
                if (this.rowVersionInfo.QueryEditmode())
                {
                    Load();
                    return true;
                }
                else { return false; }
            }
            catch (EditmodeFailedException ex)
            {
                // Turns a failed lock into an ApplicationException that names the user currently
                // holding the row.
                throw new ApplicationException(Sprachtools.Translate("Die Zahlung kann nicht bearbeitet werden, da sie bereits von {0} bearbeitet wird", ex.User.VollName));
            }
        }

        /// <summary>
        /// Setzt das Änderungskennzeichen zurück
        /// </summary>
        public void Reject()
        {
            // Resets only the change flag. The field values are not reloaded, so the in-memory
            // edits stay until the next Load.
            modified = false;
        }

        /// <summary>
        /// Speichert den Datensatz
        /// </summary>
        public void Save()
        {
            // Overwrites every mapped column of this payment's row with the current values. The
            // dates come from the getters' fallback, BearbeiterID from the current user, and
            // positions and open items are not saved here.
            this.dbConn.UpdateValues("zahlung", "ZahlungID=" + this.ID,
                new Parameter("aIBAN", this.iban),
                new Parameter("aSWIFT", this.swift),
                new Parameter("Kontonummer", this.kontoNr),
                new Parameter("BLZ", this.blz),
                new Parameter("GesamtBLZ", this.gesamtBLZ),
                new Parameter("GesamtKontoNr", this.gesamtKontoNr),
                new Parameter("SachKontoID", this.sachKonto),
                new Parameter("BearbeiterID", DB_Connection.NullsafeInt(user.UserID)),
                new Parameter("dateErstellt", this.DatumErstellt),
                new Parameter("dateFaellig", this.DatumFällig),
                new Parameter("eHerkunft", this.Herkunft),
                new Parameter("eZahlungsart", this.ZahlungsArt),
                new Parameter("fpGesamtBetrag", this.GesamtBetrag),
                new Parameter("AnzahlC", this.AnzahlDatensätze),
                new Parameter("LfdNummer", this.Nummer),
                new Parameter("MsgID", msgID),
                new Parameter("bVerbucht", this.Verbucht),
                new Parameter("aDateiname", this.Dateiname),
                new Parameter("aFirmenname", this.Firmenname),
                new Parameter("aFirmenname2", this.Firmenname2),
                new Parameter("WaehrungID", this.Währung),
                new Parameter("fpZahlungsKurs", this.Kurs)
                );
            // Cleared only after UpdateValues returns, so a failed update leaves modified as it
            // was.
            modified = false;
        }

        /// <summary>
        /// Markiert den Datensatz als geändert
        /// </summary>
        public void SetModified()
        {
            // Only sets the change flag. Nothing is written until Save.
            modified = true;
        }

        /// <summary>
        /// Verbucht die gesamte Zahlung
        /// </summary>
        public void Verbuchen(rwMdl.Sitzung AktSitzung, IKontoInterface Konto, DateTime Belegdatum, string BelegNr, string Buchungstext)
        {   //Keine Prüfungen auf Leermodus, oder Berechtigungen etc. da alle vom Formular abgefragt werden!
            // A payment already flagged as posted is rejected before any transaction or lock is
            // started.
            if (Verbucht)
                throw new ApplicationException(Sprachtools.Translate("Die Zahlung ist bereits gebucht."));

            // Everything including commit and rollback happens inside this call. An exception
            // leaves the method before the row locker is touched.
            DatevZahlungVerbuchen(AktSitzung, Konto, Belegdatum, BelegNr, Buchungstext);

            // Runs only after a successful commit and notifies the row locker that the zahlung row
            // changed.
            rowVersionInfo.Modify();
        }

        /// <summary>
        /// Creates tax follow-up bookings for an open item. A first booking is made from the item's
        /// turnover when its original booking has no EU booking yet, and a second correction for
        /// the tax share of any skonto once an EU booking exists. Dialogs can ask the user for a
        /// tax key in between.
        /// </summary>
        public static void Folgebuchung(bool Einkauf, OffenePosten OP, decimal Zahlungsbetrag, DateTime Belegdatum, string BelegNr1, string BelegNr2, string Buchungstext, rwMdl.Sitzung AktSitzung, Herkunft Herkunft, Standardbuchung Zahlungsbuchung, string Fakturahinweis)
        {
            // Both amounts start at zero and are filled by exactly one of the sign branches below
            // before their booking is built.
            decimal zahlummsetzungEUBetrag;
            zahlummsetzungEUBetrag = 0.00m;
            decimal zahlummsetzungEUSkonto;
            zahlummsetzungEUSkonto = 0.00m;

            Gesamtmehrwertumstellung umstellung = new Gesamtmehrwertumstellung(FiBuParameter.GetFibuParameter());
            // The rate is kept as a fraction here, for example 0.19 if Steuersatz19 is 19, and is
            // turned back into a percent before the skonto calculation.
            decimal FkSteuersatz = FiBuParameter.Steuersatz19 / 100.0m;

            //Überprüfung Zeitraum der FK Relevanz ggf Steuersatz anpassen!!
            DatabaseLibrary.ZephirDate zahlDatum = null;

            // The relevant date is the original booking's document date, unless that booking came
            // from a payment or the bank. Then the service date of the first article position of
            // its source document is used, and the loop stops after that first position.
            if ((OP.AktBuchung.Herkunft != Herkunft.Zahlung) && (OP.AktBuchung.Herkunft != Herkunft.Bank))
            {
                zahlDatum = (ZephirDate)OP.AktBuchung.Belegdatum;
            }
            else
            {
                if (DatensatzToolkit.IsValidID(OP.AktBuchung.UrBelegID))
                {
                    Beleg_aus_DB urbeleginfo = new Beleg_aus_DB(OP.AktBuchung.UrBelegID);
                    foreach (IArtikelPosition artPosition in urbeleginfo.ArtikelPositionen)
                    {
                        zahlDatum = SuperPosition.LeistungsdatumFiltern(urbeleginfo.BelegTyp, artPosition.VorgängerPositionID, BelegTypen.IsEinkaufbeleg(urbeleginfo.BelegTyp) ? artPosition.EinkaufKonsignation : artPosition.VerkaufKonsignation);
                        break;
                    }
                }
            }
            // zahlDatum stays null when no source document or article position is found, and the
            // default rate then applies. A date inside the fixed window tested here switches to
            // Steuersatz16.
            if ((zahlDatum != null) && (zahlDatum.Date < new DateTime(2021, 1, 1) && zahlDatum > new DateTime(2020, 06, 30, 23, 59, 59)))
            {
                FkSteuersatz = FkSteuersatz = FiBuParameter.Steuersatz16 / 100.0m;
            }
            //Control for null tax key 
            IKontoInterface eUFolgeVstkonto = null;
            // Accounts of the follow-up booking, filled from the Kosten or Erlös account of the
            // chosen tax key.
            IKontoInterface eUFolgeMwstKonto = null;
            bool testschlCount = true;
            bool hasTaxSchl = false;
            Steuerschlüssel.Steuerschlüssel folgeSchlTestRow = null;
            // Scans all tax keys of the original booking. folgeSchlTestRow ends as the last key
            // whose Kosten or Erlös account is flagged Folgebuchung. hasTaxSchl turns true for any
            // non-null key after index 0.
            for (int j = 0; j < OP.AktBuchung.Steuerschlüssel.Length; j++)
            {
                Steuerschlüssel.Steuerschlüssel AktSchl = OP.AktBuchung.Steuerschlüssel[j];
                if (AktSchl != null)
                {
                    if (Einkauf && AktSchl.Kostenkonto != null && ((SachKonto)AktSchl.Kostenkonto).Folgebuchung ||
                        !Einkauf && AktSchl.Erlöskonto != null && ((SachKonto)AktSchl.Erlöskonto).Folgebuchung)
                    {
                        folgeSchlTestRow = AktSchl;
                    }
                    if (j > 0)
                    {
                        hasTaxSchl = true;
                    }
                }
            }
            // testschlCount is false only when there is more than one tax key and at least one of
            // them needs a follow-up booking. That is the ambiguous case handled below.
            testschlCount = !hasTaxSchl || folgeSchlTestRow == null;
            // A first follow-up booking is made only while the original booking has no EU booking.
            // Once it exists, only the skonto correction further down can apply.
            if (OP.AktBuchung.EUBuchungID == 0)
            {
                if (testschlCount == false)
                {
                    // In the ambiguous case the user is warned and the detected key is discarded.
                    // The dialog runs while the posting transaction and the account locks are
                    // still held.
                    MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Es wurden mehrere Steuerschlüssel gefunden und mindestens einer verursacht " +
                                "eine Folgebuchung. Die bereits erstellte Folgebuchung wurde manuell gelöscht. " +
                                "Damit eine neue erstellt werden kann, muss der passende " +
                                "Steuerschlüssel ausgewählt werden. Betroffen ist die Buchung {0}.", OP.AktBuchung.Nummer), Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    folgeSchlTestRow = null;
                    using (SteuerschlüsselDialog dia = new SteuerschlüsselDialog(User.Current, true, ""))
                    {
                        dia.Schlüsselart = Einkauf ? SchlüsselArt.Vorsteuer : SchlüsselArt.Mehrwertsteuer;
                        // Only a dialog key flagged Folgebuchung is taken. Cancelling or picking
                        // any other key leaves folgeSchlTestRow null, so no follow-up booking is
                        // made and nothing throws.
                        if (dia.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK && dia.Steuerschlüssel != null)
                        {
                            if (dia.Steuerschlüssel.Folgebuchung == true)
                            {
                                folgeSchlTestRow = dia.Steuerschlüssel;
                            }
                        }
                    }
                }
                if (folgeSchlTestRow != null)
                {
                    // Purchases book Umsatz × rate as a positive amount and sales as a negative
                    // one. Example: Umsatz 1000.00 at 0.19 gives 190.00 for a supplier and -190.00
                    // for a customer.
                    if (Einkauf)
                    {
                        zahlummsetzungEUBetrag += OP.Umsatz * FkSteuersatz;
                        eUFolgeVstkonto = ((SachKonto)folgeSchlTestRow.Kostenkonto).VstKonto;
                        eUFolgeMwstKonto = ((SachKonto)folgeSchlTestRow.Kostenkonto).MwStKonto;
                    }
                    else
                    {
                        zahlummsetzungEUBetrag += -1.00m * OP.Umsatz * FkSteuersatz;
                        eUFolgeVstkonto = ((SachKonto)folgeSchlTestRow.Erlöskonto).VstKonto;
                        eUFolgeMwstKonto = ((SachKonto)folgeSchlTestRow.Erlöskonto).MwStKonto;
                    }

                    // The follow-up booking posts from the VSt account (Soll) to the MwSt account
                    // (Haben) of the key's account, with the original booking's currency, rate and
                    // payment terms.
                    Standardbuchung buchung = new Standardbuchung(User.Current);
                    buchung.KontoSoll = eUFolgeVstkonto;
                    buchung.KontoHaben = eUFolgeMwstKonto;
                    buchung.Belegnummer1 = BelegNr1;
                    buchung.Belegnummer2 = BelegNr2;
                    buchung.Belegdatum = Belegdatum;
                    buchung.BuchungDatum = User.Current.Datenbankverbindung.GetDateTime().Date;
                    buchung.Betrag = zahlummsetzungEUBetrag;
                    buchung.Währung = OP.AktBuchung.Währung;
                    buchung.Kurs = OP.AktBuchung.Kurs;
                    buchung.Zahlungsbedingung = OP.AktBuchung.Zahlungsbedingung;
                    buchung.BuchungText = Buchungstext;
                    buchung.Fakturahinweis = Fakturahinweis;
                    buchung.Herkunft = Herkunft;
                    buchung.AktPeriode = AktSitzung.AktPeriode;
                    buchung.SitzungID = AktSitzung.SitzungID;
                    // The booking uses the null tax key, DATEV export off and zeroed tax and
                    // withholding amounts, so it moves only the computed amount between the two
                    // tax accounts.
                    buchung.DatevAktiv = false;
                    buchung.AktStSchl = Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer);

                    buchung.SteuerBetrag[0] = 0m;
                    buchung.DatevSchl = 0;

                    buchung.QStGewinnBetrag = 0.00m;
                    buchung.QStMwStBetrag = 0.00m;
                    buchung.QStGwStBetrag = 0.00m;
                    // Posted through StandardBuchungVerbuchen and then checked. A failed check
                    // throws and, when called from posting, rolls back the whole payment.
                    buchung.StandardBuchungVerbuchen();
                    if (!buchung.KonsistenzPrüfungSumme()) { throw new ZephirIllegalOperationException(Standardbuchung.KonsistenzWarnung_Summe); }
                    if (!buchung.KonsistenzPrüfungOPSumme()) { throw new ZephirIllegalOperationException(Standardbuchung.KonsistenzWarnung_OPSumme); }

                    // The new booking's ID is linked both to the payment booking and to the
                    // original booking. Saving the latter makes the skonto branch below see an EU
                    // booking for this same item.
                    Zahlungsbuchung.NeueErsteEUBuchung = true;
                    Zahlungsbuchung.EUBuchungID = buchung.ID;

                    OP.AktBuchung.EUBuchungID = buchung.ID;
                    OP.AktBuchung.SaveEULieferung();
                    // Reports the follow-up booking to the user with both account numbers, their
                    // names and the amount.
                    Standardbuchung.MeldungFolgebuchungAusgeben(Sprachtools.Translate("Steuer"),
                                                  eUFolgeVstkonto.KontoNr.ToString(), eUFolgeVstkonto.Bezeichnung,
                                                  eUFolgeMwstKonto.KontoNr.ToString(), eUFolgeMwstKonto.Bezeichnung, zahlummsetzungEUBetrag);
                }
            }

            // Applies to any original booking with an EU booking, whether it existed before or was
            // just created above, but only when this item has a skonto deduction.
            if (OP.AktBuchung.EUBuchungID != 0 && OP.SkontoAbzug != decimal.Zero)
            {
                // The ambiguity warning here is only informational. The correction is still
                // booked.
                if (testschlCount == false)
                {
                    MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Durch Skontoabzug oder Teilzahlungen kann die Steuer der Folgebuchung nicht mehr richtig zugeordnet werden, wenn mehrere Steuerschlüssel dem Ursprungsbeleg zugeordnet wurden. In dem Fall empfiehlt sich eine Löschung der Folgebuchung und eine manuelle Korrektur durch eine Neubuchung."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                // Turns the fraction back into a percent for NettoSteuernAufschlagen. Example:
                // 0.19 becomes 19.
                FkSteuersatz *= 100.0m;
                // Tax on the skonto: the skonto grossed up at the rate minus the skonto itself,
                // rounded to the original booking's decimal places.
                decimal skontoBetrag = Math.Round(FMath.NettoSteuernAufschlagen(OP.SkontoAbzug, FkSteuersatz) - OP.SkontoAbzug, OP.AktBuchung.NachkommaStelle);
                // The correction runs against the direction of the EU booking. Example: an EU
                // booking of +190.00 with a skonto tax of 3.80 gives a correction of -3.80, and a
                // negative EU booking gives +3.80.
                if (OP.AktBuchung.EUBuchung.Betrag < 0.00m)
                {
                    zahlummsetzungEUSkonto += skontoBetrag;
                }
                else
                {
                    zahlummsetzungEUSkonto -= skontoBetrag;
                }
                // The correction reuses the EU booking's accounts, document numbers and text.
                // Currency, rate and payment terms come from the payment booking rather than the
                // original booking.
                Standardbuchung buchung = new Standardbuchung(User.Current);

                buchung.KontoSoll = OP.AktBuchung.EUBuchung.KontoSoll;
                buchung.KontoHaben = OP.AktBuchung.EUBuchung.KontoHaben;
                buchung.Belegnummer1 = OP.AktBuchung.EUBuchung.Belegnummer1;
                buchung.Belegnummer2 = OP.AktBuchung.EUBuchung.Belegnummer2;
                buchung.Belegdatum = Belegdatum;
                buchung.BuchungDatum = User.Current.Datenbankverbindung.GetDateTime().Date;
                buchung.Betrag = zahlummsetzungEUSkonto;
                buchung.Währung = Zahlungsbuchung.Währung;
                buchung.Kurs = Zahlungsbuchung.Kurs;
                buchung.Zahlungsbedingung = Zahlungsbuchung.Zahlungsbedingung;
                buchung.BuchungText = OP.AktBuchung.EUBuchung.BuchungText;
                buchung.Fakturahinweis = Fakturahinweis;
                buchung.Herkunft = Herkunft;
                buchung.AktPeriode = AktSitzung.AktPeriode;
                buchung.SitzungID = AktSitzung.SitzungID;
                buchung.DatevAktiv = false;
                buchung.AktStSchl = Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer);

                buchung.SteuerBetrag[0] = 0m;
                buchung.DatevSchl = 0;

                buchung.QStGewinnBetrag = 0.00m;
                buchung.QStMwStBetrag = 0.00m;
                buchung.QStGwStBetrag = 0.00m;
                buchung.StandardBuchungVerbuchen();
                if (!buchung.KonsistenzPrüfungSumme()) { throw new ZephirIllegalOperationException(Standardbuchung.KonsistenzWarnung_Summe); }
                if (!buchung.KonsistenzPrüfungOPSumme()) { throw new ZephirIllegalOperationException(Standardbuchung.KonsistenzWarnung_OPSumme); }

                // Links the correction to the payment booking as its second EU booking and saves
                // that link.
                Zahlungsbuchung.NeueZweiteEUBuchung = true;
                Zahlungsbuchung.EUSkontobuchung = buchung;
                Zahlungsbuchung.SaveEULieferung();
                Standardbuchung.MeldungFolgebuchungAusgeben(Sprachtools.Translate("Steuer"),
                                                buchung.KontoSoll.KontoNr.ToString(), buchung.KontoSoll.Bezeichnung,
                                                buchung.KontoHaben.KontoNr.ToString(), buchung.KontoHaben.Bezeichnung, zahlummsetzungEUSkonto);
            }

        }

        /// <summary>
        /// Asks the user for a tax key of the given kind for a skonto whose original booking used
        /// the null tax key. It returns the chosen key or throws, never null.
        /// </summary>
        public static Steuerschlüssel.Steuerschlüssel SteuerschlüsselSuchen(SchlüsselArt Art, OffenePosten OP)
        {
            Steuerschlüssel.Steuerschlüssel result = null;
            // The warning shows the skonto converted with the original booking's rate and rounded,
            // together with the open item's currency code.
            MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Für den Skontobetrag {0} {1} wurde kein Steuerschlüssel gefunden." +
                                "\nBitte wählen Sie einen passenden Steuerschlüssel aus.", FMath.Round(OP.WertAnzeigen(OP.SkontoAbzug) * OP.AktBuchung.Kurs), OP.Währung.WKZ),
                                Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // The dialog is restricted to the requested key kind and disposed by the using block
            // whether it is confirmed or not.
            using (SteuerschlüsselDialog dia = new SteuerschlüsselDialog(User.Current, true, "*"))
            {
                dia.Schlüsselart = Art;
                // Cancelling or confirming without a key throws an ApplicationException, and
                // inside posting that rolls back the whole payment.
                if (dia.ShowDialog(ZephirBaseForm4.MainWindow) == DialogResult.OK && dia.Steuerschlüssel != null)
                    result = dia.Steuerschlüssel;
                else
                    throw new ApplicationException(Sprachtools.Translate("Ein Nullsteuerschlüssel ist bei einer Skontobuchung unzulässig."));
            }
            // Reached only when the dialog returned a key.
            return result;
        }
        #endregion
    }
}
