/*
 * PersonKonto keeps the turnover and carry-forward totals of one business partner's personal
 * account, stored in a PersonenKonto row that is joined to its kunden row through KontoID. Load
 * reads both tables into fields. Each posting method first refuses a locked period, then takes the
 * edit lock through QueryEditmode, which can reload the fields from the database. It then adjusts
 * the matching buckets, writes all buckets back with Save and releases the lock. The balance
 * properties are computed from these fields, while LtzUmsatz, OffenePosten and KontoBebucht query
 * the database on every read. The static functions find, load or create accounts by partner number
 * and shift the bucket columns of every row at period and year closing.
 */
using System;
using FiBuModul.Zahlungsbedingungen;
using FiBuModul.Buchungsperiode;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using FiBuModul.Base;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Base
{
    public partial class PersonKonto : IKontoInterface, ILockableDatensatz
    {
        /// <summary>
        /// Kunden ID left out when ErstesKonto and LetztesKonto look for the lowest or highest
        /// customer number; DefaultLieferantID below plays the same role for suppliers.
        /// </summary>
        private const int DefaultKundenID = 1;
        // kundenkonto für allg bar debitoren
        private const int DefaultLieferantID = 2;
        // lieferantenkonto für allg bar kreditoren

        private readonly DB_Connection dbConn;
        /// <summary>
        /// Taken from User.Current in both constructors; it supplies the database connection, the
        /// row locker and the Zahlungsbedingung lookup.
        /// </summary>
        private readonly User user;
        /// <summary>
        /// Lock and version object for this row: the new-account constructor creates it without a
        /// hash, and every Load replaces it with one built from the stored VersionHash; Save,
        /// QueryEditmode, LeaveEditmode and Editiermodus all delegate to it.
        /// </summary>
        private DataRowLocker rowVersionInfo;

        /// <summary>
        /// Partner Nummer from kunden, not the PersonenKonto key; LtzUmsatz and KontoBebucht match
        /// bookings on this number, while kontoID is the row key.
        /// </summary>
        private int kontoNr;
        private int kundenID;
        private int währungID;
        private string bezeichnung;
        /// <summary>
        /// BuchungsText and DatumLtzUmsatz are only filled as a side effect of reading LtzUmsatz,
        /// and only when a booking is found.
        /// </summary>
        public string BuchungsText;
        public FenvitoDate DatumLtzUmsatz;

        /// <summary>
        /// Turnover buckets: Gesamt takes every posting, Jahr collects the current, following and
        /// previous period of the running year, and the VorJahr, LMVorJahr and 2VorJahr buckets
        /// hold the earlier years that the closing functions shift into them.
        /// </summary>
        private decimal umsatzSollGesamt;
        private decimal umsatzHabenGesamt;
        private decimal umsatzSollAktPeriode;
        private decimal umsatzHabenAktPeriode;
        private decimal umsatzSollFolgePeriode;
        private decimal umsatzHabenFolgePeriode;
        private decimal umsatzSollVorPeriode;
        private decimal umsatzHabenVorPeriode;
        private decimal umsatzSollJahr;
        private decimal umsatzHabenJahr;
        private decimal umsatzSollVorJahr;
        private decimal umsatzHabenVorJahr;
        private decimal umsatzSoll2VorJahr;
        private decimal umsatzHaben2VorJahr;
        private decimal umsatzSollLMVorJahr;
        private decimal umsatzHabenLMVorJahr;
        /// <summary>
        /// Cache overwritten on each LtzUmsatz read; it is not loaded or saved.
        /// </summary>
        private decimal ltzUmsatz;
        private decimal saldo2VorJahr;

        /// <summary>
        /// Carry-forward amounts, signed like the balances: a Soll posting lowers them and a Haben
        /// posting raises them.
        /// </summary>
        private decimal vortrag2VorJahr;
        private decimal vortragVorJahr;
        private decimal vortrag;
        /// <summary>
        /// Built by Load from zahlBedID; it stays null when the stored ID is zero.
        /// </summary>
        private Zahlungsbedingung zahlungsBedingung;
        /// <summary>
        /// Not set by Load; it only changes through the KontoSeite property.
        /// </summary>
        private KontoSeite kontoSeite;
        private int zahlBedID;

        private int kontoID;
        public SByte funtkion;
        public string umsatzKennzeichen;
        private ZahlungsArt zahlungsArt;
        private KontoArt kontoKennzeichen;
        private bool automatikkonto;

        //Konstruktoren
        public PersonKonto(KontoArt kontoArt)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            kontoID = dbConn.InsertValues_ID("PersonenKonto");
            kontoKennzeichen = kontoArt;

            // No version hash is passed because nothing has been read from the new row yet.
            rowVersionInfo = CreateRowVersionInfo();
        }
        /// <summary>
        /// Opens an existing account by its PersonenKontoID; Load throws an ApplicationException
        /// when the join finds no kunden row for that ID.
        /// </summary>
        public PersonKonto(int ID)
        {
            user = User.Current;
            dbConn = user.Datenbankverbindung;

            kontoID = ID;
            Load();
        }

        //Methoden
        private void Load()
        {
            // Joins personenkonto to kunden on k.KontoID = pk.PersonenKontoID and reads only the
            // first row. Number, partner ID, currency, type, payment data and the name (aFirm1, a
            // space, aFirm2) come from kunden, and the totals and VersionHash come from pk.
            using (IDataReaderEx Result = dbConn.getResultReaderEx("SELECT pk.*,k.eTyp AS Typ,kundenID,k.Nummer AS Nummer,k.WaehrungID,k.ZBedID AS ZahlbedID,k.eZahlungsart AS Zahlungsart,CONCAT(k.aFirm1,' ', k.aFirm2) AS Bezeichnung,pk.VersionHash FROM personenkonto pk,kunden k WHERE k.KontoID=" + ID + " AND pk.PersonenKontoID=k.KontoID"))
            {
                if (!Result.Read())
                {
                    throw new ApplicationException(Sprachtools.Translate("Das Konto wurde nicht gefunden"));
                }

                kontoNr = Result.GetInt32("Nummer");
                kundenID = Result.GetInt32("kundenID");
                währungID = Result.GetNullsafeInt("waehrungID");
                Bezeichnung = Result.GetString("Bezeichnung");
                // Only the Kunde partner type becomes KontoArt.Kunde; every other type is treated
                // as Lieferant.
                kontoKennzeichen = GeschäftspartnerTyp.GetByID(Result.GetInt32("Typ")) == GeschäftspartnerTyp.Kunde ? KontoArt.Kunde : KontoArt.Lieferant;

                umsatzHabenAktPeriode = Result.GetDecimal("fpUmsatzHabenAktPeriode");
                umsatzSollAktPeriode = Result.GetDecimal("fpUmsatzSollAktPeriode");
                umsatzSollJahr = Result.GetDecimal("fpUmsatzSollJahr");
                umsatzHabenJahr = Result.GetDecimal("fpUmsatzHabenJahr");
                umsatzSollVorJahr = Result.GetDecimal("fpUmsatzSollVorJahr");
                umsatzHabenVorJahr = Result.GetDecimal("fpUmsatzHabenVorJahr");
                umsatzSoll2VorJahr = Result.GetDecimal("fpUmsatzSoll2VorJahr");
                umsatzHaben2VorJahr = Result.GetDecimal("fpUmsatzHaben2VorJahr");
                umsatzSollVorPeriode = Result.GetDecimal("fpUmsatzSollVorperiode");
                umsatzHabenVorPeriode = Result.GetDecimal("fpUmsatzHabenVorperiode");
                umsatzSollFolgePeriode = Result.GetDecimal("fpUmsatzSollFolgePeriode");
                umsatzHabenFolgePeriode = Result.GetDecimal("fpUmsatzHabenFolgeperiode");
                umsatzSollLMVorJahr = Result.GetDecimal("fpUmsatzSollLMVorJahr");
                umsatzHabenLMVorJahr = Result.GetDecimal("fpUmsatzHabenLMVorJahr");
                umsatzSollGesamt = Result.GetDecimal("fpUmsatzSollGesamt");
                umsatzHabenGesamt = Result.GetDecimal("fpUmsatzHabenGesamt");
                saldo2VorJahr = Result.GetDecimal("fpSaldo2VorJahr");
                vortrag = Result.GetDecimal("fpVortrag");
                vortragVorJahr = Result.GetDecimal("fpVortragVorjahr");
                vortrag2VorJahr = Result.GetDecimal("fpVortrag2Vorjahr");
                zahlungsArt = ZahlungsArt.GetByID(Result.GetInt32("Zahlungsart"));
                zahlBedID = Result.GetNullsafeInt("ZahlbedID");

                // The locker is rebuilt from the hash of the row just read, so later version
                // checks compare against these values.
                rowVersionInfo = CreateRowVersionInfo((ulong)Result.GetInt64("VersionHash"));
            }

            // Runs after the reader is disposed; a zero ID means no payment terms and leaves the
            // property null.
            Zahlungsbedingung = (zahlBedID != 0) ? new Zahlungsbedingung(user, zahlBedID) : null;
        }

        /// <summary>
        /// Adds betrag to the bucket chosen by the period. Example with Soll 100: in an Aktuell
        /// period, umsatzSollAktPeriode, umsatzSollJahr and umsatzSollGesamt each grow by 100. In
        /// LtzMonVorjahr, LMVorJahr and VorJahr grow instead of Jahr. For any other status with a
        /// provisional year-end, only VorJahr grows; otherwise only Jahr. Gesamt grows in every
        /// case.
        /// </summary>
        public void UmsatzBuchen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
        {
            // A closed period is rejected before any lock is taken or any field is changed.
            if (buchPeriode.Gesperrt) { throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen")); }
            // A granted edit mode reloads the fields first, so the amount is added to the values
            // currently stored rather than to stale ones. The method throws when another user
            // holds the lock, and its boolean result is not checked here.
            QueryEditmode();

            // Any side other than Soll is posted as Haben.
            if (kontoSeite == KontoSeite.Soll)
            {
                if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
                {
                    umsatzSollAktPeriode = umsatzSollAktPeriode + betrag;
                    umsatzSollJahr = umsatzSollJahr + betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                {
                    umsatzSollFolgePeriode = umsatzSollFolgePeriode + betrag;
                    umsatzSollJahr = umsatzSollJahr + betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                {
                    umsatzSollVorPeriode = umsatzSollVorPeriode + betrag;
                    umsatzSollJahr = umsatzSollJahr + betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                {
                    umsatzSollLMVorJahr = umsatzSollLMVorJahr + betrag;
                    umsatzSollVorJahr = umsatzSollVorJahr + betrag;
                }
                else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    umsatzSollVorJahr = umsatzSollVorJahr + betrag;
                }
                else
                {
                    umsatzSollJahr = umsatzSollJahr + betrag;
                }

                umsatzSollGesamt = umsatzSollGesamt + betrag;

            }
            else
            {
                if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
                {
                    umsatzHabenAktPeriode = umsatzHabenAktPeriode + betrag;
                    umsatzHabenJahr = umsatzHabenJahr + betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                {
                    umsatzHabenFolgePeriode = umsatzHabenFolgePeriode + betrag;
                    umsatzHabenJahr = umsatzHabenJahr + betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                {
                    umsatzHabenVorPeriode = umsatzHabenVorPeriode + betrag;
                    umsatzHabenJahr = umsatzHabenJahr + betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                {
                    umsatzHabenLMVorJahr = umsatzHabenLMVorJahr + betrag;
                    umsatzHabenVorJahr = umsatzHabenVorJahr + betrag;
                }
                else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    umsatzHabenVorJahr = umsatzHabenVorJahr + betrag;
                }
                else
                {
                    umsatzHabenJahr = umsatzHabenJahr + betrag;
                }

                umsatzHabenGesamt = umsatzHabenGesamt + betrag;
            }

            // Save runs while the lock is still held, and only then is the lock released.
            Save();
            LeaveEditmode();
        }
        /// <summary>
        /// Soll lowers and Haben raises vortrag, for example vortrag 500 with a Soll posting of 200
        /// gives 300. The period is only checked for its lock.
        /// </summary>
        public void SaldenvortragBuchen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
        {
            if (buchPeriode.Gesperrt) { throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen")); }
            QueryEditmode();

            vortrag = kontoSeite == KontoSeite.Soll ? vortrag - betrag : vortrag + betrag;

            Save();
            LeaveEditmode();
        }
        /// <summary>
        /// Same rule as SaldenvortragBuchen, applied to vortragVorJahr.
        /// </summary>
        public void SaldenvortragVorjahrBuchen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
        {
            if (buchPeriode.Gesperrt) { throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen")); }
            QueryEditmode();

            vortragVorJahr = kontoSeite == KontoSeite.Soll ? vortragVorJahr - betrag : vortragVorJahr + betrag;

            Save();
            LeaveEditmode();
        }
        /// <summary>
        /// Mirror of UmsatzBuchen: it uses the same branch order with subtraction, so calling it
        /// with the same amount, side and period undoes that posting's turnover.
        /// </summary>
        public void UmsatzLöschen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
        {
            if (buchPeriode.Gesperrt) { throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen")); }
            QueryEditmode();

            // Entries in the last month of the previous year, or made while the year-end is only
            // provisional, also touched the carry-forward. For those periods the carry-forward is
            // reversed before the turnover is. SaldenvortragLöschen takes and releases the lock
            // itself, so the lock is taken again afterwards and released at the end of this method.
            if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
            {
                // SaldenvortragLöschen adjusts vortrag, not vortragVorJahr, and saves that change
                // on its own before the turnover is reversed.
                SaldenvortragLöschen(betrag, kontoSeite, buchPeriode);
                // This second edit mode can reload the fields, and the reload picks up the
                // carry-forward that was just saved.
                QueryEditmode();
            }

            // Example: reversing Soll 100 in an Aktuell period lowers umsatzSollAktPeriode,
            // umsatzSollJahr and umsatzSollGesamt by 100 each.
            if (kontoSeite == KontoSeite.Soll)
            {
                if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
                {
                    umsatzSollAktPeriode = umsatzSollAktPeriode - betrag;
                    umsatzSollJahr = umsatzSollJahr - betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                {
                    umsatzSollFolgePeriode = umsatzSollFolgePeriode - betrag;
                    umsatzSollJahr = umsatzSollJahr - betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                {
                    umsatzSollVorPeriode = umsatzSollVorPeriode - betrag;
                    umsatzSollJahr = umsatzSollJahr - betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                {
                    umsatzSollLMVorJahr = umsatzSollLMVorJahr - betrag;
                    umsatzSollVorJahr = umsatzSollVorJahr - betrag;
                }
                else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    umsatzSollVorJahr = umsatzSollVorJahr - betrag;
                }
                else
                {
                    umsatzSollJahr = umsatzSollJahr - betrag;
                }

                umsatzSollGesamt = umsatzSollGesamt - betrag;

            }
            else
            {
                if (buchPeriode.PeriodeStatus == BPStatus.Aktuell)
                {
                    umsatzHabenAktPeriode = umsatzHabenAktPeriode - betrag;
                    umsatzHabenJahr = umsatzHabenJahr - betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Folgeperiode)
                {
                    umsatzHabenFolgePeriode = umsatzHabenFolgePeriode - betrag;
                    umsatzHabenJahr = umsatzHabenJahr - betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.Vorperiode)
                {
                    umsatzHabenVorPeriode = umsatzHabenVorPeriode - betrag;
                    umsatzHabenJahr = umsatzHabenJahr - betrag;
                }
                else if (buchPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr)
                {
                    umsatzHabenLMVorJahr = umsatzHabenLMVorJahr - betrag;
                    umsatzHabenVorJahr = umsatzHabenVorJahr - betrag;
                }
                else if (buchPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    umsatzHabenVorJahr = umsatzHabenVorJahr - betrag;
                }
                else
                {
                    umsatzHabenJahr = umsatzHabenJahr - betrag;
                }

                umsatzHabenGesamt = umsatzHabenGesamt - betrag;
            }

            Save();
            LeaveEditmode();
        }
        /// <summary>
        /// Inverse of SaldenvortragBuchen: Soll adds back and Haben subtracts, so posting Soll 200
        /// and then deleting Soll 200 leaves vortrag unchanged.
        /// </summary>
        public void SaldenvortragLöschen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
        {
            if (buchPeriode.Gesperrt) { throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen")); }
            QueryEditmode();

            if (kontoSeite == KontoSeite.Soll)
            {
                vortrag = vortrag + betrag;
            }
            else
            {
                vortrag = vortrag - betrag;
            }

            Save();
            LeaveEditmode();
        }
        /// <summary>
        /// Same inverse rule, applied to vortragVorJahr.
        /// </summary>
        public void SaldenvortragVorjahrLöschen(decimal betrag, KontoSeite kontoSeite, BuchungPeriode buchPeriode)
        {
            if (buchPeriode.Gesperrt) { throw new ApplicationException(Sprachtools.Translate("Die Buchungsperiode ist bereits abgeschlossen")); }
            QueryEditmode();

            if (kontoSeite == KontoSeite.Soll)
            {
                vortragVorJahr = vortragVorJahr + betrag;
            }
            else
            {
                vortragVorJahr = vortragVorJahr - betrag;
            }

            Save();
            LeaveEditmode();
        }

        #region KontoInterface-member
        /// <summary>
        /// PersonenKontoID, which is also the KontoID stored in the linked kunden row.
        /// </summary>
        public int ID { get { return kontoID; } }


        /// <summary>
        /// The setter only changes memory; Save does not write the number.
        /// </summary>
        public int KontoNr { get { return kontoNr; } set { kontoNr = value; } }

        /// <summary>
        /// Filled by Load from the kunden firm name fields; Save does not write it.
        /// </summary>
        public string Bezeichnung { get { return bezeichnung; } set { bezeichnung = value; } }

        public int SKRNummer { get { return 0; } }

        public int KundenID { get { return kundenID; } }
        public int WährungID { get { return währungID; } }


        /// <summary>
        /// Queries on every read. It takes the most recent Buchungsvorgang booked on kontoNr,
        /// ordered by document date and then by ID, both descending, and returns its Haben minus
        /// Soll. For example, Haben 150 and Soll 0 give 150, and Soll 80 gives -80. It returns 0
        /// when no booking is found.
        /// </summary>
        public decimal LtzUmsatz
        {
            get
            {
                string Buchungvorgangid = dbConn.gettext("select buchungvorgangid from buchungsvorgang bv left join buchung b on b.buchungid=bv.buchungid  where konto = " + kontoNr + " order by dateBelegDatum desc, buchungvorgangid desc limit 1 ");
                // The code treats a null result as no booking on this account.
                if (Buchungvorgangid != null)
                {
                    using (IDataReaderEx reader = dbConn.getResultReaderEx("select bv.fpumsatzsoll, bv.fpumsatzhaben, bu.dateBelegDatum,bu.aBuchungtext from Buchungsvorgang bv, buchung bu where bv.BuchungID = bu.BuchungID and bv.buchungvorgangID = " + Buchungvorgangid))
                    {
                        if (!reader.Read()) ltzUmsatz = 0.00m;
                        else
                        {
                            // BuchungsText and DatumLtzUmsatz are overwritten here only; when
                            // nothing is found they keep their earlier values.
                            BuchungsText = (string)reader["aBuchungtext"];
                            DatumLtzUmsatz = reader.GetFenvitoDate("dateBelegDatum");
                            ltzUmsatz = reader.GetDecimal("fpumsatzhaben") - reader.GetDecimal("fpumsatzsoll");
                        }
                    }
                }
                else
                {
                    ltzUmsatz = 0.00m;
                }

                return ltzUmsatz;
            }
        }

        /// <summary>
        /// These setters change fields only; the values reach the database on the next Save.
        /// </summary>
        public decimal UmsatzSollGesamt { get { return umsatzSollGesamt; } set { umsatzSollGesamt = value; } }
        public decimal UmsatzHabenGesamt { get { return umsatzHabenGesamt; } set { umsatzHabenGesamt = value; } }
        public decimal UmsatzSollAktPeriode { get { return umsatzSollAktPeriode; } set { umsatzSollAktPeriode = value; } }
        public decimal UmsatzHabenAktPeriode { get { return umsatzHabenAktPeriode; } set { umsatzHabenAktPeriode = value; } }
        public decimal UmsatzSollVorPeriode { get { return umsatzSollVorPeriode; } set { umsatzSollVorPeriode = value; } }
        public decimal UmsatzHabenVorPeriode { get { return umsatzHabenVorPeriode; } set { umsatzHabenVorPeriode = value; } }
        public decimal UmsatzSollFolgePeriode { get { return umsatzSollFolgePeriode; } set { umsatzSollFolgePeriode = value; } }
        public decimal UmsatzHabenFolgePeriode { get { return umsatzHabenFolgePeriode; } set { umsatzHabenFolgePeriode = value; } }
        public decimal UmsatzHabenJahr { get { return umsatzHabenJahr; } set { umsatzHabenJahr = value; } }
        public decimal UmsatzSollJahr { get { return umsatzSollJahr; } set { umsatzSollJahr = value; } }
        public decimal UmsatzHabenVorJahr { get { return umsatzHabenVorJahr; } set { umsatzHabenVorJahr = value; } }
        public decimal UmsatzSollVorJahr { get { return umsatzSollVorJahr; } set { umsatzSollVorJahr = value; } }
        public decimal UmsatzHaben2VorJahr { get { return umsatzHaben2VorJahr; } set { umsatzHaben2VorJahr = value; } }
        public decimal UmsatzSoll2VorJahr { get { return umsatzSoll2VorJahr; } set { umsatzSoll2VorJahr = value; } }
        public decimal UmsatzSollLMVorJahr { get { return umsatzSollLMVorJahr; } set { umsatzSollLMVorJahr = value; } }
        public decimal UmsatzHabenLMVorJahr { get { return umsatzHabenLMVorJahr; } set { umsatzHabenLMVorJahr = value; } }

        /// <summary>
        /// Jahr also contains the following period's postings, so their net is taken back out.
        /// Example: Vortrag 1000, HabenJahr 500 and SollJahr 200 give SaldoAktuell 1300; with Haben
        /// 100 and Soll 0 in the following period the result is 1200.
        /// </summary>
        public decimal SaldoAktPeriode
        {
            get
            {
                decimal saldo = SaldoAktuell - (umsatzHabenFolgePeriode - umsatzSollFolgePeriode);
                return saldo;
            }
        }

        /// <summary>
        /// Haben counts positive and Soll negative, matching the sign rule of the carry-forward
        /// methods.
        /// </summary>
        public decimal SaldoAktuell
        {
            get
            {
                return (Vortrag + umsatzHabenJahr - umsatzSollJahr);
            }
        }

        /// <summary>
        /// Same formula as SaldoAktuell, applied to the previous year; VorlJahresAbschluss stores
        /// this value into fpSaldo2VorJahr before it shifts the years.
        /// </summary>
        public decimal SaldoVorJahr
        {
            get
            {
                return VortragVorJahr + (umsatzHabenVorJahr - UmsatzSollVorJahr);
            }
        }

        /// <summary>
        /// Not computed here; it is loaded, saved and set in bulk by VorlJahresAbschluss.
        /// </summary>
        public decimal Saldo2VorJahr { get { return saldo2VorJahr; } set { saldo2VorJahr = value; } }
        public decimal Vortrag { get { return vortrag; } set { vortrag = value; } }
        public decimal VortragVorJahr { get { return vortragVorJahr; } set { vortragVorJahr = value; } }
        public decimal Vortrag2VorJahr { get { return vortrag2VorJahr; } set { vortrag2VorJahr = value; } }

        /// <summary>
        /// Sums Haben minus Soll of the remaining amounts over all open items of this partner whose
        /// eStatus is not 0. IFNULL makes the sum 0 when there are none, and the single value is
        /// read from the first element of the column.
        /// </summary>
        public decimal OffenePosten
        {
            get
            {
                string Query = "SELECT IFNULL(SUM(fpRestbetragHaben-fpRestbetragSoll),0.0) FROM offene_posten " +
                                     " WHERE eStatus <> 0 AND KundenID = " + kundenID;
                IList Result = dbConn.getSingleColumn_Raw(Query);
                return Convert.ToDecimal(Result[0]);
            }
        }

        /// <summary>
        /// Loaded again with key 0 on every read; setting it throws NotSupportedException.
        /// </summary>
        public FiBuModul.Steuerschlüssel.Steuerschlüssel Steuerschlüssel { get { return FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(Benutzerverwaltung.User.Current, 0); } set { throw new NotSupportedException(); } }

        public KontoFunktion Funktion { get { return KontoFunktion.Personkonto; } }

        public bool KSTRechnung { get { return false; } }

        public Zahlungsbedingung Zahlungsbedingung { get { return zahlungsBedingung; } set { zahlungsBedingung = value; } }
        public ZahlungsArt ZahlungsArt { get { return zahlungsArt; } set { zahlungsArt = value; } }
        public KontoSeite KontoSeite { get { return kontoSeite; } set { kontoSeite = value; } }
        public KontoArt KontoArt { get { return kontoKennzeichen; } }
        public bool Automatikkonto { get { return automatikkonto; } set { automatikkonto = value; } }

        /// <summary>
        /// Fixed answers of the interface for personal accounts: balance transfer is allowed, and
        /// the account is neither a carry-forward account nor subject to cost-centre accounting.
        /// </summary>
        public bool Saldoübernahme { get { return true; } }

        public bool Saldenvortragkonto { get { return false; } }

        /// <summary>
        /// Überprüft ob das Konto schon bebucht wurde.
        /// </summary>
        public bool KontoBebucht
        {
            get
            {
                string Query;

                Query = "SELECT BuchungID FROM buchung WHERE KontoSoll=" + kontoNr +
                        " OR KontoHaben=" + kontoNr + " LIMIT 1";

                return (dbConn.gettext(Query) != null);

            }
        }
        #endregion

        #region ILockableDatensatz-member
        /// <summary>
        /// These members report no pending state and do nothing, because changes are written at
        /// once by explicit Save calls.
        /// </summary>
        public bool IsNew { get { return false; } }
        public bool Modified { get { return false; } }
        public void SetModified() { }
        public void Reject()
        {
        }

        /// <summary>
        /// Writes all 20 bucket, carry-forward and Saldo2VorJahr columns of this row. Number, name
        /// and payment data are not written. It takes no lock itself, so callers enter edit mode
        /// first, as the posting methods do.
        /// </summary>
        public void Save()
        {
            dbConn.UpdateValues("PersonenKonto", "PersonenkontoID = " + kontoID,
                                new Parameter("fpUmsatzSollAktPeriode", UmsatzSollAktPeriode),
                                new Parameter("fpUmsatzHabenAktPeriode", UmsatzHabenAktPeriode),
                                new Parameter("fpUmsatzSollFolgePeriode", UmsatzSollFolgePeriode),
                                new Parameter("fpUmsatzHabenFolgePeriode", UmsatzHabenFolgePeriode),
                                new Parameter("fpUmsatzSollVorperiode", UmsatzSollVorPeriode),
                                new Parameter("fpUmsatzHabenVorperiode", UmsatzHabenVorPeriode),
                                new Parameter("fpUmsatzSollLMVorjahr", UmsatzSollLMVorJahr),
                                new Parameter("fpUmsatzHabenLMVorjahr", UmsatzHabenLMVorJahr),
                                new Parameter("fpUmsatzSollJahr", UmsatzSollJahr),
                                new Parameter("fpUmsatzHabenJahr", UmsatzHabenJahr),
                                new Parameter("fpUmsatzSollVorJahr", UmsatzSollVorJahr),
                                new Parameter("fpUmsatzHabenVorJahr", UmsatzHabenVorJahr),
                                new Parameter("fpUmsatzSoll2VorJahr", UmsatzSoll2VorJahr),
                                new Parameter("fpUmsatzHaben2VorJahr", UmsatzHaben2VorJahr),
                                new Parameter("fpUmsatzSollGesamt", UmsatzSollGesamt),
                                new Parameter("fpUmsatzHabenGesamt", UmsatzHabenGesamt),
                                new Parameter("fpVortrag", Vortrag),
                                new Parameter("fpVortragVorJahr", VortragVorJahr),
                                new Parameter("fpVortrag2VorJahr", Vortrag2VorJahr),
                                new Parameter("fpSaldo2VorJahr", Saldo2VorJahr));
            // Runs only after the update has succeeded, so the locker is told about a write that
            // really happened.
            rowVersionInfo.Modify();

        }

        public bool RowLockerVersionChanged
        {
            get
            {
                return rowVersionInfo.VersionChanged;
            }
        }
        /// <summary>
        /// Takes the lock and deletes only the PersonenKonto row, and only when no booking
        /// references kontoNr; otherwise it throws. The finally block releases the lock in both
        /// cases, and the kunden row keeps its KontoID.
        /// </summary>
        public void Delete()
        {
            QueryEditmode();

            try
            {
                if (!KontoBebucht)
                {
                    dbConn.nonquery("DELETE FROM PersonenKonto WHERE PersonenkontoID=" + kontoID);
                }
                else
                {
                    throw new ApplicationException(Sprachtools.Translate("Das Konto darf nicht gelöscht werden."));
                }
            }
            finally
            {
                LeaveEditmode();
            }
        }

        /// <summary>
        /// Returns true and reloads all fields when the locker grants edit mode, and false when it
        /// does not. The lock exception becomes an ApplicationException naming the account number
        /// and the full name of the user holding the lock.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                if (rowVersionInfo.QueryEditmode())
                {
                    // Load also replaces rowVersionInfo with a new locker built from the reloaded
                    // VersionHash.
                    this.Load();
                    return true;
                }
                else return false;
            }
            catch (EditmodeFailedException ex)
            {
                throw new ApplicationException(Sprachtools.Translate("Das Personenkonto Nr.{0} kann nicht bearbeitet werden da es bereits von {1} bearbeitet wird", kontoNr, ex.User.VollName));
            }
        }

        public void LeaveEditmode()
        {
            rowVersionInfo.LeaveEditmode();
        }

        public bool Editiermodus
        {
            get
            {
                return rowVersionInfo.Editiermodus;
            }
        }
        #endregion
        #region Hilfsfunktionen


        /// <summary>
        /// Locker for a row that has no version hash yet, used by the new-account constructor.
        /// </summary>
        private DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(user, "Personenkonto", "PersonenkontoID", ID);
        }
        /// <summary>
        /// Locker that carries the VersionHash read in Load.
        /// </summary>
        private DataRowLocker CreateRowVersionInfo(ulong VersionHash)
        {
            return new DataRowLocker(user, "Personenkonto", "PersonenkontoID", ID, VersionHash);
        }
        #endregion
        #region statische Funktionen
        /// <summary>
        /// Finds the lowest partner number of the given kind, leaving out the default account, and
        /// loads it through PersonKontoLaden, which can create the PersonenKonto row. Any kind
        /// other than Lieferant is searched as Kunde.
        /// </summary>
        public static PersonKonto ErstesKonto(KontoArt kontoArt)
        {
            string Result;

            if (kontoArt == KontoArt.Lieferant)
                Result = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select min(nummer) from kunden where kundenID <>" + DefaultLieferantID + " and eTyp=" + GeschäftspartnerTyp.Lieferant.ID);
            else
                Result = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select min(nummer) from kunden where kundenID <>" + DefaultKundenID + " and eTyp=" + GeschäftspartnerTyp.Kunde.ID);

            if (Result == null) return null; // Es existiert noch kein Person Konto
            // The number string from the query is parsed as int.
            return PersonKontoLaden(Benutzerverwaltung.User.Current, int.Parse(Result), kontoArt);
        }

        /// <summary>
        /// Same as ErstesKonto but with the highest number.
        /// </summary>
        public static PersonKonto LetztesKonto(KontoArt kontoArt)
        {
            string Result;

            if (kontoArt == KontoArt.Lieferant)
                Result = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select max(nummer) from kunden where kundenID <>" + DefaultLieferantID + " and eTyp=" + GeschäftspartnerTyp.Lieferant.ID);
            else
                Result = Benutzerverwaltung.User.Current.Datenbankverbindung.gettext("select max(nummer) from kunden where kundenID <>" + DefaultKundenID + " and eTyp=" + GeschäftspartnerTyp.Kunde.ID);

            if (Result == null) return null; // Es existiert noch kein Person Konto
            return PersonKontoLaden(Benutzerverwaltung.User.Current, int.Parse(Result), kontoArt);
        }

        /// <summary>
        /// Resolves a partner number to an account in three steps. It returns an account for ID -1
        /// when no kunden row matches, loads the existing account when kunden already holds a
        /// KontoID, and otherwise creates a new row and links it. A KontoArt other than Lieferant
        /// or Kunde matches the number regardless of partner type.
        /// </summary>
        public static PersonKonto PersonKontoLaden(User user, int nummer, KontoArt kontoArt)
        {
            PersonKonto PKonto;
            string Result;

            // prüfe ob die Kundennummer gültig ist
            if (kontoArt == KontoArt.Lieferant)
                Result = user.Datenbankverbindung.gettext("select kundenID from kunden where nummer=" + nummer + " and eTyp=" + (int)GeschäftspartnerTyp.Lieferant);
            else if (kontoArt == KontoArt.Kunde)
                Result = user.Datenbankverbindung.gettext("select kundenID from kunden where nummer=" + nummer + " and eTyp=" + (int)GeschäftspartnerTyp.Kunde);
            else
                Result = user.Datenbankverbindung.gettext("select kundenID from kunden where nummer=" + nummer);

            // Load then runs for ID -1 and throws if the join finds no row.
            if (Result == null) return new PersonKonto(-1);

            // prüfe ob die Kundennummer bereits zugeordnet ist
            if (kontoArt == KontoArt.Lieferant)
                Result = user.Datenbankverbindung.gettext("select kontoID from kunden where nummer=" + nummer + " and eTyp=" + (int)GeschäftspartnerTyp.Lieferant);
            else if (kontoArt == KontoArt.Kunde)
                Result = user.Datenbankverbindung.gettext("select kontoID from kunden where nummer=" + nummer + " and eTyp=" + (int)GeschäftspartnerTyp.Kunde);
            else
                Result = user.Datenbankverbindung.gettext("select kontoID from kunden where nummer=" + nummer);

            if (Result != null)
            {
                // A non-null KontoID means the partner is already linked, so the existing row is
                // opened.
                PKonto = new PersonKonto(int.Parse(Result));
            }
            else
            {

                // With no kind given, the partner's stored eTyp decides: Kunde becomes
                // KontoArt.Kunde and every other type becomes Lieferant.
                if (kontoArt != KontoArt.Lieferant && kontoArt != KontoArt.Kunde)
                {
                    Result = user.Datenbankverbindung.gettext("select eTyp from kunden where nummer=" + nummer);

                    kontoArt = GeschäftspartnerTyp.GetByID(int.Parse(Result)) == GeschäftspartnerTyp.Kunde ? KontoArt.Kunde : KontoArt.Lieferant;
                }

                // Konto wird angelegt
                PKonto = new PersonKonto(kontoArt);

                if (kontoArt == KontoArt.Lieferant)
                {
                    // Links every kunden row with this number and partner type to the new
                    // PersonenKonto key.
                    user.Datenbankverbindung.UpdateValues("kunden", "Nummer=" + nummer + " and eTyp=" + (int)GeschäftspartnerTyp.Lieferant, new Parameter("kontoID", PKonto.ID));
                }

                else
                {
                    user.Datenbankverbindung.UpdateValues("kunden", "Nummer=" + nummer + " and eTyp=" + (int)GeschäftspartnerTyp.Kunde, new Parameter("kontoID", PKonto.ID));
                }

                // Reloaded through the ID constructor so that number, name, currency and payment
                // data come from the kunden row that is now linked; the instance just created
                // still has default values.
                PKonto = new PersonKonto(PKonto.ID);
            }
            return PKonto;
        }

        /// <summary>
        /// Closes a period for every PersonenKonto row at once: the current period becomes the
        /// previous one, the following period becomes current, and the following period is reset to
        /// 0. Example: Akt 100 and Folge 30 become Vor 100, Akt 30 and Folge 0, while the Jahr
        /// buckets stay unchanged. Each column is copied before it is overwritten, so the result is
        /// the same whether assignments see old or already-updated values. Objects already in
        /// memory are not refreshed.
        /// </summary>
        public static void PeriodenAbschluss(DB_Connection dbConn)
        {
            dbConn.nonquery("Update Personenkonto set " +
                            " fpUmsatzSollVorPeriode=fpUmsatzSollAktPeriode," +
                            "fpUmsatzHabenVorPeriode=fpUmsatzHabenAktPeriode," +
                            " fpUmsatzSollAktPeriode=fpUmsatzSollFolgePeriode," +
                            "fpUmsatzHabenAktPeriode=fpUmsatzHabenFolgePeriode," +
                            " fpUmsatzSollFolgePeriode='" + DB_Connection.DecimalToDBDecimal(0) + "'," +
                            " fpUmsatzHabenFolgePeriode='" + DB_Connection.DecimalToDBDecimal(0) + "'");
        }

        /// <summary>
        /// Provisional year-end for every row: each year moves back one step, with VorJahr going to
        /// 2VorJahr and Jahr minus the following period going to VorJahr. fpSaldo2VorJahr receives
        /// the old SaldoVorJahr, current becomes LMVorjahr, the following period becomes current
        /// and Jahr, and Vortrag, Vorperiode and Folge are reset to 0. Example: SollJahr 900
        /// including 100 in the following period gives SollVorJahr 800 and SollJahr 100. Each
        /// source column appears before the assignment that overwrites it.
        /// </summary>
        public static void VorlJahresAbschluss(DB_Connection dbConn)
        {
            dbConn.nonquery("Update Personenkonto set " +
                            " fpVortrag2VorJahr = fpVortragVorJahr," +
                            " fpSaldo2VorJahr = fpVortragVorJahr+(fpUmsatzHabenVorJahr-fpUmsatzSollVorJahr)," +
                            " fpUmsatzSoll2VorJahr = fpUmsatzSollVorJahr," +
                            " fpUmsatzHaben2VorJahr = fpUmsatzHabenVorJahr," +
                            " fpVortragVorJahr = fpVortrag," +
                            " fpUmsatzSollVorJahr = fpUmsatzSollJahr-fpUmsatzSollFolgePeriode," +
                            " fpUmsatzHabenVorJahr = fpUmsatzHabenJahr-fpUmsatzHabenFolgePeriode," +
                            " fpVortrag ='" + DB_Connection.DecimalToDBDecimal(0.00m) + "'," +
                            " fpUmsatzSollJahr = fpUmsatzSollFolgePeriode," +
                            " fpUmsatzHabenJahr = fpUmsatzHabenFolgePeriode," +
                            " fpUmsatzSollVorPeriode ='" + DB_Connection.DecimalToDBDecimal(0.00m) + "'," +
                            " fpUmsatzHabenVorPeriode ='" + DB_Connection.DecimalToDBDecimal(0.00m) + "'," +
                            " fpUmsatzSollLMVorjahr = fpUmsatzSollAktPeriode," +
                            " fpUmsatzHabenLMVorjahr = fpUmsatzHabenAktPeriode," +
                            " fpUmsatzSollAktPeriode = fpUmsatzSollFolgePeriode," +
                            " fpUmsatzHabenAktPeriode = fpUmsatzHabenFolgePeriode," +
                            " fpUmsatzSollFolgePeriode ='" + DB_Connection.DecimalToDBDecimal(0.00m) + "'," +
                            " fpUmsatzHabenFolgePeriode ='" + DB_Connection.DecimalToDBDecimal(0.00m) + "'");
        }

        public static void JahresAbschluss(DB_Connection dbConn)
        {

        }
        #endregion
    }
}
