/*
 * Models one posting line of an accounting entry. It either loads an existing BuchungsVorgang row,
 * with the place name joined in, or, when built from a Standardbuchung, inserts a new row and at
 * once posts the amount to the account as turnover or as a balance carry-forward. Tax keys are
 * held both as IDs and as lazily loaded Steuerschlüssel objects; assigning a key also updates the
 * shared tax rate and, for the trade-tax key, the place. KorrekturKontenErstellen and
 * KSTBuchenLöschen undo account and cost-centre amounts from the stored Soll/Haben values. Löschen
 * deletes the entry's rows and shifts the numbers of later lines in the same fiscal year, and the
 * Speichern methods update single text columns of this row.
 */
using System;
using System.Text;

using FiBuModul.Base;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Data;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

using FiBuModul.Steuerschlüssel;
using FiBuModul.Buchungsperiode;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;

using WindowsControlLibrary.LaufendeNummern;

using DatabaseLibrary.Base.MultiRowLock;

namespace ReWeModul.Buchung.Data
{
    /// <summary>
    /// Objects built by the posting constructors already have their row inserted and their account
    /// posting applied, so discarding such an object does not undo either effect.
    /// </summary>
    public class Buchungsvorgang
    {
        /// <summary>
        /// Set only by the two loading constructors; the posting constructors use User.Current
        /// instead, while Konto, GegenKonto and KSTBuchenLöschen pass this value on to the
        /// factories.
        /// </summary>
        private User user;

        #region Fields

        /// <summary>
        /// ID of the main tax key; the Steuerschlüssel setter keeps it in step with stSchl, and the
        /// getter uses it as the lazy-load key.
        /// </summary>
        private int stSchlID;

        /// <summary>
        /// Running number of the line within its fiscal year; it is read as text from the Nummer
        /// column when loading and parsed to int by the Nummer property.
        /// </summary>
        public LaufendeNummer nummer;

        private int buchungsVorgangID;

        /// <summary>
        /// Both account number and account row ID are stored; kontoArtKonto decides which one Konto
        /// uses to rebuild the account (row ID for Sachkonto, number otherwise).
        /// </summary>
        private int kontonr = 0;
        private int kontoID = 0;
        private KontoArt kontoArtKonto;

        /// <summary>
        /// Counter-account pair, selected by kontoArtGKonto in the same way as the main account.
        /// </summary>
        private int gegenKontonr = 0;
        private int gegenKontoID = 0;
        private KontoArt kontoArtGKonto;


        private int buchungID;
        /// <summary>
        /// Effective tax rate of the line. Several setters write it, so its value is whichever rate
        /// was assigned last; the posting constructor fixes the order.
        /// </summary>
        private decimal steuersatz;

        private Steuerschlüssel stSchl;

        // Quellensteuer Slote
        private Steuerschlüssel qStGewinn;
        /// <summary>
        /// Withholding-tax slots: each key is cached as object plus ID, and each getter loads the
        /// object from its ID on first access.
        /// </summary>
        private int qStGewinnID;

        private Steuerschlüssel qStGwSt;
        private int qStGwStID;

        private Steuerschlüssel qStMwSt;
        private int qStMwStID;

        // Ende Quellensteuer

        private int kstID;
        private int ktrID;

        /// <summary>
        /// Place of the line; the QStGwSt property overwrites both values from the trade-tax key
        /// when that key is set or lazily loaded.
        /// </summary>
        private int ortID;
        private string ortName;

        private string belegnummer1 = "";
        private string belegnummer2 = "";
        private string buchungText;
        /// <summary>
        /// The posting constructor writes only one of the two amount columns; the reversal methods
        /// use Soll when it is non-zero and Haben otherwise.
        /// </summary>
        private decimal umsatzHaben;
        private decimal umsatzSoll;

        private DB_Connection dbConn;
        #endregion Fields
        #region Constructors
        /// <summary>
        /// Creates an empty instance bound to the user's connection; no row is read, so nummer
        /// stays null and Nummer fails until it is set.
        /// </summary>
        public Buchungsvorgang(User User)
        {
            this.user = User;
            this.dbConn = user.Datenbankverbindung;
        }

        /// <summary>
        /// Loads an existing line by its ID and fills the fields from the row; tax-key objects are
        /// not built here but loaded on demand by their properties.
        /// </summary>
        public Buchungsvorgang(User User, int BuchVorgangID)
        {
            this.user = User;
            this.dbConn = user.Datenbankverbindung;

            this.buchungsVorgangID = BuchVorgangID;

            // The LEFT JOIN keeps the line even without a matching place; aOrt then comes back as
            // null and is read null-safely.
            using (IDataReaderEx dr = dbConn.getResultReaderEx("select bv.*,o.aOrt from BuchungsVorgang bv LEFT JOIN ort o ON o.OrtID = bv.OrtID WHERE bv.BuchungvorgangID=" + buchungsVorgangID.ToString(), new Parameter[] { }))
            {
                // No row for the ID means the line does not exist, so construction fails with a
                // translated message.
                if (dr.Read() == false)
                {
                    throw new ApplicationException(Sprachtools.Translate("Der Datensatz konnte nicht gefunden werden"));
                }

                this.kstID = dr.GetNullsafeInt("KostenstelleID");
                this.ktrID = dr.GetNullsafeInt("KostentraegerID");


                // The number is kept as a LaufendeNummer built from its text form, the same type
                // the posting constructor stores.
                this.nummer = new LaufendeNummer(dr["Nummer"].ToString());
                // neuer Schlüssel für die Konten
                this.buchungID = dr.GetNullsafeInt("BuchungID");
                this.kontoID = dr.GetNullsafeInt("KontoID");
                this.gegenKontoID = dr.GetNullsafeInt("GegenKontoID");

                this.kontonr = dr.GetNullsafeInt("Konto");
                this.gegenKontonr = dr.GetNullsafeInt("GegenKonto");
                // Amounts and rate are read with GetDecimal rather than the null-safe helpers, so
                // these columns must hold values for the load to succeed.
                this.umsatzSoll = dr.GetDecimal("fpUmsatzSoll");
                this.umsatzHaben = dr.GetDecimal("fpUmsatzHaben");
                this.steuersatz = dr.GetDecimal("fpSteuersatz");

                this.stSchlID = dr.GetNullsafeInt("SteuerschluesselID");
                this.qStGewinnID = dr.GetNullsafeInt("QStGewinnID");
                this.qStMwStID = dr.GetNullsafeInt("QStMwStID");
                this.qStGwStID = dr.GetNullsafeInt("QStGwStID");
                this.ortID = dr.GetNullsafeInt("OrtID");
                this.ortName = dr.GetNullsafeString("aOrt");

                // KontoArt is resolved from the stored numeric value; it later selects whether
                // Konto and GegenKonto are rebuilt by ID or by number.
                this.kontoArtKonto = FiBuModul.Base.KontoArt.GetByID(dr.GetInt32("eKontoArtKonto"));
                this.kontoArtGKonto = FiBuModul.Base.KontoArt.GetByID(dr.GetInt32("eKontoArtGegenKonto"));




                this.buchungID = dr.GetInt32("BuchungID");
                this.belegnummer1 = dr.GetString("aBelegnr1");
                this.belegnummer2 = dr.GetString("aBelegnr2");
                this.buchungText = dr.GetString("aBuchungstext");
            }
        }

        /// <summary>
        /// Shortest posting overload: no cost centre, cost unit, tax key or custom text, so the
        /// entry's own text is used.
        /// </summary>
        public Buchungsvorgang(Buchung.Data.Standardbuchung AktBuchung, IKontoInterface Konto, IKontoInterface GegenKonto, decimal Betrag, KontoSeite KontoSeite, int OrtID)
            : this(AktBuchung, Konto, GegenKonto, Betrag, KontoSeite, null, null, null, null, OrtID)
        {
        }

        public Buchungsvorgang(Buchung.Data.Standardbuchung AktBuchung, IKontoInterface Konto, IKontoInterface GegenKonto, decimal Betrag, KontoSeite KontoSeite, Kostenstelle KST, Kostenstelle KTR, Steuerschlüssel StSchl, string Text, int OrtID)
            : this(AktBuchung, Konto, GegenKonto, Betrag, KontoSeite, KST, KTR, StSchl, Text, null, OrtID)
        {
        }

        /// <summary>
        /// Passes no withholding-tax keys and a rate override of 0, so the rate comes only from
        /// StSchl.
        /// </summary>
        public Buchungsvorgang(Buchung.Data.Standardbuchung AktBuchung, IKontoInterface Konto, IKontoInterface GegenKonto, decimal Betrag, KontoSeite KontoSeite, Kostenstelle KST, Kostenstelle KTR, Steuerschlüssel StSchl, string Text, LaufendeNummer AktuelleNummer, int OrtID)
            : this(AktBuchung, Konto, GegenKonto, Betrag, KontoSeite, KST, KTR, StSchl, Text, AktuelleNummer, null, null, null, OrtID, 0)
        {
        }

        /// <summary>
        /// Full posting constructor: it validates the inputs, derives text and rate, inserts the
        /// row, then posts the amount to the account. The row is inserted before the account
        /// posting runs.
        /// </summary>
        public Buchungsvorgang(Buchung.Data.Standardbuchung AktBuchung, IKontoInterface Konto, IKontoInterface GegenKonto, decimal Betrag, KontoSeite KontoSeite, Kostenstelle KST, Kostenstelle KTR, Steuerschlüssel StSchl, string Text, LaufendeNummer AktuelleNummer, Steuerschlüssel QuellensteuerGewinn, Steuerschlüssel QuellensteuerMwSt, Steuerschlüssel QuellensteuerGwSt, int ORTID, decimal QStGwStSteuersatz)
        {
            try
            {
                // Text fragments appended to the error messages; N2 formats the amount with two
                // decimals, so 1234.5 shows as 1,234.50 in an English culture.
                string hGegenkonto, hBetrag;

                hBetrag = Sprachtools.Translate("\r\nBuchungsbetrag: {0}", new object[] { Betrag.ToString("N2") });
                hGegenkonto = Sprachtools.Translate("\r\nBitte überprüfen sie ggf. den/die verwendeten Steuerschlüssel.");



                // The three checks run in order, so only the first missing argument is reported;
                // the Konto message also hints at checking the tax keys.
                if (AktBuchung == null)
                {
                    throw new ApplicationException(Sprachtools.Translate("Buchungsvorgang kann nicht erzeugt werden, da keine Buchung übergeben wurde.{0}", new object[] { hBetrag }));
                }
                else
                {
                    if (Konto == null)
                        throw (new ApplicationException(Sprachtools.Translate("Buchungsvorgang kann nicht erzeugt werden, da kein Konto übergeben wurde.{0}{1}", new object[] { hGegenkonto, hBetrag })));
                    else
                    {
                        if (GegenKonto == null)
                            throw (new ApplicationException(Sprachtools.Translate("Buchungsvorgang kann nicht erzeugt werden, da kein Gegenkonto übergeben wurde.{0}", new object[] { hBetrag })));
                        else
                        {
                            // Connection and identity come from User.Current; the user field stays
                            // unset for objects made here.
                            this.dbConn = User.Current.Datenbankverbindung;

                            // Assigned through the property so that stSchlID is filled for the
                            // insert; a null key leaves stSchlID at 0.
                            this.Steuerschlüssel = StSchl;
                            // Rate derivation: the main key sets the rate first, each non-null
                            // withholding key then overwrites it in the order Gewinn, MwSt, GwSt,
                            // and a non-zero QStGwStSteuersatz wins last. Example: StSchl 19,
                            // QStMwSt 7, no other keys and override 0 gives 7.
                            this.steuersatz = this.Steuerschlüssel == null ? 0 : this.Steuerschlüssel.Steuersatz;
                            // A null Text falls back to the entry's text; an empty string is kept
                            // as given.
                            this.buchungText = Text == null ? AktBuchung.BuchungText : Text;

                            // Set through the properties so that the QSt IDs read by the insert
                            // are filled.
                            this.QStGewinn = QuellensteuerGewinn;
                            this.QStMwSt = QuellensteuerMwSt;
                            this.QStGwSt = QuellensteuerGwSt;
                            if (QStGwStSteuersatz != 0)
                            {
                                this.steuersatz = QStGwStSteuersatz;
                            }
                            // Assigned after QStGwSt, whose setter already wrote the key's place
                            // (or 0), so the ORTID argument is the value that gets stored.
                            this.ortID = ORTID;

                            // A supplied number is reused as is; otherwise a LaufendeNummer is
                            // created over the line, entry and period join on column bv.Nummer,
                            // filtered to the entry's fiscal year.
                            this.nummer = AktuelleNummer == null ? new LaufendeNummer(this.dbConn, false, "buchungsvorgang bv join buchung b on b.buchungID=bv.BuchungID join buchungsperiode bp on bp.periodeID=b.periodeID", "bv.Nummer", "jahrID=" + AktBuchung.AktPeriode.JahrID.ToString(), false) : AktuelleNummer;

                            // The Belegnummern come from the entry, not from this object's fields,
                            // and the OrtID parameter reads the property, which returns the ortID
                            // assigned above. The amount goes to fpUmsatzSoll for KontoSeite.Soll
                            // and to fpUmsatzHaben otherwise. The returned key becomes the line's
                            // ID.
                            this.buchungsVorgangID = dbConn.InsertValues_ID("buchungsvorgang", new Parameter[]{
                            new Parameter("BuchungID", AktBuchung.ID),
                            new Parameter("aBelegNr1", AktBuchung.Belegnummer1),
                            new Parameter("aBelegNr2", AktBuchung.Belegnummer2),
                            new Parameter("Nummer", this.nummer),
                            new Parameter("Konto", Konto.KontoNr),
                            new Parameter("KontoID", DB_Connection.NullsafeInt(Konto.ID)),
                            new Parameter("GegenKonto", GegenKonto.KontoNr),
                            new Parameter("GegenKontoID", DB_Connection.NullsafeInt(GegenKonto.ID)),
                            new Parameter("eKontoArtKonto", Konto.KontoArt),
                            new Parameter("eKontoArtGegenKonto", GegenKonto.KontoArt),
                            new Parameter("SteuerschluesselID", DB_Connection.NullsafeInt(stSchlID)),
                            new Parameter("QStGewinnID", DB_Connection.NullsafeInt(QStGewinnID)),
                            new Parameter("QStMwStID", DB_Connection.NullsafeInt(QStMwStID)),
                            new Parameter("QStGwStID", DB_Connection.NullsafeInt(QStGwStID)),
                            new Parameter("OrtID", DB_Connection.NullsafeInt(OrtID)),
                            new Parameter("fpSteuersatz", steuersatz),
                            new Parameter("KostenstelleID", KST),
                            new Parameter("KostentraegerID", KTR),
                            new Parameter("aBuchungsText", this.buchungText),
                            new Parameter(KontoSeite==KontoSeite.Soll ? "fpUmsatzSoll": "fpUmsatzHaben", Betrag)
                            });



                            #region MRL
                            // Um 2 Upddates des Kontos hintereinander zu ermöglichen hier die Höchste in seine Klasse zurückkasten
                            if (MRL_Base.MRLVerwenden)
                            {
                                // With multi-row locking active, an account that already carries a
                                // locker is kept so its lock is reused; only accounts without one
                                // are rebuilt through the factory.
                                if (Konto.KontoArt == KontoArt.Sachkonto)
                                {
                                    if ((Konto as IMultiRowLockerSupport).GetMultiRowLocker() == null)
                                        Konto = FiBuModul.Base.KontoFactory.CreateKonto(User.Current, Konto.ID, Konto.KontoArt);
                                }
                                else
                                {
                                    if ((Konto as IMultiRowLockerSupport).GetMultiRowLocker() == null)
                                        Konto = FiBuModul.Base.KontoFactory.CreateKonto(User.Current, Konto.KontoNr, Konto.KontoArt);
                                }
                            }
                            else
                            {
                                // Without locking the account is always rebuilt, Sachkonten by row
                                // ID and other kinds by account number, matching the Konto
                                // property.
                                if (Konto.KontoArt == KontoArt.Sachkonto)
                                    Konto = FiBuModul.Base.KontoFactory.CreateKonto(User.Current, Konto.ID, Konto.KontoArt);
                                else
                                    Konto = FiBuModul.Base.KontoFactory.CreateKonto(User.Current, Konto.KontoNr, Konto.KontoArt);
                            }
                            #endregion MRL

                            // Posting target: ordinary entries book turnover. BWA_JA_NV entries
                            // book a carry-forward, going to the prior-year slot when the period
                            // is the last month of the previous year or the year-end closing is
                            // preliminary, and to the current slot otherwise.
                            // KorrekturKontenErstellen reverses along the same three paths.
                            if (AktBuchung.Herkunft != Herkunft.BWA_JA_NV)
                                Konto.UmsatzBuchen(Betrag, KontoSeite, AktBuchung.AktPeriode);
                            else
                                if (AktBuchung.AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || AktBuchung.AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                                Konto.SaldenvortragVorjahrBuchen(Betrag, KontoSeite, AktBuchung.AktPeriode);
                            else
                                Konto.SaldenvortragBuchen(Betrag, KontoSeite, AktBuchung.AktPeriode);
                        }
                    }
                }
            }
            catch (ApplicationException Ex)
            {
                // Only ApplicationException is rewrapped: its message passes through Translate
                // with a bare placeholder, and the new exception carries no inner exception. Other
                // exception types propagate unchanged.
                throw new ApplicationException(Sprachtools.Translate("{0}", new object[] { Ex.Message }));
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Lazily loads the key from qStGewinnID when no object is cached and the ID is valid.
        /// Setting a key copies its ID and rate; setting null clears only the cached object, so the
        /// next get reloads from the old ID if that ID is valid.
        /// </summary>
        public FiBuModul.Steuerschlüssel.Steuerschlüssel QStGewinn
        {
            get
            {
                if (this.qStGewinn == null)
                {
                    //Check if ID is valid, otherwise create STS anyway
                    if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(this.qStGewinnID))
                        this.qStGewinn = new FiBuModul.Steuerschlüssel.Steuerschlüssel(User.Current, this.qStGewinnID);
                }
                return this.qStGewinn;
            }
            set
            {
                this.qStGewinn = value;
                if (this.qStGewinn != null)
                {
                    this.qStGewinnID = this.qStGewinn.ID;
                    this.steuersatz = this.qStGewinn.Steuersatz;
                }
            }
        }

        /// <summary>
        /// Works like QStGewinn, but this key also carries the place: both lazy load and set copy
        /// OrtID and Ortsbezeichnung into ortID and ortName, replacing any place loaded from the
        /// row.
        /// </summary>
        public FiBuModul.Steuerschlüssel.Steuerschlüssel QStGwSt
        {
            get
            {
                if (this.qStGwSt == null)
                {
                    //Check if ID is valid, otherwise create STS anyway
                    if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(this.qStGwStID))
                    {
                        this.qStGwSt = new FiBuModul.Steuerschlüssel.Steuerschlüssel(User.Current, this.qStGwStID);
                        this.ortID = this.qStGwSt.OrtID;
                        this.ortName = this.qStGwSt.Ortsbezeichnung;
                    }
                }
                return this.qStGwSt;
            }
            set
            {
                this.qStGwSt = value;
                // Unlike the ID and rate, the place is reset even for null, to 0 and an empty
                // name.
                this.ortID = value == null ? 0 : value.OrtID;
                this.ortName = value == null ? "" : value.Ortsbezeichnung;


                if (this.qStGwSt != null)
                {
                    this.qStGwStID = this.qStGwSt.ID;
                    this.steuersatz = this.qStGwSt.Steuersatz;
                }

            }
        }

        /// <summary>
        /// Same pattern as QStGewinn for the VAT withholding key: lazy load from the ID, and a
        /// non-null set copies ID and rate.
        /// </summary>
        public FiBuModul.Steuerschlüssel.Steuerschlüssel QStMwSt
        {
            get
            {
                if (this.qStMwSt == null)
                {
                    //Check if ID is valid, otherwise create STS anyway
                    if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(this.qStMwStID))
                        this.qStMwSt = new FiBuModul.Steuerschlüssel.Steuerschlüssel(User.Current, this.qStMwStID);
                }
                return this.qStMwSt;
            }
            set
            {
                this.qStMwSt = value;
                if (this.qStMwSt != null)
                {
                    this.qStMwStID = this.qStMwSt.ID;
                    this.steuersatz = this.qStMwSt.Steuersatz;
                }
            }
        }
        /// <summary>
        /// Main tax key; unlike the withholding keys, its setter leaves steuersatz alone, so the
        /// posting constructor assigns the rate separately.
        /// </summary>
        public FiBuModul.Steuerschlüssel.Steuerschlüssel Steuerschlüssel
        {
            get
            {
                if (this.stSchl == null)
                {
                    //Check if ID is valid, otherwise create STS anyway
                    if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(this.stSchlID))
                        this.stSchl = new FiBuModul.Steuerschlüssel.Steuerschlüssel(User.Current, this.stSchlID);
                }
                return this.stSchl;
            }
            set
            {
                this.stSchl = value;
                if (this.stSchl != null)
                {
                    this.stSchlID = this.stSchl.ID;
                }

            }
        }

        /// <summary>
        /// Creates a new account instance on each access, by row ID for Sachkonto and by number for
        /// other kinds; nothing is cached between reads.
        /// </summary>
        public IKontoInterface GegenKonto
        {
            get
            {
                if (this.kontoArtGKonto == KontoArt.Sachkonto)
                    return KontoFactory.CreateKonto(user, this.gegenKontoID, this.kontoArtGKonto);
                else
                    return KontoFactory.CreateKonto(user, this.gegenKontonr, this.kontoArtGKonto);
            }
        }
        /// <summary>
        /// Works the same as GegenKonto for the main account, so KorrekturKontenErstellen and
        /// KSTBuchenLöschen get a fresh instance on every read of Konto.
        /// </summary>
        public IKontoInterface Konto
        {
            get
            {
                if (this.kontoArtKonto == KontoArt.Sachkonto)
                    return KontoFactory.CreateKonto(user, this.kontoID, this.kontoArtKonto);
                else
                    return KontoFactory.CreateKonto(user, this.kontonr, this.kontoArtKonto);
            }
        }

        public KontoArt KontoArtGKonto
        {
            get { return this.kontoArtGKonto; }
            set { this.kontoArtGKonto = value; }
        }
        public KontoArt KontoArtKonto
        {
            get { return this.kontoArtKonto; }
            set { this.kontoArtKonto = value; }
        }

        public decimal Steuersatz
        {
            get
            {
                return this.steuersatz;
            }
            set
            {
                this.steuersatz = value;
            }
        }

        public decimal UmsatzHaben
        {
            get
            {
                return this.umsatzHaben;
            }
            set
            {
                this.umsatzHaben = value;
            }
        }

        public decimal UmsatzSoll
        {
            get
            {
                return this.umsatzSoll;
            }
            set
            {
                this.umsatzSoll = value;
            }
        }

        public int BuchungID
        {
            get
            {
                return this.buchungID;
            }
            set
            {
                this.buchungID = value;
            }
        }

        public int GegenKontoID
        {
            get
            {
                return this.gegenKontoID;
            }
            set
            {
                this.gegenKontoID = value;
            }
        }

        public int GegenKontonr
        {
            get
            {
                return this.gegenKontonr;
            }
            set
            {
                this.gegenKontonr = value;
            }
        }

        /// <summary>
        /// Primary key of the line; the Speichern methods and NummernAktualisieren use it in their
        /// WHERE clauses.
        /// </summary>
        public int ID
        {
            get
            {
                return this.buchungsVorgangID;
            }
            set
            {
                this.buchungsVorgangID = value;
            }
        }

        public int KontoID
        {
            get
            {
                return this.kontoID;
            }
            set
            {
                this.kontoID = value;
            }
        }

        public int Kontonr
        {
            get
            {
                return this.kontonr;
            }
            set
            {
                this.kontonr = value;
            }
        }

        public int KstID
        {
            get
            {
                return this.kstID;
            }
            set
            {
                this.kstID = value;
            }
        }

        public int KtrID
        {
            get
            {
                return this.ktrID;
            }
            set
            {
                this.ktrID = value;
            }
        }

        /// <summary>
        /// Parses the stored running number as int; it throws if the text is not numeric, and it
        /// fails on instances whose nummer was never set.
        /// </summary>
        public int Nummer
        {
            get
            {
                return int.Parse(this.nummer.Nummer);
            }
        }

        public int OrtID
        {
            get
            {
                return this.ortID;
            }
            set
            {
                this.ortID = value;
            }
        }

        public int QStGewinnID
        {
            get
            {
                return this.qStGewinnID;
            }
            set
            {
                this.qStGewinnID = value;
            }
        }

        public int QStGwStID
        {
            get
            {
                return this.qStGwStID;
            }
            set
            {
                this.qStGwStID = value;
            }
        }

        public int QStMwStID
        {
            get
            {
                return this.qStMwStID;
            }
            set
            {
                this.qStMwStID = value;
            }
        }

        public int StSchlID
        {
            get
            {
                return this.stSchlID;
            }
            set
            {
                this.stSchlID = value;
            }
        }

        public string Belegnummer1
        {
            get
            {
                return this.belegnummer1;
            }
            set
            {
                this.belegnummer1 = value;
            }
        }

        public string Belegnummer2
        {
            get
            {
                return this.belegnummer2;
            }
            set
            {
                this.belegnummer2 = value;
            }
        }

        public string BuchungText
        {
            get
            {
                return this.buchungText;
            }
            set
            {
                this.buchungText = value;
            }
        }

        public string OrtName
        {
            get
            {
                return this.ortName;
            }
            set
            {
                this.ortName = value;
            }
        }
        #endregion Properties
        #region Methods


        /// <summary>
        /// Reverses the account effect of this line using the stored amounts: Soll when umsatzSoll
        /// is non-zero, Haben otherwise. Example: Soll 0 and Haben 250 removes 250 from the Haben
        /// side, while a line with both amounts at 0 removes 0 on the Haben side.
        /// </summary>
        public void KorrekturKontenErstellen(Buchung.Data.Standardbuchung AktBuchung)
        {
            // Lines that are not BWA_JA_NV are reversed from turnover, matching the posting in the
            // constructor.
            if (AktBuchung.Herkunft != Herkunft.BWA_JA_NV)
            {
                if (umsatzSoll != 0)
                    this.Konto.UmsatzLöschen(umsatzSoll, KontoSeite.Soll, AktBuchung.AktPeriode);
                else
                    this.Konto.UmsatzLöschen(umsatzHaben, KontoSeite.Haben, AktBuchung.AktPeriode);
            }
            else
            {
                if (AktBuchung.Herkunft == Herkunft.BWA_JA_NV)
                {
                    // This is the same period test the posting constructor uses to choose between
                    // the prior-year and the current carry-forward.
                    if (AktBuchung.AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || AktBuchung.AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                    {
                        if (umsatzSoll != 0)
                            this.Konto.SaldenvortragVorjahrLöschen(umsatzSoll, KontoSeite.Soll, AktBuchung.AktPeriode);
                        else
                            this.Konto.SaldenvortragVorjahrLöschen(umsatzHaben, KontoSeite.Haben, AktBuchung.AktPeriode);
                    }
                    else
                    {
                        if (umsatzSoll != 0)
                            this.Konto.SaldenvortragLöschen(umsatzSoll, KontoSeite.Soll, AktBuchung.AktPeriode);
                        else
                            this.Konto.SaldenvortragLöschen(umsatzHaben, KontoSeite.Haben, AktBuchung.AktPeriode);
                    }
                }
            }
        }

        /// <summary>
        /// Entfernt den Verweis auf den Kostenträger für die angegebene Buchung aus der Datenbank.
        /// </summary>
        public void KSTBuchenLöschen(BuchungPeriode BuchPeriode)
        {
            // Wenn eine Kostenstelle hinterlegt ist muss die vom Konto gelöscht werden.
            if ((DatensatzToolkit.IsValidID(kstID)) && Konto.KontoArt == KontoArt.Sachkonto)
                new Kostenstelle(user, this.kstID).UmsatzLöschen((SachKonto)Konto, this.umsatzSoll, this.umsatzHaben, BuchPeriode);

            // The cost unit ktrID is also a Kostenstelle record and is reversed the same way; each
            // check reads Konto, which builds a new account object every time.
            if ((DatensatzToolkit.IsValidID(ktrID)) && Konto.KontoArt == KontoArt.Sachkonto)
                new Kostenstelle(user, ktrID).UmsatzLöschen((SachKonto)Konto, this.umsatzSoll, this.umsatzHaben, BuchPeriode);
        }

        /// <summary>
        /// Kümmert sich um die DB-Löschung der Buchungs-Vorgänge
        /// aktualisiert die Nummern der nachfolgenden Belege.
        /// </summary>
        public void Löschen(Standardbuchung AktBuchung)
        {
            // Deletes every line of the entry, not just this one, and passes the number of deleted
            // rows on as the renumbering offset.
            int anzahlLöschungen=dbConn.DeleteMultipleRows("buchungsvorgang", "BuchungID=" + AktBuchung.ID.ToString());
            this.NummernAktualisieren(AktBuchung,anzahlLöschungen);
        }
        /// <summary>
        /// Aktualisiert die Buchungsnummern der Folgebelege um die der gelöschten Buchung.
        /// </summary>
        /// <remarks>
        /// Begrenzt auf höchste BuchVorgangID des Jahres der gelöschten Buchung,
        /// damit keine Buchungen des kommenden Jahres umnummeriert werden.
        /// </remarks>
        private void NummernAktualisieren(Standardbuchung AktBuchung, int Count)
        {
            // Finds the highest line ID of the same fiscal year in later entries, which is the
            // upper bound for renumbering. When there are no later lines the query gives null and
            // nothing is renumbered.
            string aktuellesJahr = (User.Current.Datenbankverbindung.gettext("SELECT MAX(BuchungvorgangID) FROM " +
                "buchungsvorgang bv JOIN buchung b ON b.BuchungID=bv.BuchungID JOIN buchungsperiode bp " +
                "ON bp.PeriodeID=b.PeriodeID WHERE bv.BuchungID>" + AktBuchung.ID.ToString() + " AND JahrID=" + AktBuchung.AktPeriode.JahrID.ToString() +
                " GROUP BY JahrID"));
            if (aktuellesJahr == null)
                return;
            // Zuerst gilt für alle folgenden
            string sql = "UPDATE buchungsvorgang SET Nummer=Nummer-" + Count.ToString() + " WHERE BuchungvorgangID>" + ID.ToString();
            // dann schränken wir ein
            if (aktuellesJahr != null)
            {
                sql += " AND BuchungvorgangID<=" + aktuellesJahr;
            }
            //per UpdateValues ging das nicht, da datype LaufendeNnummer ist...
            User.Current.Datenbankverbindung.nonquery(sql, new Parameter[] { });
        }

        /// <summary>
        /// Writes both document numbers for this row only; belegnummer1 and belegnummer2 in memory
        /// keep their old values.
        /// </summary>
        public void SpeichernBelegNr(string BelegNr1, string BelegNr2)
        {
            dbConn.UpdateValues("Buchungsvorgang", "BuchungvorgangID =" + this.ID.ToString(),
                new Parameter[]{
                        new Parameter("aBelegNr1", BelegNr1),
                        new Parameter("aBelegNr2", BelegNr2)
                    });
        }

        /// <summary>
        /// Overwrites the stored text of this row; the buchungText field is not updated.
        /// </summary>
        public void SpeichernBuchungstext(string Text)
        {
            dbConn.UpdateValues("Buchungsvorgang", "BuchungvorgangID =" + this.ID.ToString(),
                new Parameter[]{
                        new Parameter("aBuchungsText", Text)
                    });
        }

        /// <summary>
        /// Replaces the stored text but keeps a recognised prefix from the old one, checked in the
        /// order Skonto, ".aus ", " aus ", "MwSt. ", "VorSt. "; the first match wins. Example: old
        /// text "Skonto 2% Re 17" and Text "Gutschrift" give "Skonto Gutschrift".
        /// </summary>
        public void SpeichernKorrektur(string Text)
        {
            string alterText = dbConn.gettext("select aBuchungsText from Buchungsvorgang where BuchungvorgangID =" + this.ID.ToString());
            if (alterText.IndexOf("Skonto") > -1)
            {
                // The added length equals the marker's length, so the marker itself stays in the
                // kept prefix.
                Text = alterText.Substring(0, alterText.IndexOf("Skonto") + 6) + " " + Text;
            }
            else if (alterText.IndexOf(".aus ") > -1)
            {
                Text = alterText.Substring(0, alterText.IndexOf(".aus ") + 5) + " " + Text;
            }
            else if (alterText.IndexOf(" aus ") > -1)
            {
                Text = alterText.Substring(0, alterText.IndexOf(" aus ") + 5) + " " + Text;
            }
            else if (alterText.IndexOf("MwSt. ") > -1)
            {
                // For MwSt. and VorSt. the old text is not kept; a translated fixed prefix is put
                // before the new text instead.
                Text = Sprachtools.Translate("MwSt.aus ") + Text;
            }
            else if(alterText.IndexOf("VorSt. ") > -1)
            {
                Text = Sprachtools.Translate("VSt.aus ") + Text;
            }
            // When no marker matches, Text is stored unchanged.
            dbConn.UpdateValues("Buchungsvorgang", "BuchungvorgangID =" + this.ID.ToString(),
                new Parameter[]{
                        new Parameter("aBuchungsText", Text)
                    });
        }
        #endregion Methods
    }
}
