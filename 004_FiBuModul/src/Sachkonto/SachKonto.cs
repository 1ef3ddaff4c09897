/*
 * Represents one general-ledger account row in table sachkonto: loading it by ID or by number and
 * chart, creating a new row, copying an account, and keeping its master data and running totals up
 * to date. Every posting method follows one sequence: TryQueryEditmode takes the row lock and,
 * without the multi-row locker, reloads the row; the method then changes the in-memory totals;
 * Save_and_LeaveEditmode in a finally block writes them and releases the lock. Locking runs either
 * through an MRL_Person_Sachkonto, when MRL_Base.MRLVerwenden is set, or through the DataRowLocker
 * in rowVersionInfo, which retries. Several amounts are held as a loaded base plus an unsaved
 * difference, so Save can write them as increments instead of overwriting the column. Static
 * helpers list accounts with missing assignments, find the first and last account, and shift
 * period and year totals with bulk UPDATEs over every account of the active chart (SKR).
 */
using DatabaseLibrary.Base.MultiRowLock;
using FiBuModul.AuswertungsAufbau.Bilanz;
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Base;
using FiBuModul.Kostenstelle;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Buchungsperiode;
using FiBuModul.Zahlungsbedingungen;

namespace FiBuModul.Sachkonto
{
    public partial class SachKonto : KontoBase1, IKontoInterface, ILockableDatensatz3, IMultiRowLockerSupport
    {
        private User user;
        private DB_Connection dbConn;
        /// <summary>
        /// Row lock and version tracker for this account's row. CreateRowVersionInfo needs the
        /// final ID, so it is built only after the row's ID is known; Load passes in the
        /// VersionHash it read from the row.
        /// </summary>
        private DataRowLocker rowVersionInfo;
        private FiBuParameter fibuParam;
        /// <summary>
        /// Account number as a LaufendeNummer; KontoNr parses its Nummer text as an int, and Save
        /// writes the object itself into the Nummer column.
        /// </summary>
        private LaufendeNummer kontoNr;
        private KontoArt kontoKennzeichen;
        private Zahlungsbedingung zahlungsbedingung;
        private bool automatikkonto;
        private bool datevsperre;
        private bool deleted;
        private bool folgebuchung;
        private bool iscopy;
        private bool isnew;
        private bool kassekonto;
        private bool kontoexistiert;
        private bool kSTRechnung;
        private bool modified;
        /// <summary>
        /// True only when QueryEditmode built mrl_psk itself. Only then do QueryEditmode and
        /// LeaveEditmode drive the multi-row locker; a locker handed in through SetMultiRowLocker
        /// is left to whoever created it.
        /// </summary>
        private bool mrl_psk_selfcreated;
        private bool opKonto;
        private bool saldoübernahme;
        private bool sperre;
        private bool uStVA;
        private int bilanz1ID;
        private int bilanz2ID;
        private int bilanz3ID;
        private int bilanz4ID;
        private int bwaID;
        private int guvID;
        private int jahr;
        private int kategorieID;
        private int kontoID;
        private int kontoKlasse;
        private int mwStKontoID;
        /// <summary>
        /// Lookup key for the (Kontonummer, Sachkontenrahmen) constructor; Load(false) searches by
        /// this number rather than by kontoID.
        /// </summary>
        public int nummer;
        private int skrNummer;
        public int SchlüsselVorgabe;
        private int steuerschlüsselID;
        private int subsachkontoid;
        private int vstKontoID;
        /// <summary>
        /// Static, so one value is shared by every instance; VorlJahresAbschluss uses it together
        /// with soll as the working sums for the account it is checking.
        /// </summary>
        private static decimal haben;
        private decimal ltzUmsatz;
        /// <summary>
        /// Each plan and carry-forward amount comes in pairs: Base holds what Load read, Diff holds
        /// the unsaved change, and the public property returns their sum.
        /// </summary>
        private decimal planMonatBase;
        private decimal planMonatDiff;
        private decimal planJahrBase;
        private decimal planJahrDiff;
        private static decimal soll;
        private decimal umsatzHaben2VorJahr;
        private decimal umsatzHabenGesamt;
        private decimal umsatzSoll2VorJahr;
        private decimal umsatzSollGesamt;
        private decimal vortrag2VorJahr;
        private decimal vortragBase;
        /// <summary>
        /// Although kept as a difference like the others, Vortrag is written by Save as an absolute
        /// fpVortrag value, not as an increment.
        /// </summary>
        private decimal vortragDiff;
        private decimal vortragVorJahrBase;
        private decimal vortragVorJahrDiff;
        private KontoFunktion funktion;
        private SachKonto mwStKonto;
        private SachKonto sachkontoUntergeordnet;
        private SachKonto vstKonto;
        private Steuerschlüssel.Steuerschlüssel steuerschlüssel;
        private string bezeichnung;
        private string bilanz1;
        private string bilanz2;
        private string bilanz3;
        private string bilanz4;
        private string buchungsText;
        private string bwa;
        private string guv;
        private MRL_Person_Sachkonto mrl_psk;
        /// <summary>
        /// Stays at DateTime.MinValue until the LtzUmsatz getter finds a booking for this account.
        /// </summary>
        private ZephirDate datumLtzUmsatz = new ZephirDate(DateTime.MinValue);

        /// <summary>
        /// Inserts a placeholder row at once through InsertNew, so even a new account has a real
        /// ID, a number and a lock; Reject removes that row again while isnew is set.
        /// </summary>
        public SachKonto()
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            InsertNew();
        }

        /// <summary>
        /// Finds a top-level account by number within the given chart. If none exists, the object
        /// stays without a row, gets a reserved ID, and Kontoexistiert is false.
        /// </summary>
        public SachKonto(int Kontonummer, int Sachkontenrahmen)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            nummer = Kontonummer;
            kontoKennzeichen = KontoArt.Sachkonto;
            skrNummer = Sachkontenrahmen;
            Load(false);
        }

        /// <summary>
        /// Loads by primary key; Load(true) throws an ApplicationException when no row has this ID.
        /// </summary>
        public SachKonto(int KontoID)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            kontoID = KontoID;
            kontoKennzeichen = KontoArt.Sachkonto;
            Load(true);
        }

        /// <summary>
        /// Copy constructor that immediately inserts a new row in the active chart, with the next
        /// free number searched from the source account's number. It then duplicates the source's
        /// UStVA assignments and copies its settings into the new, locked object.
        /// </summary>
        public SachKonto(SachKonto AktSachKonto)
        {
            user = AktSachKonto.user;
            dbConn = AktSachKonto.dbConn;
            try
            {
                modified = true;
                skrNummer = FiBuParameter.GetFibuParameter().SKR.ID;
                Jahr = AktSachKonto.Jahr;
                // Minimum is set on the LaufendeNummer class itself, so the finally block below
                // resets it even when the number lookup throws; otherwise later number lookups
                // elsewhere would still run with it switched on.
                LaufendeNummer.Minimum = true;
                try
                {
                    kontoNr = new LaufendeNummer(dbConn, false, "sachkonto", "Nummer", " AND t1.SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID, false, AktSachKonto.kontoNr.Nummer);
                }
                finally
                {
                    LaufendeNummer.Minimum = false;
                }
                // kontoID takes the value returned by InsertValues_ID; only number, year and chart
                // are set in the new row, and the remaining columns are filled by the later Save.
                kontoID = dbConn.InsertValues_ID("sachkonto",
                                                 new Parameter("Nummer", kontoNr.Nummer),
                                                 new Parameter("Jahr", Jahr),
                                                 new Parameter("SKRNummer", FiBuParameter.GetFibuParameter().SKR.ID));
                // Each ustvakontozuordnung row of the source account is inserted again with the
                // new account's ID, so the copy keeps the same UStVA assignments.
                using (DataReaderEx Rw = User.Current.Datenbankverbindung.getResultReaderEx("SELECT UStID FROM ustvakontozuordnung WHERE SkID=" + AktSachKonto.ID))
                    while (Rw.Read())
                        dbConn.nonquery("INSERT INTO ustvakontozuordnung (UStID, SkID) VALUES(" + Rw.GetInt32("UStID") + "," + kontoID + ")");
                // The lock must be created after the insert, because CreateRowVersionInfo binds it
                // to the ID.
                rowVersionInfo = CreateRowVersionInfo();
                // QueryEditmode has to come before the values are copied: without the multi-row
                // locker it reloads the fresh row through Load(true), which would overwrite
                // anything assigned earlier.
                QueryEditmode();
                // Zeroes the differences left by that reload. The PlanMonat and PlanJahr setters
                // below then store the source value minus the new row's base; for example, a
                // source PlanMonat of 500 over a base of 0 gives planMonatDiff 500, which Save
                // adds to fpPlanMonat.
                ResetDiff();
                isnew = true;
                iscopy = true;
                kontoKennzeichen = KontoArt.Sachkonto;
                Bezeichnung = AktSachKonto.Bezeichnung;
                funktion = AktSachKonto.funktion;
                Kassekonto = AktSachKonto.Kassekonto;
                OPKonto = AktSachKonto.OPKonto;
                Saldoübernahme = AktSachKonto.Saldoübernahme;
                Automatikkonto = AktSachKonto.Automatikkonto;
                kSTRechnung = AktSachKonto.kSTRechnung;
                Sperre = AktSachKonto.Sperre;
                datevsperre = AktSachKonto.datevsperre;
                folgebuchung = AktSachKonto.folgebuchung;
                MwStKonto = AktSachKonto.MwStKonto;
                VstKonto = AktSachKonto.VstKonto;
                GuVID = AktSachKonto.GuVID;
                UStVA = AktSachKonto.UStVA;
                steuerschlüsselID = AktSachKonto.steuerschlüsselID;
                Bilanz1ID = AktSachKonto.Bilanz1ID;
                Bilanz2ID = AktSachKonto.Bilanz2ID;
                Bilanz3ID = AktSachKonto.Bilanz3ID;
                Bilanz4ID = AktSachKonto.Bilanz4ID;
                BWAID = AktSachKonto.BWAID;
                KategorieID = AktSachKonto.KategorieID;
                KontoKlasse = AktSachKonto.KontoKlasse;
                PlanMonat = AktSachKonto.PlanMonat;
                PlanJahr = AktSachKonto.PlanJahr;
            }
            catch (ZephirDuplicateEntryException)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten!"));
            }
        }

        /// <summary>
        /// Copy constructor that does not touch the sachkonto table. It reserves the next free ID,
        /// shares the source's kontoNr object and copies the chart number from the source. Because
        /// no row exists yet, Saveohneupdate, which INSERTs a complete row, is the write method
        /// that matches this object.
        /// </summary>
        public SachKonto(SachKonto AktSachKonto, bool SKRupdate)
        {
            user = AktSachKonto.user;
            dbConn = AktSachKonto.dbConn;
            try
            {
                isnew = true;
                iscopy = true;
                kontoID = dbConn.NextAvailableID("sachkonto", "SachKontoID");
                kontoNr = AktSachKonto.kontoNr;
                kontoKennzeichen = KontoArt.Sachkonto;
                Bezeichnung = AktSachKonto.Bezeichnung;
                funktion = AktSachKonto.funktion;
                Kassekonto = AktSachKonto.Kassekonto;
                OPKonto = AktSachKonto.OPKonto;
                Saldoübernahme = AktSachKonto.Saldoübernahme;
                Automatikkonto = AktSachKonto.Automatikkonto;
                kSTRechnung = AktSachKonto.kSTRechnung;
                Sperre = AktSachKonto.Sperre;
                datevsperre = AktSachKonto.datevsperre;
                folgebuchung = AktSachKonto.folgebuchung;
                MwStKonto = AktSachKonto.MwStKonto;
                VstKonto = AktSachKonto.VstKonto;
                GuVID = AktSachKonto.GuVID;
                UStVA = AktSachKonto.UStVA;
                steuerschlüsselID = AktSachKonto.steuerschlüsselID;
                Bilanz1ID = AktSachKonto.Bilanz1ID;
                Bilanz2ID = AktSachKonto.Bilanz2ID;
                Bilanz3ID = AktSachKonto.Bilanz3ID;
                Bilanz4ID = AktSachKonto.Bilanz4ID;
                BWAID = AktSachKonto.BWAID;
                KategorieID = AktSachKonto.KategorieID;
                KontoKlasse = AktSachKonto.KontoKlasse;
                PlanMonat = AktSachKonto.PlanMonat;
                PlanJahr = AktSachKonto.PlanJahr;
                Jahr = AktSachKonto.Jahr;
                Kontoexistiert = AktSachKonto.Kontoexistiert;
                skrNummer = AktSachKonto.SKRNummer;
                ResetDiff();
            }
            catch (ZephirDuplicateEntryException)
            {
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten!"));
            }
        }

        /// <summary>
        /// Caches the parameters per instance on first use; other members call
        /// FiBuParameter.GetFibuParameter() directly each time.
        /// </summary>
        public FiBuParameter FibuParam
        {
            get
            {
                if (fibuParam == null)
                    fibuParam = FiBuParameter.GetFibuParameter();
                return fibuParam;
            }
        }

        public ZephirDate DatumLtzUmsatz { get => datumLtzUmsatz; set => datumLtzUmsatz = value; }

        /// <summary>
        /// Looks for the account whose SubSachKontoID points at this one and takes the first match.
        /// It returns null when there is none and loads a new instance on every read.
        /// </summary>
        public SachKonto SachkontoUntergeordnet
        {
            get
            {
                var id = 0;
                using (var dr = dbConn.getResultReaderEx("SELECT SachKontoID FROM sachkonto WHERE SubSachKontoID=" + ID))
                    if (dr.Read())
                        id = dr.GetInt32("SachKontoID");

                if (id is 0)
                    return null;

                sachkontoUntergeordnet = new SachKonto(id);
                return sachkontoUntergeordnet;
            }
        }

        /// <summary>
        /// Loads the follow-up VAT account lazily and loads it again when mwStKontoID no longer
        /// matches the cached object. If the ID fails IsValidID, the getter returns whatever object
        /// is cached; the setter stores 0 for null.
        /// </summary>
        public SachKonto MwStKonto
        {
            get
            {
                if (mwStKontoID.IsValidID())
                {
                    if (mwStKonto == null || mwStKonto != null && mwStKontoID != mwStKonto.ID)
                        mwStKonto = new SachKonto(mwStKontoID);
                }
                return mwStKonto;
            }
            set
            {
                mwStKontoID = value == null ? 0 : value.ID;
                mwStKonto = value;
            }
        }

        /// <summary>
        /// Works like MwStKonto, for the follow-up input-tax account held in vstKontoID.
        /// </summary>
        public SachKonto VstKonto
        {
            get
            {
                if (vstKontoID.IsValidID())
                {
                    if (vstKonto == null || vstKonto != null && vstKontoID != vstKonto.ID)
                        vstKonto = new SachKonto(vstKontoID);
                }
                return vstKonto;
            }
            set
            {
                vstKontoID = value == null ? 0 : value.ID;
                vstKonto = value;
            }
        }

        public KontoArt KontoArt
        {
            get { return kontoKennzeichen; }
            set { kontoKennzeichen = value; }
        }

        /// <summary>
        /// Reading this property can change steuerschlüsselID. Without a valid ID, it loads the key
        /// with NullSchlüsselNummer and adopts that key's ID, so Save, which passes this property,
        /// stores that key for an account that had none.
        /// </summary>
        public Steuerschlüssel.Steuerschlüssel Steuerschlüssel
        {
            get
            {
                if (steuerschlüssel is null)
                    if (steuerschlüsselID.IsValidID())
                        steuerschlüssel = new Steuerschlüssel.Steuerschlüssel(User.Current, steuerschlüsselID);
                    else
                    {
                        steuerschlüssel = FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer);
                        steuerschlüsselID = steuerschlüssel.ID;
                    }

                return steuerschlüssel;
            }
            set
            {
                // GetNullSafeID turns the assigned key into its ID, so assigning null also clears
                // steuerschlüsselID.
                steuerschlüsselID = DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(value);
                steuerschlüssel = value;
            }
        }

        public KontoFunktion Funktion
        {
            get { return funktion; }
            set { funktion = value; }
        }

        public Zahlungsbedingung Zahlungsbedingung
        {
            get { return zahlungsbedingung; }
            set { zahlungsbedingung = value; }
        }

        public bool Automatikkonto
        {
            get { return automatikkonto; }
            set { automatikkonto = value; }
        }

        public bool Datevsperre
        {
            get { return datevsperre; }
            set { datevsperre = value; }
        }

        public bool Deleted
        {
            get { return deleted; }
        }

        public bool Editiermodus
        {
            // With the multi-row locker, edit mode is reported as false until a locker is
            // attached; otherwise the row locker decides.
            get { return MRL_Base.MRLVerwenden ? (mrl_psk is null ? false : mrl_psk.Editiermodus) : rowVersionInfo.Editiermodus; }
        }

        public bool Folgebuchung
        {
            get { return folgebuchung; }
            set { folgebuchung = value; }
        }

        public bool IsCopy
        {
            get { return iscopy; }
        }

        public bool IsNew
        {
            get { return isnew; }
        }

        public bool Kassekonto
        {
            get { return kassekonto; }
            set { kassekonto = value; }
        }

        public bool KSTRechnung
        {
            get { return kSTRechnung; }
            set { kSTRechnung = value; }
        }

        /// <summary>
        /// True as soon as a single buchungsvorgang row uses this account as KontoID or
        /// GegenkontoID; a null result from gettext counts as "no booking". Delete uses it to
        /// refuse booked accounts.
        /// </summary>
        public bool KontoBebucht
        {
            get
            {
                return dbConn.gettext("SELECT BuchungVorgangID FROM buchungsvorgang WHERE " + kontoID + " IN(KontoID,GegenkontoID) LIMIT 1")
                    != null;
            }
        }

        public bool Kontoexistiert
        {
            get { return kontoexistiert; }
            set { kontoexistiert = value; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public bool OPKonto
        {
            get { return opKonto; }
            set { opKonto = value; }
        }

        public bool RowLockerVersionChanged
        {
            get { return rowVersionInfo.VersionChanged; }
        }

        /// <summary>
        /// True when this account is one of the three carry-forward accounts configured in the
        /// parameters. Any exception while reading them, for example an account that is not set,
        /// yields false.
        /// </summary>
        public bool Saldenvortragkonto
        {
            get
            {
                try
                {
                    var fibuParam = FiBuParameter.GetFibuParameter();
                    return (kontoID == fibuParam.SaldenvortragKukonto.ID)
                           || (kontoID == fibuParam.SaldenvortragLikonto.ID)
                           || (kontoID == fibuParam.SaldenvortragSKkonto.ID);
                }
                catch
                {
                    return false;
                }
            }
        }

        public bool Saldoübernahme
        {
            get { return saldoübernahme; }
            set { saldoübernahme = value; }
        }

        public bool Sperre
        {
            get { return sperre; }
            set { sperre = value; }
        }

        public bool UStVA
        {
            get { return uStVA; }
            set { uStVA = value; }
        }

        public bool VersionChanged
        {
            get { return rowVersionInfo.VersionChanged; }
        }

        /// <summary>
        /// Finds the most recent booking: among the 500 highest BuchungVorgangIDs of this account,
        /// it takes the one with the latest document date. As a side effect it sets BuchungsText
        /// and DatumLtzUmsatz. The result is Haben minus Soll, so a debit of 100 returns -100; with
        /// no booking it returns 0 and leaves text and date unchanged.
        /// </summary>
        public decimal LtzUmsatz
        {
            get
            {
                ltzUmsatz = default;
                using (var dr = dbConn.getResultReaderEx("SELECT bv.fpUmsatzsoll,bv.fpUmsatzhaben,bu.dateBelegDatum,bu.aBuchungtext"
                                                       + " FROM (SELECT bv.fpUmsatzsoll,bv.fpUmsatzhaben,bv.BuchungVorgangID,bv.BuchungID FROM buchungsvorgang bv"
                                                       + " WHERE bv.KontoID=" + ID + " ORDER BY bv.BuchungVorgangID DESC LIMIT 500) bv JOIN buchung bu ON"
                                                       + " bu.BuchungID=bv.BuchungID ORDER BY bu.dateBelegDatum DESC,bv.BuchungVorgangID DESC LIMIT 1"))
                    if (dr.Read())
                    {
                        buchungsText = dr.GetString("aBuchungtext");
                        datumLtzUmsatz = dr.GetZephirDate("dateBelegDatum");
                        ltzUmsatz = dr.GetDecimal("fpUmsatzHaben") - dr.GetDecimal("fpUmsatzSoll");
                    }
                return ltzUmsatz;
            }
        }

        /// <summary>
        /// Assigning computes a difference against the loaded base: with base 1200, setting 1500
        /// stores 300 and the getter returns 1500. Save then issues fpPlanJahr=fpPlanJahr+300, so
        /// changes another session made to the column in the meantime are kept.
        /// </summary>
        public decimal PlanJahr
        {
            get { return planJahrBase + planJahrDiff; }
            set { planJahrDiff = value - planJahrBase; }
        }

        public decimal PlanMonat
        {
            get { return planMonatBase + planMonatDiff; }
            set { planMonatDiff = value - planMonatBase; }
        }

        /// <summary>
        /// Removes the next period's turnover from the current balance. For example, a current
        /// balance of 70 with 30 Haben and 10 Soll in the next period gives 70 − (30 − 10) = 50.
        /// </summary>
        public decimal SaldoAktPeriode
        {
            get { return SaldoAktuell - (UmsatzHabenFolgePeriode - UmsatzSollFolgePeriode); }
        }

        /// <summary>
        /// Balances are positive on the Haben side: a carry-forward of 100 with 50 Haben and 80
        /// Soll this year gives 100 + (50 − 80) = 70.
        /// </summary>
        public decimal SaldoAktuell
        {
            get { return Vortrag + (UmsatzHabenJahr - UmsatzSollJahr); }
        }

        public decimal SaldoVorJahr
        {
            get { return VortragVorJahr + (UmsatzHabenVorJahr - UmsatzSollVorJahr); }
        }

        public decimal UmsatzHaben2VorJahr
        {
            get { return umsatzHaben2VorJahr; }
            set { umsatzHaben2VorJahr = value; }
        }

        public decimal UmsatzHabenGesamt
        {
            get { return umsatzHabenGesamt; }
            set { umsatzHabenGesamt = value; }
        }

        public decimal UmsatzSoll2VorJahr
        {
            get { return umsatzSoll2VorJahr; }
            set { umsatzSoll2VorJahr = value; }
        }

        public decimal UmsatzSollGesamt
        {
            get { return umsatzSollGesamt; }
            set { umsatzSollGesamt = value; }
        }

        /// <summary>
        /// Private setter; only the carry-forward posting methods change it, and the change is
        /// stored as a difference against the loaded value.
        /// </summary>
        public decimal Vortrag
        {
            get { return vortragBase + vortragDiff; }
            private set { vortragDiff = value - vortragBase; }
        }

        public decimal Vortrag2VorJahr
        {
            get { return vortrag2VorJahr; }
        }

        public decimal VortragVorJahr
        {
            get { return vortragVorJahrBase + vortragVorJahrDiff; }
            // Same difference scheme as Vortrag, but Save writes this one as an increment to
            // fpVortragVorJahr.
            private set
            {
                vortragVorJahrDiff = value - vortragVorJahrBase;
            }
        }

        public int Bilanz1ID
        {
            get { return bilanz1ID; }
            set { bilanz1ID = value; }
        }

        public int Bilanz2ID
        {
            get { return bilanz2ID; }
            set { bilanz2ID = value; }
        }

        public int Bilanz3ID
        {
            get { return bilanz3ID; }
            set { bilanz3ID = value; }
        }

        public int Bilanz4ID
        {
            get { return bilanz4ID; }
            set { bilanz4ID = value; }
        }

        public int BWAID
        {
            get { return bwaID; }
            set { bwaID = value; }
        }

        public int GuVID
        {
            get { return guvID; }
            set { guvID = value; }
        }

        public int ID
        {
            get { return kontoID; }
        }

        public int Jahr
        {
            get { return jahr; }
            set { jahr = value; }
        }

        public int KategorieID
        {
            get { return kategorieID; }
            set { kategorieID = value; }
        }

        public int KontoKlasse
        {
            get { return kontoKlasse; }
            set { kontoKlasse = value; }
        }

        /// <summary>
        /// The getter throws a FormatException when the stored number text is not a plain integer;
        /// the setter replaces the number object with a new one built from the int.
        /// </summary>
        public int KontoNr
        {
            get { return Int32.Parse(kontoNr.Nummer); }
            set { kontoNr = new LaufendeNummer(value.ToString()); }
        }

        /// <summary>
        /// Always 0.
        /// </summary>
        public int KundenID
        {
            get { return 0; }
        }

        public int SKRNummer
        {
            get { return skrNummer; }
        }

        public int SteuerschlüsselID
        {
            get { return steuerschlüsselID; }
            set { steuerschlüsselID = value; }
        }

        public int Subsachkontoid
        {
            get { return subsachkontoid; }
            set { subsachkontoid = value; }
        }

        /// <summary>
        /// Always the currency of the current user's client; nothing is stored per account.
        /// </summary>
        public int WährungID
        {
            get
            {
                return User.Current.Mandant.WährungID;
            }
        }

        public string Bezeichnung
        {
            get { return bezeichnung; }
            set { bezeichnung = value; }
        }

        public string Bilanz1
        {
            get { return bilanz1; }
            set { bilanz1 = value; }
        }

        public string Bilanz2
        {
            get { return bilanz2; }
            set { bilanz2 = value; }
        }

        public string Bilanz3
        {
            get { return bilanz3; }
            set { bilanz3 = value; }
        }

        public string Bilanz4
        {
            get { return bilanz4; }
            set { bilanz4 = value; }
        }

        public string BuchungsText
        {
            get { return buchungsText; }
            set { buchungsText = value; }
        }

        public string BWA
        {
            get { return bwa; }
            set { bwa = value; }
        }

        public string GuV
        {
            get { return guv; }
            set { guv = value; }
        }

        /// <summary>
        /// Counts distinct bookings in the fiscal year's period-ID range where this account appears
        /// as account or contra account, leaving out bookings with eHerkunft 4. Carry-forward
        /// accounts return 0 without a query.
        /// </summary>
        public int AnzahlNichtVortragsbuchungenAktjahr(GeschaeftsJahr AktJahr)
        {
            var ret = 0;
            if (!Saldenvortragkonto)
                ret = Convert.ToInt32(dbConn.getScalar("SELECT COUNT(DISTINCT b.buchungid) FROM buchung b"
                                          + " JOIN buchungsvorgang bv ON bv.buchungid = b.buchungID"
                                          + " WHERE (bv.KontoID = " + kontoID + " OR bv.GegenkontoID = " + kontoID
                                          + ") AND b.eHerkunft <>" + 4
                                          + " AND b.PeriodeID >=" + AktJahr.ErstePeriodeID
                                          + " AND b.PeriodeID <=" + AktJahr.LetztePeriodeID + " LIMIT 1"));
            return ret;
        }

        /// <summary>
        /// Lock for a row whose version is not yet known, as used right after an insert;
        /// use_with_TryQueryEditmode is set on both variants.
        /// </summary>
        private DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(user, "sachkonto", "SachKontoID", ID) { use_with_TryQueryEditmode = true };
        }

        /// <summary>
        /// Lock that starts from the VersionHash Load just read from the row.
        /// </summary>
        private DataRowLocker CreateRowVersionInfo(ulong VersionHash)
        {
            return new DataRowLocker(user, "sachkonto", "SachKontoID", ID, VersionHash) { use_with_TryQueryEditmode = true };
        }

        /// <summary>
        /// Locks the row, then deletes its UStVA and USt assignments and the account itself in one
        /// transaction. An account that is already booked, and not new, raises an
        /// ApplicationException, which is swallowed here: the caller only sees Deleted stay false.
        /// Any other exception rolls back and is rethrown.
        /// </summary>
        public void Delete()
        {
            try
            {
                TryQueryEditmode();
                dbConn.BeginTransaction();
                // The booking check runs after the lock and inside the transaction, so it sees the
                // state in which the delete happens.
                if (KontoBebucht && !isnew)
                    throw new ApplicationException(Sprachtools.Translate("Das Konto kann nicht gelöscht werden, da es bereits bebucht ist."));
                dbConn.nonquery("DELETE FROM ustkontozuordnung WHERE SKID=" + kontoID);
                dbConn.nonquery("DELETE FROM ustvakontozuordnung WHERE SKID=" + kontoID);
                dbConn.nonquery("DELETE FROM sachkonto WHERE SachKontoID=" + kontoID);
                dbConn.Commit();
                deleted = true;
            }
            catch (ApplicationException)
            {
                dbConn.Rollback();
                deleted = false;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                deleted = false;
                throw ex;
            }
            finally
            {
                // Runs on every path, including after a successful delete, and is what releases
                // the edit lock taken at the start.
                Save_and_LeaveEditmode();
            }
        }

        /// <summary>
        /// May return null when no multi-row locker has been created or assigned yet.
        /// </summary>
        public IMultiRowLocker GetMultiRowLocker()
        {
            return mrl_psk;
        }

        /// <summary>
        /// Reserves the next SachKontoID, takes the next free number in the active chart and
        /// inserts a minimal row with number, year and chart. Jahr comes from the database server's
        /// date, not the client clock. Only after the row exists can the lock be created and edit
        /// mode requested, because QueryEditmode reloads the row by ID.
        /// </summary>
        public void InsertNew()
        {
            modified = true;
            kontoID = dbConn.NextAvailableID("sachkonto", "SachKontoID");
            skrNummer = FiBuParameter.GetFibuParameter().SKR.ID;
            jahr = User.Current.Datenbankverbindung.GetDate().Year;
            kontoNr = new LaufendeNummer(dbConn, false, "sachkonto", "Nummer", "SKRNummer=" + skrNummer, false);
            dbConn.InsertValues("sachkonto",
                                new Parameter("SachKontoID", kontoID),
                                new Parameter("Nummer", kontoNr.Nummer),
                                new Parameter("Jahr", Jahr),
                                new Parameter("SKRNummer", skrNummer));
            isnew = true;
            iscopy = false;
            rowVersionInfo = CreateRowVersionInfo();
            QueryEditmode();
        }

        /// <summary>
        /// Derives the account class from the first digit of the number. With the Colombian chart
        /// that digit is always used; otherwise Kontonummern.ID serves as the digit count, and
        /// shorter numbers get class 0. For example, with 4 digits the limit is 10^3 = 1000, so 815
        /// gives class 0 and 4711 gives class 4.
        /// </summary>
        private void KontenklasseErmitteln()
        {
            try
            {
                if (FiBuParameter.GetFibuParameter().SKRKolumbienEingestellt)
                    kontoKlasse = int.Parse(kontoNr.Nummer.Substring(0, 1));
                else
                {
                    var stellen = FiBuParameter.GetFibuParameter().Kontonummern.ID;
                    if (int.Parse(kontoNr.Nummer) < Math.Pow(10, stellen - 1))
                        kontoKlasse = 0;
                    else
                        kontoKlasse = int.Parse(kontoNr.Nummer.Substring(0, 1));
                }
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }

        /// <summary>
        /// With the multi-row locker, it only acts on a locker this object created and that is in
        /// edit mode; otherwise it leaves the row lock directly.
        /// </summary>
        public void LeaveEditmode()
        {
            if (MRL_Base.MRLVerwenden)
            {
                if (mrl_psk_selfcreated && mrl_psk.Editiermodus)
                {
                    mrl_psk.LeaveEditMode();
                    rowVersionInfo.SetTempEditiermodus(false);  /* Editiermodus kurzzeitig zurückstellen, da nächste Speichervorgang nicht durchgeführt wird */
                }
            }
            else
                rowVersionInfo.LeaveEditmode();
        }

        /// <summary>
        /// Used by Save_and_LeaveEditmode: before the multi-row locker is left, it applies the
        /// version change that Save(false) skipped, passing rviModify through to
        /// rowVersionInfo.Modify.
        /// </summary>
        private void LeaveEditmode(bool rviModify)
        {
            if (MRL_Base.MRLVerwenden)
            {
                if (mrl_psk_selfcreated && mrl_psk.Editiermodus)
                {
                    rowVersionInfo.Modify(rviModify);
                    rowVersionInfo.SetTempEditiermodus(false);   /* Editiermodus kurzzeitig zurückstellen, da nächster Speichervorgang nicht durchgeführt wird */
                    mrl_psk.LeaveEditMode();
                }
            }
            else
                rowVersionInfo.LeaveEditmode();
        }

        private void Load(bool idgegeben)
        {
            // One query supplies the account columns plus the display numbers of its four
            // balance-sheet positions, BWA position and P&L position. The LEFT JOINs keep the
            // account when a position is missing, and the Nullsafe getters turn such gaps into 0
            // or an empty value.
            var sqlQuery = "SELECT " + dbConn.Functions.SQL_Cache.ExpressionString + " s.*,"
            + " b1.Nummer AS Bilanz1NR,"
            + " b2.Nummer AS Bilanz2NR,"
            + " b3.Nummer AS Bilanz3NR,"
            + " b4.Nummer AS Bilanz4NR,"
            + " ba.Nummer AS BWANR,"
            + " gu.GuVPosition AS GuVNR"
            + " FROM sachkonto s"
            + " LEFT JOIN bilanzaufbau b1 ON b1.BilanzpositionID=s.Bilanz1"
            + " LEFT JOIN bilanzaufbau b2 ON b2.BilanzpositionID=s.Bilanz2"
            + " LEFT JOIN bilanzaufbau b3 ON b3.BilanzpositionID=s.Bilanz3"
            + " LEFT JOIN bilanzaufbau b4 ON b4.BilanzpositionID=s.Bilanz4"
            + " LEFT JOIN bwaaufbau ba ON ba.BWApositionID=s.BWA"
            + " LEFT JOIN guvpositionen gu ON gu.GuVPositionID=s.GuV ";
            // Loading by ID throws when the row is missing. Loading by number only considers
            // top-level accounts, those without SubSachKontoID, of the given chart.
            if (idgegeben)
                using (IDataReaderEx dr = dbConn.getResultReaderEx(sqlQuery + " WHERE SachKontoID=" + kontoID))
                {
                    if (!dr.Read())
                        throw new ApplicationException(Sprachtools.Translate("Das Konto wurde nicht gefunden."));
                    kontoNr = new LaufendeNummer(dr.GetString("Nummer"));
                    bezeichnung = dr.GetString("aBezeichnung");
                    funktion = KontoFunktion.GetByID(dr.GetInt32("eFunktion"));
                    kassekonto = dr.GetBoolean("bKassekonto");
                    automatikkonto = dr.GetBoolean("bDatevAutomatikkonto");
                    saldoübernahme = dr.GetBoolean("bSaldouebernahme");
                    opKonto = dr.GetBoolean("bOPKonto");
                    kSTRechnung = dr.GetBoolean("bKST");
                    sperre = dr.GetBoolean("bSperre");
                    datevsperre = dr.GetBoolean("bDatevsperre");
                    folgebuchung = dr.GetBoolean("bFolgebuchung");
                    mwStKontoID = dr.GetNullsafeInt("FolgeMwStSachKontoID");
                    vstKontoID = dr.GetNullsafeInt("FolgeVStSachKontoID");
                    uStVA = dr.GetBoolean("bUstVA");
                    steuerschlüsselID = dr.GetNullsafeInt("StSchl");
                    bilanz1ID = dr.GetNullsafeInt("Bilanz1");
                    bilanz2ID = dr.GetNullsafeInt("Bilanz2");
                    bilanz3ID = dr.GetNullsafeInt("Bilanz3");
                    bilanz4ID = dr.GetNullsafeInt("Bilanz4");
                    guvID = dr.GetNullsafeInt("GuV");
                    bwaID = dr.GetNullsafeInt("BWA");
                    bilanz1 = dr.GetNullsafeString("Bilanz1NR");
                    bilanz2 = dr.GetNullsafeString("Bilanz2NR");
                    bilanz3 = dr.GetNullsafeString("Bilanz3NR");
                    bilanz4 = dr.GetNullsafeString("Bilanz4NR");
                    bwa = dr.GetNullsafeString("BWANR");
                    guv = dr.GetNullsafeString("GuVNR");
                    kategorieID = dr.GetNullsafeInt("KategorieID");
                    // With the Colombian chart the class is always recomputed from the first digit
                    // instead of taken from the stored KontoKlasse column.
                    if (FibuParam.SKRKolumbienEingestellt)
                        kontoKlasse = Int32.Parse(kontoNr.Nummer.Substring(0, 1));
                    else
                        kontoKlasse = dr.GetInt32("KontoKlasse");
                    skrNummer = dr.GetInt32("SKRNummer");
                    base.Load(dr);
                    umsatzSoll2VorJahr = dr.GetDecimal("fpUmsatzSoll2VorJahr");
                    umsatzHaben2VorJahr = dr.GetDecimal("fpUmsatzHaben2VorJahr");
                    vortragBase = dr.GetDecimal("fpVortrag");
                    vortrag2VorJahr = dr.GetDecimal("fpVortrag2Vorjahr");
                    vortragVorJahrBase = dr.GetDecimal("fpVortragVorjahr");
                    planMonatBase = dr.GetDecimal("fpPlanMonat");
                    planJahrBase = dr.GetDecimal("fpPlanJahr");
                    jahr = dr.GetInt32("Jahr");
                    subsachkontoid = dr.GetNullsafeInt("SubSachKontoID");
                    rowVersionInfo = CreateRowVersionInfo((ulong)dr.GetInt64("VersionHash"));
                    // Every successful load ends with ResetDiff, so Reload and the reload inside
                    // QueryEditmodeOrg discard unsaved plan and carry-forward changes.
                    ResetDiff();
                }
            else
                using (IDataReaderEx dr = dbConn.getResultReaderEx(sqlQuery
                                                                 + " WHERE s.Nummer=" + nummer + " AND s.SKRNummer="
                                                                 + skrNummer + " AND SubSachKontoID IS NULL"))
                {
                    if (!dr.Read())
                    {
                        // No account under this number: the object keeps a reserved ID, number 1
                        // and class 1, and gets no rowVersionInfo, so it has to be written with
                        // Saveohneupdate rather than Save.
                        Kontoexistiert = false;
                        kontoID = dbConn.NextAvailableID("sachkonto", "SachKontoID");
                        KontoNr = 1;
                        kontoKlasse = KontoNr;
                    }
                    else
                    {
                        Kontoexistiert = true;
                        kontoID = dr.GetNullsafeInt("SachKontoID");
                        kontoNr = new LaufendeNummer(dr.GetString("Nummer"));
                        bezeichnung = dr.GetString("aBezeichnung");
                        funktion = KontoFunktion.GetByID(dr.GetInt32("eFunktion"));
                        kassekonto = dr.GetBoolean("bKassekonto");
                        automatikkonto = dr.GetBoolean("bDatevAutomatikkonto");
                        saldoübernahme = dr.GetBoolean("bSaldouebernahme");
                        opKonto = dr.GetBoolean("bOPKonto");
                        kSTRechnung = dr.GetBoolean("bKST");
                        sperre = dr.GetBoolean("bSperre");
                        datevsperre = dr.GetBoolean("bDatevsperre");
                        folgebuchung = dr.GetBoolean("bFolgebuchung");
                        mwStKontoID = dr.GetNullsafeInt("FolgeMwStSachKontoID");
                        vstKontoID = dr.GetNullsafeInt("FolgeVStSachKontoID");
                        uStVA = dr.GetBoolean("bUstVA");
                        steuerschlüsselID = dr.GetNullsafeInt("StSchl");
                        bilanz1ID = dr.GetNullsafeInt("Bilanz1");
                        bilanz2ID = dr.GetNullsafeInt("Bilanz2");
                        bilanz3ID = dr.GetNullsafeInt("Bilanz3");
                        bilanz4ID = dr.GetNullsafeInt("Bilanz4");
                        bwaID = dr.GetNullsafeInt("BWA");
                        guvID = dr.GetNullsafeInt("GuV");
                        bilanz1 = dr.GetNullsafeString("Bilanz1NR");
                        bilanz2 = dr.GetNullsafeString("Bilanz2NR");
                        bilanz3 = dr.GetNullsafeString("Bilanz3NR");
                        bilanz4 = dr.GetNullsafeString("Bilanz4NR");
                        bwa = dr.GetNullsafeString("BWANR");
                        guv = dr.GetNullsafeString("GuVNR");
                        kategorieID = dr.GetNullsafeInt("KategorieID");
                        if (FibuParam.SKRKolumbienEingestellt)
                            kontoKlasse = Int32.Parse(kontoNr.Nummer.Substring(0, 1));
                        else
                            kontoKlasse = dr.GetInt32("KontoKlasse");
                        skrNummer = dr.GetInt32("SKRNummer");
                        base.Load(dr);
                        umsatzSoll2VorJahr = dr.GetDecimal("fpUmsatzSoll2VorJahr");
                        umsatzHaben2VorJahr = dr.GetDecimal("fpUmsatzHaben2VorJahr");
                        vortragBase = dr.GetDecimal("fpVortrag");
                        vortrag2VorJahr = dr.GetDecimal("fpVortrag2Vorjahr");
                        vortragVorJahrBase = dr.GetDecimal("fpVortragVorjahr");
                        planMonatBase = dr.GetDecimal("fpPlanMonat");
                        planJahrBase = dr.GetDecimal("fpPlanJahr");
                        jahr = dr.GetInt32("Jahr");
                        subsachkontoid = dr.GetNullsafeInt("SubSachKontoID");
                        rowVersionInfo = CreateRowVersionInfo((ulong)dr.GetInt64("VersionHash"));
                        ResetDiff();
                    }
                }
        }

        /// <summary>
        /// With the multi-row locker, the first call builds an MRL_Person_Sachkonto, registers this
        /// account in it under its ID and requests edit mode; the return value is then always
        /// false. Otherwise it delegates to TryQueryEditmode, which retries while another user
        /// holds the lock.
        /// </summary>
        public bool QueryEditmode()
        {
            if (MRL_Base.MRLVerwenden)
            {
                if (mrl_psk is null)
                {
                    mrl_psk_selfcreated = true;
                    mrl_psk = new MRL_Person_Sachkonto(user);
                    /* die Person später später kurz vor dem Speichern zuweisen */
                    Dictionary<int, ILockableDatensatz3> lkd_psk_dic = new Dictionary<int, ILockableDatensatz3>();
                    lkd_psk_dic.Add(this.ID, this);
                    mrl_psk.Init(null, lkd_psk_dic);
                }

                if (mrl_psk_selfcreated)
                    mrl_psk.QueryEditMode();

                return false;
            }
            else
                return TryQueryEditmode();
        }

        /// <summary>
        /// When the row lock is granted, the row is reloaded, so the following changes start from
        /// the current database values. A refused lock becomes an ApplicationException that keeps
        /// the EditmodeFailedException as InnerException; TryQueryEditmode looks for exactly that
        /// type to decide whether to retry.
        /// </summary>
        private bool QueryEditmodeOrg()
        {
            try
            {
                if (rowVersionInfo.QueryEditmode())
                {
                    Load(true);
                    return true;
                }
                else
                    return false;
            }
            catch (EditmodeFailedException ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Das Sachkonto {0}{1} kann nicht bearbeitet werden, da es bereits von {2} bearbeitet wird.", Sprachtools.TranslateDom(Domain.Fibu, "S"), kontoNr, ex.User.VollName), ex);
            }
        }

        /// <summary>
        /// A new account's row is deleted; for an existing one only the modified flag is cleared,
        /// and the in-memory values are not reloaded.
        /// </summary>
        public void Reject()
        {
            if (isnew)
                Delete();
            modified = false;
        }

        public void Reload()
        {
            Load(true);
        }

        /// <summary>
        /// Clears the four pending differences so the properties equal their loaded base values
        /// again.
        /// </summary>
        private void ResetDiff()
        {
            planMonatDiff = 0;
            planJahrDiff = 0;
            vortragDiff = 0;
            vortragVorJahrDiff = 0;
        }

        /// <summary>
        /// Posts a carry-forward amount. An amount of 0 does nothing and a locked period throws.
        /// Soll lowers Vortrag and Haben raises it, in line with the Haben-positive balance: a
        /// Vortrag of 200 with a Soll posting of 50 becomes 150. Saving and unlocking happen in the
        /// finally block.
        /// </summary>
        public void SaldenvortragBuchen(decimal Betrag, KontoSeite KontoSeite, BuchungPeriode BuchPeriode)
        {
            if (Betrag == 0)
                return;
            if (BuchPeriode.Gesperrt)
                throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ({0}.{1}) ist bereits abgeschlossen.\r\n(#2#,"
                 + " Betrag: {2}, Kontoseite {3})", BuchPeriode.Monat, BuchPeriode.Jahr, Betrag, KontoSeite.Bezeichnung));
            try
            {
                TryQueryEditmode();
                if (KontoSeite == KontoSeite.Soll)
                    Vortrag -= Betrag;
                else
                    Vortrag += Betrag;
            }
            catch
            {
                throw;
            }
            finally
            {
                Save_and_LeaveEditmode();
            }
        }

        /// <summary>
        /// Reverses a carry-forward with a lock of its own.
        /// </summary>
        public void SaldenvortragLöschen(decimal Betrag, KontoSeite KontoSeite, BuchungPeriode BuchPeriode)
        {
            SaldenvortragLöschen(Betrag, KontoSeite, BuchPeriode, false);
        }

        /// <summary>
        /// Undoes SaldenvortragBuchen with the signs swapped. With RowLockerIstSchonAktiv the
        /// caller already holds the lock: the method then saves with Save(), which bumps the
        /// version, and keeps the lock; otherwise it takes the lock and releases it itself.
        /// </summary>
        public void SaldenvortragLöschen(decimal Betrag, KontoSeite KontoSeite, BuchungPeriode BuchPeriode, bool RowLockerIstSchonAktiv)
        {
            if (Betrag == 0)
                return;
            if (BuchPeriode.Gesperrt)
                throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ({0}.{1}) ist bereits abgeschlossen.\r\n(#5#,"
                 + " Betrag: {2}, Kontoseite {3})", BuchPeriode.Monat, BuchPeriode.Jahr, Betrag, KontoSeite.Bezeichnung));
            try
            {
                if (!RowLockerIstSchonAktiv)
                    TryQueryEditmode();   /* wenn Editiermodus schon an ist bleibt er so */
                if (KontoSeite == KontoSeite.Soll)
                    Vortrag += Betrag;
                else
                    Vortrag -= Betrag;
                if (RowLockerIstSchonAktiv)
                    Save();
            }
            catch
            {
                throw;
            }
            finally
            {
                if (!RowLockerIstSchonAktiv)
                    Save_and_LeaveEditmode();
            }
        }

        /// <summary>
        /// Posts to the previous year's carry-forward with the same signs as SaldenvortragBuchen;
        /// Save writes the change as an increment to fpVortragVorJahr.
        /// </summary>
        public void SaldenvortragVorjahrBuchen(decimal Betrag, KontoSeite KontoSeite, BuchungPeriode BuchPeriode)
        {
            if (Betrag == 0)
                return;
            if (BuchPeriode.Gesperrt)
                throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ({0}.{1}) ist bereits abgeschlossen.\r\n(#3#,"
                 + " Betrag: {2}, Kontoseite {3})", BuchPeriode.Monat, BuchPeriode.Jahr, Betrag, KontoSeite.Bezeichnung));
            try
            {
                TryQueryEditmode();
                if (KontoSeite == KontoSeite.Soll)
                    VortragVorJahr -= Betrag;
                else
                    VortragVorJahr += Betrag;
            }
            catch
            {
                throw;
            }
            finally
            {
                Save_and_LeaveEditmode();
            }
        }

        /// <summary>
        /// Reverses SaldenvortragVorjahrBuchen: Soll raises VortragVorJahr and Haben lowers it.
        /// </summary>
        public void SaldenvortragVorjahrLöschen(decimal Betrag, KontoSeite KontoSeite, BuchungPeriode BuchPeriode)
        {
            if (Betrag == 0)
                return;
            if (BuchPeriode.Gesperrt)
                throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ({0}.{1}) ist bereits abgeschlossen.\r\n(#6#,"
                 + " Betrag: {2}, Kontoseite {3})", BuchPeriode.Monat, BuchPeriode.Jahr, Betrag, KontoSeite.Bezeichnung));
            try
            {
                TryQueryEditmode();
                if (KontoSeite == KontoSeite.Soll)
                    VortragVorJahr += Betrag;
                else
                    VortragVorJahr -= Betrag;
            }
            catch
            {
                throw;
            }
            finally
            {
                Save_and_LeaveEditmode();
            }
        }

        /// <summary>
        /// Saves while staying in edit mode; Save(true) bumps the row version inside the
        /// transaction.
        /// </summary>
        public void Save()
        {
            Save(true);
        }

        /// <summary>
        /// Writes in one transaction: an optional version bump, then the recomputed account class,
        /// then an absolute UPDATE of master data and selected amounts, then an incremental UPDATE
        /// built from the pending differences and base.PreSave. The new/copy/modified flags are
        /// cleared only after the commit; on failure the transaction is rolled back and the flags
        /// stay unchanged.
        /// </summary>
        private void Save(bool RviModify)
        {
            try
            {
                dbConn.BeginTransaction();
                if (RviModify)
                    rowVersionInfo.Modify();
                KontenklasseErmitteln();
                dbConn.UpdateValues("sachkonto", "SachKontoID=" + kontoID,
                                    new Parameter("Nummer", kontoNr),
                                    new Parameter("SKRNummer", skrNummer),
                                    new Parameter("aBezeichnung", Bezeichnung),
                                    new Parameter("eFunktion", Funktion),
                                    new Parameter("bSperre", Sperre),
                                    new Parameter("bDatevsperre", datevsperre),
                                    new Parameter("bFolgebuchung", folgebuchung),
                                    new Parameter("FolgeVStSachKontoID", DB_Connection.NullsafeInt(vstKontoID)),
                                    new Parameter("FolgeMwStSachKontoID", DB_Connection.NullsafeInt(mwStKontoID)),
                                    new Parameter("bKassekonto", Kassekonto),
                                    new Parameter("bOPKonto", OPKonto),
                                    new Parameter("bSaldouebernahme", Saldoübernahme),
                                    new Parameter("bKST", KSTRechnung),
                                    new Parameter("BWA", DB_Connection.NullsafeInt(BWAID)),
                                    new Parameter("Bilanz1", DB_Connection.NullsafeInt(bilanz1ID)),
                                    new Parameter("Bilanz2", DB_Connection.NullsafeInt(bilanz2ID)),
                                    new Parameter("Bilanz3", DB_Connection.NullsafeInt(bilanz3ID)),
                                    new Parameter("Bilanz4", DB_Connection.NullsafeInt(bilanz4ID)),
                                    new Parameter("StSchl", Steuerschlüssel),
                                    new Parameter("GuV", DB_Connection.NullsafeInt(GuVID)),
                                    new Parameter("KategorieID", DB_Connection.NullsafeInt(KategorieID)),
                                    new Parameter("bUStVA", UStVA),
                                    new Parameter("bDatevAutomatikkonto", Automatikkonto),
                                    new Parameter("KontoKlasse", KontoKlasse),
                                    new Parameter("fpUmsatzSoll2VorJahr", UmsatzSoll2VorJahr),
                                    new Parameter("fpUmsatzHaben2VorJahr", UmsatzHaben2VorJahr),
                                    new Parameter("fpVortrag", Vortrag),
                                    new Parameter("fpVortrag2VorJahr", Vortrag2VorJahr),
                                    new Parameter("Jahr", Jahr),
                                    new Parameter("SubSachKontoID", DB_Connection.NullsafeInt(Subsachkontoid))
                                    );

                // Each nonzero difference appends a fragment such as
                // fpPlanJahr=fpPlanJahr+<difference> ending in a comma; a difference of 0 adds
                // nothing to the statement.
                var sqlUpdate = new StringBuilder();
                var UpdateFormat = "\r\n {0}={0}+{1},";
                if (vortragVorJahrDiff != 0)
                    sqlUpdate.AppendFormat(UpdateFormat, "fpVortragVorJahr", vortragVorJahrDiff.ValueToDBValue());
                if (planMonatDiff != 0)
                    sqlUpdate.AppendFormat(UpdateFormat, "fpPlanMonat", planMonatDiff.ValueToDBValue());
                if (planJahrDiff != 0)
                    sqlUpdate.AppendFormat(UpdateFormat, "fpPlanJahr", planJahrDiff.ValueToDBValue());

                // base.PreSave gets the builder by ref and may append to it, so the length check
                // after it decides whether an incremental UPDATE is sent at all.
                base.PreSave(ref sqlUpdate);
                if (sqlUpdate.Length > 0)
                {
                    sqlUpdate.Insert(0, "UPDATE sachkonto SET");
                    sqlUpdate.Length--;    //Komma am Schluss entfernen
                    dbConn.nonquery(sqlUpdate.Append("\r\n" + " WHERE SachKontoID=" + kontoID).ToString());
                }

                dbConn.Commit();
                // Runs only after a successful commit.
                base.PostSave();
                isnew = false;
                iscopy = false;
                modified = false;
            }
            catch (ZephirDuplicateEntryException)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten!"));
            }
            catch
            {
                dbConn.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Save(false) writes the data without a version bump; the bump then happens exactly once
        /// while leaving edit mode, through LeaveEditmode(true) or Modify_and_LeaveEditmode.
        /// </summary>
        public void Save_and_LeaveEditmode()
        {
            Save(false);    /*  rvi.Modify() kommt im LeaveEditmode() */
            if (MRL_Base.MRLVerwenden)
                LeaveEditmode(true);
            else
                rowVersionInfo.Modify_and_LeaveEditmode();
        }

        /// <summary>
        /// INSERTs a complete row under the current kontoID instead of updating one. That fits
        /// objects that have no row yet, such as the SKRupdate copy or a failed lookup by number,
        /// and it uses no lock. fpPlanMonat, fpPlanJahr and fpVortragVorJahr are not among the
        /// columns written.
        /// </summary>
        public void Saveohneupdate()
        {
            try
            {
                dbConn.BeginTransaction();
                KontenklasseErmitteln();
                var para = new Parameter[]{
                                    new Parameter("SachKontoID", kontoID),
                                    new Parameter("Nummer", kontoNr),
                                    new Parameter("aBezeichnung", Bezeichnung),
                                    new Parameter("eFunktion", Funktion),
                                    new Parameter("bSperre", Sperre),
                                    new Parameter("bDatevsperre", datevsperre),
                                    new Parameter("bFolgebuchung", folgebuchung),
                                    new Parameter("FolgeVStSachKontoID", DB_Connection.NullsafeInt(vstKontoID)),
                                    new Parameter("FolgeMwStSachKontoID", DB_Connection.NullsafeInt(mwStKontoID)),
                                    new Parameter("bKassekonto", Kassekonto),
                                    new Parameter("bOPKonto", OPKonto),
                                    new Parameter("bSaldouebernahme", Saldoübernahme),
                                    new Parameter("bKST", KSTRechnung),
                                    new Parameter("BWA", DB_Connection.NullsafeInt(BWAID)),
                                    new Parameter("Bilanz1", DB_Connection.NullsafeInt(Bilanz1ID)),
                                    new Parameter("Bilanz2", DB_Connection.NullsafeInt(Bilanz2ID)),
                                    new Parameter("Bilanz3", DB_Connection.NullsafeInt(Bilanz3ID)),
                                    new Parameter("Bilanz4", DB_Connection.NullsafeInt(Bilanz4ID)),
                                    new Parameter("StSchl", Steuerschlüssel),
                                    new Parameter("GuV", DB_Connection.NullsafeInt(GuVID)),
                                    new Parameter("KategorieID", DB_Connection.NullsafeInt(KategorieID)),
                                    new Parameter("bUStVA", UStVA),
                                    new Parameter("bDatevAutomatikkonto", Automatikkonto),
                                    new Parameter("KontoKlasse", KontoKlasse),
                                    new Parameter("fpUmsatzSoll2VorJahr", UmsatzSoll2VorJahr),
                                    new Parameter("fpUmsatzHaben2VorJahr", UmsatzHaben2VorJahr),
                                    new Parameter("fpVortrag", Vortrag),
                                    new Parameter("fpVortrag2VorJahr", Vortrag2VorJahr),
                                    new Parameter("SKRNummer", SKRNummer),
                                    new Parameter("Jahr", Jahr),
                                    new Parameter("SubSachKontoID", DB_Connection.NullsafeInt(Subsachkontoid))
                                    };
                dbConn.InsertValues("sachkonto", para);
                dbConn.Commit();
                isnew = false;
                iscopy = false;
                modified = false;
            }
            catch (ZephirDuplicateEntryException)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Speichern der Nummer aufgetreten!"));
            }
            catch
            {
                dbConn.Rollback();
                throw;
            }
        }

        public void SetModified()
        {
            modified = true;
        }

        public void SetMultiRowLocker(IMultiRowLocker MRL)
        {
            // The as-cast yields null for any other locker type; a locker set here never counts as
            // self-created.
            mrl_psk = MRL as MRL_Person_Sachkonto;
        }

        public void SetTempEditiermodus(bool Value)
        {
            rowVersionInfo.SetTempEditiermodus(Value);
        }

        public void SetTempEditiermodus(bool Value, int Version)
        {
            rowVersionInfo.SetTempEditiermodus(Value, Version);
        }

        public override string ToString()
        {
            return KontoNr.ToString();
        }

        /// <summary>
        /// Without the multi-row locker it retries while another user holds the row lock: a retry
        /// every 500 ms while the attempt count stays below 80. The 80th refusal, after 79 pauses
        /// or about 39.5 seconds, opens a Retry/Cancel dialog; Retry starts a new round from zero,
        /// and Cancel rethrows. Other ApplicationExceptions are rethrown at once. The calling
        /// thread blocks during the pauses.
        /// </summary>
        public bool TryQueryEditmode()
        {
            if (MRL_Base.MRLVerwenden)
                return QueryEditmode();
            else
            {
                int cnt = 0;
                bool ret;
                while (true)
                {
                    try
                    {
                        ret = QueryEditmodeOrg();
                    }
                    catch (ApplicationException ex)
                    {
                        if (ex.InnerException is EditmodeFailedException)
                        {
                            if (++cnt < 80)  /* 40sec */
                            {
                                Thread.Sleep(500);
                                continue;
                            }
                            if (MessageBox.Show(ZephirBaseForm4.MainWindow, ex.Message + "\r\n\r\n" +
                                            "Sie können nun den Besitzer der Datensatzsperre darum bitten,\r\n" +
                                            "diesen Datensatz freizugeben (Bearbeiten-Modus verlassen).\r\n\r\n" +
                                            "Um danach den Vorgang fortzusetzen <Wiederholen> wählen, ansonsten  <Abbrechen>.", "Datensatzsperre verweigert", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question) == DialogResult.Retry)
                            {
                                cnt = 0;
                                continue;
                            }
                        }
                        throw ex;
                    }
                    break;
                }
                return ret;
            }
        }

        /// <summary>
        /// Posts a turnover amount to the matching buckets, then saves and unlocks in finally. For
        /// a locked period it only shows a message and still posts. A current-period Soll of 100
        /// raises UmsatzSollAktPeriode and UmsatzSollJahr by 100 each, so SaldoAktuell drops by
        /// 100.
        /// </summary>
        public void UmsatzBuchen(decimal Betrag, KontoSeite KontoSeite, BuchungPeriode BuchPeriode)
        {
            if (Betrag == 0)
                return;
            if (BuchPeriode.Gesperrt)
                Kostenstelle.Kostenstelle.MeldungUmsätzeAusgeben(Sprachtools.Translate("Die Buchungsperiode ({0}.{1}) ist bereits abgeschlossen.\r\n(#1#,"
                 + " Betrag: {2}, Kontoseite {3})", BuchPeriode.Monat, BuchPeriode.Jahr, Betrag, KontoSeite.Bezeichnung));
            // Blocks later postings to carry-forward accounts (Saldoübernahme or Sammelkonto) for
            // periods without status when automatic balance posting is off. If the fiscal year
            // starts in year Y, periods of Y−1 and Y pass, and older years pass only with a
            // provisional close; all others throw.
            if (!FiBuParameter.BuchenmitSaldenAutomatikmöglich
             && BuchPeriode.PeriodeStatus == BPStatus.Kein)
                if (Saldoübernahme || Funktion.ID == KontoFunktion.Sammelkonto.ID)
                    if (FibuParam.DateBeginnJahr.Year - 1 != BuchPeriode.Jahr) //Vorbereiten zum Abschluss Vorjahr
                        if (FibuParam.DateBeginnJahr.Year != BuchPeriode.Jahr
                         && BuchPeriode.Jahresabschluss != Jahresabschluss.Vorläufig)
                            throw new ApplicationException(Sprachtools.Translate("Das nachträgliche Buchen auf Sachkonten, welche einen Saldovortrag auslösen, ist nicht möglich."));
            try
            {
                TryQueryEditmode();
                // The period status is checked first, then a provisional close, then the year
                // type. Each matched case updates a period bucket together with its year total;
                // December postings of the previous year also go to the last-month bucket, and the
                // year before last changes Saldo2VorJahr directly. If no case matches, nothing
                // changes, but the save still runs.
                if (KontoSeite == KontoSeite.Soll)
                {
                    if (BuchPeriode.PeriodeStatus == BPStatus.Aktuell)
                    {
                        UmsatzSollAktPeriode += Betrag;
                        UmsatzSollJahr += Betrag;
                    }
                    else if (BuchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                    {
                        UmsatzSollFolgePeriode += Betrag;
                        UmsatzSollJahr += Betrag;
                    }
                    else if (BuchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                    {
                        UmsatzSollVorPeriode += Betrag;
                        UmsatzSollJahr += Betrag;
                    }
                    else if (BuchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                    {
                        UmsatzSollLMVorJahr += Betrag;
                        UmsatzSollVorJahr += Betrag;
                    }
                    else if (BuchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                    {
                        UmsatzSollVorJahr += Betrag;
                        if (BuchPeriode.Monat == 12)
                            UmsatzSollLMVorJahr += Betrag;
                    }
                    else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Vorjahr.ID)
                    {
                        UmsatzSollVorJahr += Betrag;
                        if (BuchPeriode.Monat == 12)
                            UmsatzSollLMVorJahr += Betrag;
                    }
                    else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Vorvorjahr.ID)
                    {
                        UmsatzSoll2VorJahr += Betrag;
                        Saldo2VorJahr -= Betrag;
                    }
                    else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Aktuell.ID)
                        UmsatzSollJahr += Betrag;
                }
                else
                {
                    if (BuchPeriode.PeriodeStatus == BPStatus.Aktuell)
                    {
                        UmsatzHabenAktPeriode += Betrag;
                        UmsatzHabenJahr += Betrag;
                    }
                    else if (BuchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                    {
                        UmsatzHabenFolgePeriode += Betrag;
                        UmsatzHabenJahr += Betrag;
                    }
                    else if (BuchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                    {
                        UmsatzHabenVorPeriode += Betrag;
                        UmsatzHabenJahr += Betrag;
                    }
                    else if (BuchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                    {
                        UmsatzHabenLMVorJahr += Betrag;
                        UmsatzHabenVorJahr += Betrag;
                    }
                    else if (BuchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                    {
                        UmsatzHabenVorJahr += Betrag;
                        if (BuchPeriode.Monat == 12)
                            UmsatzHabenLMVorJahr += Betrag;
                    }
                    else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Vorjahr.ID)
                    {
                        UmsatzHabenVorJahr += Betrag;
                        if (BuchPeriode.Monat == 12)
                            UmsatzHabenLMVorJahr += Betrag;
                    }
                    else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Vorvorjahr.ID)
                    {
                        UmsatzHaben2VorJahr += Betrag;
                        Saldo2VorJahr += Betrag;
                    }
                    else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Aktuell.ID)
                        UmsatzHabenJahr += Betrag;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                Save_and_LeaveEditmode();
            }
        }

        /// <summary>
        /// Mirrors UmsatzBuchen with every change negated, including the same period guard and a
        /// message instead of an exception for locked periods. For the year before last, removing a
        /// Soll amount raises Saldo2VorJahr and removing a Haben amount lowers it.
        /// </summary>
        public void UmsatzLöschen(decimal Betrag, KontoSeite KontoSeite, BuchungPeriode BuchPeriode)
        {
            if (Betrag == 0)
                return;
            if (BuchPeriode.Gesperrt)
                Kostenstelle.Kostenstelle.MeldungUmsätzeAusgeben(Sprachtools.Translate("Die Buchungsperiode ({0}.{1}) ist bereits abgeschlossen.\r\n(#4#,"
                 + " Betrag: {2}, Kontoseite {3})", BuchPeriode.Monat, BuchPeriode.Jahr, Betrag, KontoSeite.Bezeichnung));
            if (!FiBuParameter.BuchenmitSaldenAutomatikmöglich && BuchPeriode.PeriodeStatus == BPStatus.Kein)
                if (Saldoübernahme || Funktion.ID == KontoFunktion.Sammelkonto.ID)
                    if (FibuParam.DateBeginnJahr.Year - 1 != BuchPeriode.Jahr) //Vorbereiten zum Abschluss Vorjahr
                        if (FibuParam.DateBeginnJahr.Year != BuchPeriode.Jahr
                         && BuchPeriode.Jahresabschluss != Jahresabschluss.Vorläufig)
                            throw new ApplicationException(Sprachtools.Translate("Das nachträgliche Löschen von Buchungen von Sachkonten, welche einen Saldovortrag auslösen, ist nicht möglich."));
            try
            {
                TryQueryEditmode();
                if (KontoSeite == KontoSeite.Soll)
                {
                    if (BuchPeriode.PeriodeStatus == BPStatus.Aktuell)
                    {
                        UmsatzSollAktPeriode -= Betrag;
                        UmsatzSollJahr -= Betrag;
                    }
                    else if (BuchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                    {
                        UmsatzSollFolgePeriode -= Betrag;
                        UmsatzSollJahr -= Betrag;
                    }
                    else if (BuchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                    {
                        UmsatzSollVorPeriode -= Betrag;
                        UmsatzSollJahr -= Betrag;
                    }
                    else if (BuchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                    {
                        UmsatzSollLMVorJahr -= Betrag;
                        UmsatzSollVorJahr -= Betrag;
                    }
                    else if (BuchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                    {
                        UmsatzSollVorJahr -= Betrag;
                        if (BuchPeriode.Monat == 12)
                            UmsatzSollLMVorJahr -= Betrag;
                    }
                    else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Vorjahr.ID)
                    {
                        UmsatzSollVorJahr -= Betrag;
                        if (BuchPeriode.Monat == 12)
                            UmsatzSollLMVorJahr -= Betrag;
                    }
                    else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Vorvorjahr.ID)
                    {
                        UmsatzSoll2VorJahr -= Betrag;
                        Saldo2VorJahr += Betrag;
                    }
                    else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Aktuell.ID)
                        UmsatzSollJahr -= Betrag;
                }
                else
                {
                    if (BuchPeriode.PeriodeStatus == BPStatus.Aktuell)
                    {
                        UmsatzHabenAktPeriode -= Betrag;
                        UmsatzHabenJahr -= Betrag;
                    }
                    else if (BuchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                    {
                        UmsatzHabenFolgePeriode -= Betrag;
                        UmsatzHabenJahr -= Betrag;
                    }
                    else if (BuchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                    {
                        UmsatzHabenVorPeriode -= Betrag;
                        UmsatzHabenJahr -= Betrag;
                    }
                    else if (BuchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                    {
                        UmsatzHabenLMVorJahr -= Betrag;
                        UmsatzHabenVorJahr -= Betrag;
                    }
                    else if (BuchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                    {
                        UmsatzHabenVorJahr -= Betrag;
                        if (BuchPeriode.Monat == 12)
                            UmsatzHabenLMVorJahr -= Betrag;
                    }
                    else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Vorjahr.ID)
                    {
                        UmsatzHabenVorJahr -= Betrag;
                        if (BuchPeriode.Monat == 12)
                            UmsatzHabenLMVorJahr -= Betrag;
                    }
                    else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Vorvorjahr.ID)
                    {
                        UmsatzHaben2VorJahr -= Betrag;
                        Saldo2VorJahr -= Betrag;
                    }
                    else if (BuchPeriode.Geschäftsjahr.JahrTyp.ID == JahrTyp.Aktuell.ID)
                        UmsatzHabenJahr -= Betrag;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                Save_and_LeaveEditmode();
            }
        }

        /// <summary>
        /// Lists booked accounts with a number below 9000 in the active chart whose P&amp;L
        /// position and first two balance-sheet positions all point at no existing row. One match
        /// among the three is enough to pass. The result is empty when nothing is found; otherwise
        /// a header comes before the first entry.
        /// </summary>
        public static string AuswertungKonsistenzprüfung()
        {
            var dbConn = User.Current.Datenbankverbindung;
            ZephirDataTable zdt = new ZephirDataTable(dbConn, "SELECT DISTINCT(Konto),sk.aBezeichnung,GuV,Bilanz1,Bilanz2 FROM buchungsvorgang bv "
                                                            + "JOIN sachkonto sk ON sk.SachKontoID=bv.KontoID AND bv.eKontoArtKonto=" + KontoArt.Sachkonto.ID
                                                            + " WHERE sk.Nummer<9000 AND SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID
                                                            + " ORDER BY sk.Nummer");
            var ret = "";
            if (zdt.RowCount == 0)
                return ret;
            zdt.First();
            while (!zdt.EOF)
            {
                // Empty IDs are replaced by 0, so the = and IN conditions stay valid SQL when an
                // assignment is missing.
                var isconsistent = dbConn.getScalar(string.Format("SELECT (SELECT COUNT(*) FROM guvpositionen WHERE GuVPositionID={0}) "
                                                                + "+ (SELECT COUNT(*) FROM bilanzaufbau WHERE BilanzpositionID IN({1},{2})) AS Anzahl",
                                                                    string.IsNullOrEmpty(zdt.GetString("GuV")) ? "0" : zdt.GetString("GuV"),
                                                                    string.IsNullOrEmpty(zdt.GetString("Bilanz1")) ? "0" : zdt.GetString("Bilanz1"),
                                                                    string.IsNullOrEmpty(zdt.GetString("Bilanz2")) ? "0" : zdt.GetString("Bilanz2"))
                                                                );
                if (isconsistent == null || Convert.ToInt32(isconsistent) == 0)
                {
                    if (ret == "")
                        ret = "\n" + Sprachtools.Translate("GuV-/Bilanzposition nicht zugeordnet:") + "\n\n";
                    ret = ret + Sprachtools.Translate("Sachkonto:") + " " + zdt.GetInt32("Konto").ToString() + " " + zdt.GetString("aBezeichnung") + "\n";
                }
                zdt.Next();
            }

            return ret;
        }

        /// <summary>
        /// Same check for the BWA position and the first two balance-sheet positions. Missing
        /// values become IS NULL conditions instead of 0, and the entries have no "Sachkonto:"
        /// prefix.
        /// </summary>
        public static string BWAKonsistenzprüfung()
        {
            var dbConn = User.Current.Datenbankverbindung;
            ZephirDataTable zdt = new ZephirDataTable(dbConn, "SELECT DISTINCT(Konto),sk.aBezeichnung,BWA,Bilanz1,Bilanz2 FROM buchungsvorgang bv "
                                                            + "JOIN sachkonto sk ON sk.SachKontoID=bv.KontoID AND bv.eKontoArtKonto=" + KontoArt.Sachkonto.ID
                                                            + " WHERE sk.Nummer<9000 AND SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID
                                                            + " ORDER BY sk.Nummer");
            var ret = "";
            if (zdt.RowCount == 0)
                return ret;
            zdt.First();
            while (!zdt.EOF)
            {
                var isconsistent = dbConn.getScalar(string.Format("SELECT (SELECT COUNT(*) FROM bwaaufbau WHERE BWAPositionID {0}) "
                                                                + "+ (SELECT COUNT(*) FROM bilanzaufbau WHERE BilanzpositionID {1} OR BilanzpositionID {2}) AS Anzahl",
                                                                    string.IsNullOrEmpty(zdt.GetNullsafeString("BWA")) ? " IS NULL" : "=" + zdt.GetNullsafeString("BWA"),
                                                                    string.IsNullOrEmpty(zdt.GetNullsafeString("Bilanz1")) ? " IS NULL" : "=" + zdt.GetNullsafeString("Bilanz1"),
                                                                    string.IsNullOrEmpty(zdt.GetNullsafeString("Bilanz2")) ? " IS NULL" : "=" + zdt.GetNullsafeString("Bilanz2"))
                                                                );
                if (isconsistent == null || Convert.ToInt32(isconsistent) == 0)
                {
                    if (ret == "")
                        ret = "\n" + Sprachtools.Translate("BWA-/Bilanzposition nicht zugeordnet:") + "\n\n";
                    ret = ret + zdt.GetInt32("Konto").ToString() + " " + zdt.GetString("aBezeichnung") + "\n";
                }
                zdt.Next();
            }

            return ret;
        }

        /// <summary>
        /// Returns the top-level account with the smallest nonzero number in the active chart, or
        /// null when there is none; SachKontoLaden checks the chart again.
        /// </summary>
        public static SachKonto ErstesKonto()
        {
            var skr_ID = FiBuParameter.GetFibuParameter().SKR.ID;
            var ret = User.Current.Datenbankverbindung.getScalar("SELECT SachKontoID FROM sachkonto WHERE Nummer=(SELECT MIN(Nummer) FROM sachkonto WHERE Nummer<>0"
                                                                + " AND SKRNummer="
                                                                + skr_ID + " AND SubSachKontoID IS NULL)"
                                                                + " AND SKRNummer=" + skr_ID + " AND SubSachKontoID IS NULL");
            return (ret is null)
                 ? null
                 : SachKontoLaden(User.Current, Convert.ToInt32(ret));
        }

        /// <summary>
        /// Finds an account with follow-up posting switched on that a tax key uses as revenue
        /// account (Verkauf) or cost account. Its follow-up VAT or input-tax account must contain
        /// the rate in its name: a rate of 19 is formatted with "n0" and matched as "%19%".
        /// </summary>
        public static SachKonto KontoMitFolgekonten(decimal Steuersatz, bool Verkauf)
        {
            var skr_ID = FiBuParameter.GetFibuParameter().SKR.ID;
            var ret = User.Current.Datenbankverbindung.getScalar("SELECT s1.SachkontoID FROM steuerschluessel ss JOIN sachkonto s1 ON ss." + (Verkauf ? "Erloes" : "Kosten") + "konto = s1.sachkontoID "
                                                   + "JOIN sachkonto s2  ON s2.sachkontoID = s1.Folge" + (Verkauf ? "Mw" : "V") + "StSachkontoID "
                                                   + "WHERE s1.bFolgebuchung = 1 AND s1.Folge" + (Verkauf ? "Mw" : "V") + "StSachkontoID IS NOT NULL "
                                                   + "AND s2.aBezeichnung LIKE \"%" + Steuersatz.ToString("n0") + "%\" "
                                                   + "AND s1.SKRNummer = " + skr_ID);
            return (ret is null)
                 ? null
                 : SachKontoLaden(User.Current, Convert.ToInt32(ret));
        }

        /// <summary>
        /// Counterpart of ErstesKonto using the largest nonzero number.
        /// </summary>
        public static SachKonto LetztesKonto()
        {
            var skr_ID = FiBuParameter.GetFibuParameter().SKR.ID;
            var ret = User.Current.Datenbankverbindung.getScalar("SELECT SachKontoID FROM sachkonto WHERE Nummer=(SELECT MAX(Nummer) FROM sachkonto WHERE Nummer<>0"
                                                                   + " AND SKRNummer=" + skr_ID + " AND SubSachKontoID IS NULL)"
                                                                   + " AND SKRNummer=" + skr_ID + " AND SubSachKontoID IS NULL");
            return (ret is null)
                 ? null
                 : SachKontoLaden(User.Current, Convert.ToInt32(ret));
        }

        public static string KennzahlenKonsistenzprüfung()
        {
            var dbConn = User.Current.Datenbankverbindung;
            // Only booked accounts without a category are listed: 0, or NULL as Save writes 0.
            ZephirDataTable zdt = new ZephirDataTable(dbConn, "SELECT DISTINCT(Konto),sk.aBezeichnung,KategorieID FROM buchungsvorgang bv "
                                                            + "JOIN sachkonto sk ON sk.SachKontoID=bv.KontoID AND bv.eKontoArtKonto=" + KontoArt.Sachkonto.ID
                                                            + " WHERE IFNULL(KategorieID,0)=0 AND SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID
                                                            + " ORDER BY sk.Nummer");
            var ret = "";
            if (zdt.RowCount == 0)
                return ret;
            zdt.First();
            // No per-row check happens here: every row the query returns is listed, with the
            // header before the first one.
            while (!zdt.EOF)
            {
                if (ret == "")
                    ret = "\n" + Sprachtools.Translate("Kontenkategorie nicht zugeordnet:") + "\n\n";

                ret = ret + zdt.GetInt32("Konto").ToString() + " " + zdt.GetString("abezeichnung") + "\n";
                zdt.Next();
            }

            return ret;
        }

        /// <summary>
        /// Moves the period buckets of every account in the active chart one step: current becomes
        /// previous, next becomes current, and next is cleared. Each column is read before a later
        /// assignment in the list overwrites it, so reordering the assignments would move wrong
        /// values.
        /// </summary>
        public static void PeriodenAbschluss(User User, BuchungPeriode Periode)
        {
            try
            {
                User.Datenbankverbindung.nonquery("UPDATE sachkonto SET fpUmsatzSollVorPeriode=fpUmsatzSollAktPeriode, fpUmsatzHabenVorPeriode=fpUmsatzHabenAktPeriode,"
                + " fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode, fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode, fpUmsatzSollFolgePeriode=0, fpUmsatzHabenFolgePeriode=0"
                + " WHERE SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID);
            }
            catch (ApplicationException ex)
            {
                throw ex;
            }
        }

        public static void PeriodenUpdate(User User, BuchungPeriode Periode)
        {
        }

        /// <summary>
        /// Loads a top-level account by number in the active chart and throws with that number in
        /// the message when there is none.
        /// </summary>
        public static SachKonto SachKontoLaden(int NR)
        {
            var KontoID = User.Current.Datenbankverbindung.getScalar("SELECT SachKontoID FROM sachkonto WHERE Nummer=" + NR + " AND SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID + " AND SubSachKontoID IS NULL");
            if (KontoID is null)
                throw new ApplicationException(Sprachtools.Translate("Das Sachkonto mit der Nummer {0} konnte nicht gefunden werden.", NR));
            return new SachKonto(Convert.ToInt32(KontoID));
        }

        /// <summary>
        /// Accepts the ID only if it belongs to the active chart; otherwise the account number is
        /// read only for the error message. The account itself is loaded by the ID constructor,
        /// which uses User.Current's connection.
        /// </summary>
        public static SachKonto SachKontoLaden(User User, int ID)
        {
            var KontoID = User.Datenbankverbindung.getScalar("SELECT SachKontoID FROM sachkonto WHERE SachkontoID=" + ID + " AND SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID);
            if (KontoID is null)
            {
                KontoID = User.Datenbankverbindung.gettext("SELECT Nummer FROM sachkonto WHERE SachkontoID=" + ID);
                throw new ApplicationException(Sprachtools.Translate("Das Sachkonto mit der Nummer {0} konnte nicht gefunden werden.", KontoID));
            }
            return new SachKonto(Convert.ToInt32(KontoID));
        }

        /// <summary>
        /// Empties the monatsabschluss table; nothing is read back here.
        /// </summary>
        public static void SummenSaldenLaden()
        {
            User.Current.Datenbankverbindung.nonquery("TRUNCATE monatsabschluss");
        }

        /// <summary>
        /// This is the preliminary year-end close. Every account of the active chart is checked
        /// against its bookings, and then all turnover and carry-forward columns move one year back
        /// in a single UPDATE. Everything runs in one transaction. Any exception
        /// triggers the rollback here.
        /// </summary>
        public static void VorlJahresAbschluss(User User)
        {
            var dbConn = User.Datenbankverbindung;
            try
            {
                dbConn.BeginTransaction();
                var fibuParam = FiBuParameter.GetFibuParameter(User);
                // This condition fragment is appended to every per-account sum query. Year and
                // month are combined and restricted by one BETWEEN against the fiscal-year start and
                // end. Bookings with eHerkunft 4 are excluded here, just as in
                // AnzahlNichtVortragsbuchungenAktjahr.
                string SQL = " AND sk.SKRNummer=" + fibuParam.SKR.ID
                           + " AND bu.eHerkunft<>" + 4
                           + " AND bp.Jahr*100+bp.Monat BETWEEN " + (fibuParam.DateBeginnJahr.Year * 100 + fibuParam.DateBeginnJahr.Month)
                           + " AND " + (fibuParam.DateEndeJahr.Year * 100 + fibuParam.DateEndeJahr.Month)
                           + " GROUP BY bv.Konto";
                // The filter in bv.eKontoArtKonto makes sure only account-side postings of
                // general-ledger accounts are summed.
                string sk_id = KontoArt.Sachkonto.ID.ToString();
                foreach (object kto in dbConn.getSingleColumn_Raw("SELECT SachKontoID FROM sachkonto WHERE SKRNummer=" + fibuParam.SKR.ID))
                {
                    // Each account is loaded through the ID constructor, so its stored year totals
                    // can be compared with the summed bookings.
                    SachKonto     AktSachKonto = new SachKonto(Convert.ToInt32(kto));
                    using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT SUM(bv.fpUmsatzSoll) AS Soll,"
                                                                     + " SUM(bv.fpUmsatzHaben) AS Haben FROM sachkonto sk"
                                                                     + " LEFT JOIN buchungsvorgang bv ON"
                                                                     + " sk.SachKontoID=bv.KontoID AND bv.eKontoArtKonto=" + sk_id + " LEFT JOIN buchung bu ON bv.BuchungID=bu.BuchungID"
                                                                     + " LEFT JOIN buchungsperiode bp ON bp.PeriodeID=bu.PeriodeID"
                                                                     + " WHERE sk.SachKontoID=" + AktSachKonto.ID + SQL))
                    {
                        // An account without bookings in the range yields no row, because the
                        // WHERE filter on the joined period fails and GROUP BY leaves nothing; the
                        // else branch then treats both sums as 0.
                        if (dr.Read())
                        {
                            soll = dr.GetDecimal("Soll");
                            haben = dr.GetDecimal("Haben");
                            // A jahresabschluss row with the summed Soll and Haben is written only
                            // for accounts with turnover in the range.
                            if (soll != 0 || haben != 0)
                                dbConn.InsertValues_ID("jahresabschluss",
                                                       new Parameter("JahrID", fibuParam.JahrID),
                                                       new Parameter("SachKontoID", AktSachKonto.ID),
                                                       new Parameter("fpUmsatzSollFakt", soll),
                                                       new Parameter("fpUmsatzHabenFakt", haben));
                        }
                        else
                        {
                            soll = 0;
                            haben = 0;
                        }
                    }
                    // Compares after rounding to two decimals: 1000.004 stored against 1000.00
                    // summed passes, while 1000.01 fails and throws, which rolls back everything,
                    // including earlier jahresabschluss inserts.
                    if (Math.Round(AktSachKonto.UmsatzSollJahr, 2) != Math.Round(soll, 2)
                     || Math.Round(AktSachKonto.UmsatzHabenJahr, 2) != Math.Round(haben, 2))
                        throw new ApplicationException(
                            Sprachtools.Translate("Die Kennzahl Umsatz Soll ({0}) oder Umsatz Haben ({1}) Akt. Jahr im Sachkonto {2} {3} stimmt nicht mit den Summen (Soll: {4} Haben: {5}) der Buchungsvorgänge "
                             + "überein. Es wird dringend empfohlen den Vorgang abzubrechen und als Administrator im Menü Dienste die Sach- und Personenkonten zu validieren.",
                                AktSachKonto.UmsatzSollJahr, AktSachKonto.UmsatzHabenJahr, AktSachKonto.KontoNr, AktSachKonto.Bezeichnung, soll, haben)
                        );
                }
                // Shifts every account one year back: Vortrag becomes VortragVorJahr and is
                // cleared, and the previous-year turnover becomes the year total minus the next
                // period. For example, a Soll year total of 1000 with 200 in the next period gives
                // 800 for the previous year and leaves 200 as the new year and current period. As
                // in PeriodenAbschluss, each column is read before a later assignment overwrites
                // it.
                dbConn.nonquery("UPDATE sachkonto SET fpVortrag2VorJahr=fpVortragVorJahr, fpSaldo2VorJahr=fpVortragVorJahr+(fpUmsatzHabenVorJahr-fpUmsatzSollVorJahr),"
                                                    + " fpUmsatzSoll2VorJahr=fpUmsatzSollVorJahr, fpUmsatzHaben2VorJahr=fpUmsatzHabenVorJahr, fpVortragVorJahr=fpVortrag,"
                                                    + " fpVortrag=0, fpUmsatzSollVorJahr=fpUmsatzSollJahr-fpUmsatzSollFolgePeriode,"
                                                    + " fpUmsatzHabenVorJahr=fpUmsatzHabenJahr-fpUmsatzHabenFolgePeriode, fpUmsatzSollJahr=fpUmsatzSollFolgePeriode,"
                                                    + " fpUmsatzHabenJahr=fpUmsatzHabenFolgePeriode, fpUmsatzSollVorPeriode=0, fpUmsatzHabenVorPeriode=0,"
                                                    + " fpUmsatzSollLMVorjahr=fpUmsatzSollAktPeriode, fpUmsatzHabenLMVorjahr=fpUmsatzHabenAktPeriode, fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode,"
                                                    + " fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode, fpUmsatzSollFolgePeriode=0, fpUmsatzHabenFolgePeriode=0"
                                                    + " WHERE SKRNummer=" + FiBuParameter.GetFibuParameter().SKR.ID);
                dbConn.Commit();
            }
            catch (ApplicationException ex)
            {
                dbConn.Rollback();
                throw ex;
            }
            catch
            {
                dbConn.Rollback();
                throw;
            }
        }
    }
}
