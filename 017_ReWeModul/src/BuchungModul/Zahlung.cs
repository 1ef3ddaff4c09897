/*
 * Holds one payment record from the zahlung table and turns it into ledger entries against its
 * open items. One constructor inserts a fresh row right away; the other loads an existing row by
 * ID. Verbuchen posts the payment in one database transaction: a booking header plus entry lines
 * per open item of each Zahlungsposition, with cash discount, tax share and exchange-difference
 * lines; each item is then settled or saved, and its source document is updated. When the FiBu
 * parameter DatevSchnittstelle is alleBuchungen, DatevZahlungVerbuchen does this instead and
 * creates one booking per position or per open item. Save writes every stored column back, and
 * QueryEditmode/LeaveEditmode lock and unlock the row through a DataRowLocker.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Data.SqlClient;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.LaufendeNummern;
using FiBuModul;
using WährungsModul;
using WaWi;
using BelegeModul;

namespace BuchungModul
{
    /// <summary>
    /// Implements ILockableDatensatz, so callers are expected to take the row lock with
    /// QueryEditmode before changing and saving, and to release it with LeaveEditmode.
    /// </summary>
    public class Zahlung: ILockableDatensatz
    {
        User                             user;
        /// <summary>
        /// The user's database connection; every query, transaction and update of this object goes
        /// through it.
        /// </summary>
        DB_Connection                    dbConn;
        /// <summary>
        /// Primary key of the zahlung row; Load, Save, Delete, the lazy lists and the row locker
        /// all select by it.
        /// </summary>
        int                              zahlungID;
        string                           name;
        string                           name2;
        long                             blz_A;
        long                             kontoNr_A;
        string                           währung_A;
        long                             blz;
        long                             kontoNr;
        string                           dateiname;
        /// <summary>
        /// Cached on first access of Zahlungsposition and never reloaded afterwards, even when Load
        /// runs again.
        /// </summary>
        List<Zahlungsposition>		     zahlungspositionList;
        /// <summary>
        /// Cached on first access of OPListe; filled from the assignment table, not from the
        /// positions' own OffenePosten lists.
        /// </summary>
        List<OffenePosten>				 opList;
        int                              bearbeiterID;
        int						         sachkontoID;
        /// <summary>
        /// Row lock and version tracker for this zahlung row; it is created only once the ID is
        /// known, because CreateRowVersionInfo passes the ID.
        /// </summary>
        DataRowLocker                    rowVersionInfo;
        LaufendeNummer                   lfdNummer;
        /// <summary>
        /// The booking that the running Verbuchen or DatevZahlungVerbuchen call is building; entry
        /// lines and cash discount sums are added to it, and KursDifferenzBuchen writes its lines
        /// to it too.
        /// </summary>
        Standardbuchung                  aktBuchung;
        /// <summary>
        /// kontoHaben, kontoSoll and kontoSeite are scratch state reset for every open item in the
        /// booking loops; they are fields only so the loops can share them.
        /// </summary>
        IKontoInterface                  kontoHaben;
        IKontoInterface                  kontoSoll;
        KontoSeite                       kontoSeite;
        /// <summary>
        /// Holds only the most recently created entry line, so SpeichernBelegNr can be called on
        /// that line right after it is created.
        /// </summary>
        Buchungsvorgang                  aktBuchungsvorgang;
        int                              buchungID;
        /// <summary>
        /// Cleared after Save, Reject, Delete and a successful booking, and set by SetModified; no
        /// property setter in this class sets it on its own.
        /// </summary>
        bool                             modified;
        bool                             deleted;
        bool                             verbucht;
        ZephirDate                       datumFällig;
        ZephirDate                       datumErstellt;
        Herkunft                         herkunft;
        ZahlungsArt                      zahlungsArt;
        /// <summary>
        /// Payment total; Verbuchen uses it as the booking amount, divided by Kurs for a foreign
        /// transfer in another currency.
        /// </summary>
        decimal                          gesamtBetrag;
        decimal                          gesamtBetragVorkommastellen;
        long                             gesamtBLZ;
        long                             gesamtKontoNr;
        int                              anzahlDatensätze;
        SachKonto                        sachKonto;
        bool                             awvMeldung;
        string                           strasse;
        string                           ort;
        string                           bankname;
        /// <summary>
        /// Payment rate; the constructor sets it to 1.00, so for a new payment a division by it
        /// leaves an amount unchanged.
        /// </summary>
        decimal                          kurs;
        /// <summary>
        /// ID of the payment currency; compared with the Mandant's WährungID to decide whether
        /// amounts are converted, and kept in step with the cached Währung by its setter.
        /// </summary>
        int                              währungID;
        Währung                          währung;

        #region Konstruktoren

        /// <summary>
        /// Creates a new payment, and inserting the row is part of construction: once the
        /// constructor has finished, a zahlung row exists that holds only its payment type, until
        /// Save writes the other columns.
        /// </summary>
        public Zahlung(User user, ZahlungsArt zahlungsArt)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            // The creation time comes from the database server through the connection, not from
            // the local clock.
            DatumErstellt  = new ZephirDate(user.Datenbankverbindung.GetDateTime());

            this.sachkontoID = 0;
            BuchungID = 0;
            // A new payment starts in the Mandant's own currency at rate 1.00, so the foreign
            // conversion branches are skipped until Währung and Kurs are changed.
            this.währungID = user.Mandant.WährungID;
            kurs = 1.00m;
            lfdNummer = new LaufendeNummer(this.dbConn, false, "Zahlung", "LfdNummer");
            // ZahlungsArt has to be set before the insert below, because it is the only value
            // written to the new row.
            ZahlungsArt = zahlungsArt;

            // InsertValues_ID returns the new key, which the row locker on the next line needs.
            this.zahlungID = dbConn.InsertValues_ID("Zahlung", new Parameter("eZahlungsart", ZahlungsArt));

            rowVersionInfo = CreateRowVersionInfo();
        }

        /// <summary>
        /// Opens an existing payment; the ID is stored first because Load builds its query from
        /// zahlungID.
        /// </summary>
        public Zahlung(User user, int id)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            this.zahlungID = id;
            Load();
        }

        /// <summary>
        /// Reads every stored column of the row into the fields and properties, then resolves the
        /// SachKonto. It is used both by the constructor and after each successful lock in
        /// QueryEditmode, so an edit starts from the current database state.
        /// </summary>
        void Load()
        {
            // The reader is disposed by the using block before the SachKonto is built, so the
            // connection is free again for that lookup.
            using (DatabaseLibrary.IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM zahlung WHERE ZahlungID=" + zahlungID))
            {
                // A missing row raises a translated ApplicationException; no fields are changed in
                // that case.
                if (!reader.Read())
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Zahlung konnte nicht gefunden werden."));
                }

                BuchungID      = reader.GetNullsafeInt("BuchungID");
                this.KontoNr   = reader.GetInt64("Kontonummer");
                this.BLZ       = reader.GetInt64("BLZ");
                this.sachkontoID = reader.GetNullsafeInt("SachKontoID");

                this.bearbeiterID = reader.GetNullsafeInt("BearbeiterID");
                this.DatumErstellt = reader.GetZephirDate("dateErstellt");
                this.DatumFällig = reader.GetZephirDate("dateFaellig");

                this.Herkunft    = (Herkunft) reader.GetInt32("eHerkunft");
                // The stored integer is mapped to a ZahlungsArt through ZahlungsArt.GetByID, not
                // by a direct enum cast.
                this.ZahlungsArt = (ZahlungsArt) ZahlungsArt.GetByID(reader.GetInt32("eZahlungsart"));
                this.GesamtBetrag = reader.GetDecimal("fpGesamtBetrag");
                this.GesamtBLZ = reader.GetInt64("GesamtBLZ");
                this.GesamtKontoNr = reader.GetInt64("GesamtKontoNr");
                this.AnzahlDatensätze = reader.GetInt32("AnzahlC");
                // A loaded payment rebuilds its LaufendeNummer from the stored string, while a new
                // payment builds it from the connection and the table and column names.
                lfdNummer = new LaufendeNummer(reader.GetString("LfdNummer"));
                this.Verbucht = reader.GetBoolean("bVerbucht");
                this.dateiname = reader.GetString("aDateiname");
                this.name = reader.GetString("aFirmenname");
                this.name2 = reader.GetString("aFirmenname2");
                this.währungID = reader.GetNullsafeInt("WaehrungID");
                this.kurs = reader.GetDecimal("fpZahlungskurs");
            }

            // A SachKontoID of 0 leaves sachKonto null, and Save then writes that null back.
            this.sachKonto = this.sachkontoID != 0 ? new SachKonto(this.sachkontoID) : null;

            // The locker is kept across reloads, so a lock taken by QueryEditmode survives the
            // Load call that follows it.
            if (this.rowVersionInfo == null)
                this.rowVersionInfo = CreateRowVersionInfo();
        }

        #endregion

        #region Verbuchung

        public void Verbuchen(Sitzung aktSitzung, IKontoInterface konto, DateTime belegdatum, string belegNr, string buchungstext)
        {
            // Checked before any transaction starts, so booking a payment twice fails without
            // touching the database.
            if (Verbucht)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Zahlung ist bereits gebucht."));
            }

            // The DATEV path has its own transaction, and the return keeps the two paths apart.
            if (FiBuParameter.GetFibuParameter().DatevSchnittstelle == DatevSchnittstelle.alleBuchungen)
            {
                DatevZahlungVerbuchen(aktSitzung, konto, belegdatum, belegNr, buchungstext);
                return;
            }

            // Everything up to Commit runs in one transaction; any exception rolls back all entry
            // lines, open-item changes and document updates, and is then thrown again to the
            // caller.
            try
            {
                dbConn.BeginTransaction();
                // Supplies the Forderungen and Verbindlichkeiten accounts for the header booking.
                FiBuParameter paramaas = FiBuParameter.GetFibuParameter(user);
                aktBuchung = new Standardbuchung(user);
                aktBuchung.Belegdatum		= belegdatum;
                aktBuchung.SitzungID        = aktSitzung.SitzungID;
                aktBuchung.Herkunft         = Herkunft.Zahlung;
                // The booking date is the database server's date, while the voucher date comes
                // from the caller.
                aktBuchung.BuchungDatum     = user.Datenbankverbindung.GetDate();
                aktBuchung.AktPeriode       = aktSitzung.AktPeriode;
                aktBuchung.BuchungText		= buchungstext;
                aktBuchung.Belegnummer1     = belegNr;

                // Converts only for a foreign transfer whose currency differs from the Mandant's.
                // Example: GesamtBetrag 150 and Kurs 1.5 give a booking amount of 100.
                if (this.ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != User.Current.Mandant.WährungID)
                {
                    aktBuchung.Betrag = FMath.Round(this.GesamtBetrag / Kurs);
                }
                else
                {
                    this.aktBuchung.Betrag = this.GesamtBetrag;
                }

                // Tax key 0 is used for the payment booking itself; the cash discount lines below
                // use the tax key of the item's own booking.
                aktBuchung.AktStSchl	= new Steuerschlüssel(user, 0);
                this.aktBuchung.SkontoEin = true;
                // Rate and currency are copied to the booking, so it carries the payment's
                // currency data.
                aktBuchung.Kurs = this.Kurs;
                aktBuchung.Währung = this.Währung;
                // For a direct debit the bank account is debited and the Forderungen account
                // credited; transfers and cheques debit Verbindlichkeiten and credit the bank. Any
                // other type is refused.
                if (this.ZahlungsArt == ZahlungsArt.Lastschrift)
                {
                    aktBuchung.KontoSoll   = konto;
                    aktBuchung.KontoHaben  = new SachKonto(paramaas.Forderungenkonto.ID) ;
                }
                else if (this.ZahlungsArt == ZahlungsArt.Überweisung || this.ZahlungsArt == ZahlungsArt.Scheck || this.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                {
                    aktBuchung.KontoSoll   = new SachKonto(paramaas.Verbindlichkeitenkonto.ID);
                    aktBuchung.KontoHaben  = konto;
                }
                else
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Buchung der Zahlung dieser Art wird nicht unterstützt!"));
                }
                // The header booking is written before the loop, and SkontoBetrag and SkontoSteuer
                // keep growing on the same object afterwards; the closing lines at 326–341 read
                // those sums.
                aktBuchung.BuchungVerbuchen();

                // Scratch values reused for every open item; none of them carries a value over
                // from one item to the next.
                decimal gesamtBetrag;
                decimal betrag;
                string skontoText;
                decimal skontoBetrag;
                decimal skontoMwSt;
                decimal skontoSteuer;
                IKontoInterface vstKonto;
                IKontoInterface mwstKonto;
                IKontoInterface skontoKonto;
                // Each position can hold several open items, and every item gets its own payment
                // line, optional cash discount lines, exchange-difference lines and settlement.
                foreach (Zahlungsposition pos in Zahlungsposition)
                {
                    foreach (OffenePosten op in pos.OffenePosten)
                    {
                        op.QueryEditmode();
                        if (ZahlungsArt == ZahlungsArt.Lastschrift)
                        {
                            kontoSoll      = op.Geschäftspartner.PersonKonto;
                            kontoHaben     = konto;

                            // The item's side comes from the sign of payment plus discount. For a
                            // direct debit, a sum below 0 (a credit note) goes to Haben and 0 or
                            // more to Soll. For transfers, a sum above 0 goes to Soll and 0 or
                            // less to Haben.
                            if (op.ZahlungsBetrag + op.SkontoAbzug < 0)
                                kontoSeite	=	KontoSeite.Haben;
                            else
                                kontoSeite	=	KontoSeite.Soll;
                        }
                        else if (ZahlungsArt == ZahlungsArt.Überweisung || ZahlungsArt == ZahlungsArt.Scheck || ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                        {
                            // The partner's person account is paired with the bank account for
                            // every supported type; only the side differs.
                            kontoSoll		=	op.Geschäftspartner.PersonKonto;
                            kontoHaben		=	konto;

                            if (op.ZahlungsBetrag + op.SkontoAbzug > 0)
                                kontoSeite		=	KontoSeite.Soll;
                            else
                                kontoSeite		=	KontoSeite.Haben;
                        }
                        else
                        {
                            throw new ApplicationException(Sprachtools.Translate("Die Buchung der Zahlung dieser Art wird nicht unterstützt!"));
                        }

                        // The line amount is the absolute payment plus the discount. Example:
                        // ZahlungsBetrag 95 or −95, each with SkontoAbzug 5, gives 100.
                        gesamtBetrag    = FMath.Round(Math.Abs(op.ZahlungsBetrag) + op.SkontoAbzug);
                        // The unconverted or converted payment amount without discount, used only
                        // in the booking text.
                        betrag = FMath.Round(Math.Abs(op.ZahlungsBetrag));
                        if (ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != User.Current.Mandant.WährungID)
                        {
                            // Converts by the item's rate and then the payment rate, rounding
                            // after each step. Example: 100 × op.Kurs 1.2 = 120, then 120 /
                            // Zahlungskurs 1.5 = 80.
                            gesamtBetrag = FMath.Round(FMath.Round(gesamtBetrag * op.Kurs) / op.Zahlungskurs);
                            betrag = FMath.Round(FMath.Round(betrag * op.Kurs) / op.Zahlungskurs);
                        }
                        // The booking text joins the item's account number, document number and
                        // payment amount. F2 gives two decimals without group separators, so
                        // 1234.5 becomes "1234.50".
                        aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, kontoSoll, kontoHaben, gesamtBetrag, kontoSeite, null, null, aktBuchung.AktStSchl, "Zahlung " + op.KontoNr + "/RNr." + op.BelegnummerFürVerwendungszweck + "/ZB " + betrag.ToString("F2"));
                        // Each entry line is tagged with the open item's two document numbers
                        // right after it is created.
                        aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                        // Cash discount lines are written only when the item has a discount.
                        if (op.SkontoAbzug != 0)
                        {
                            skontoText = "Skonto " + op.KontoNr + "/RNr." + op.BelegnummerFürVerwendungszweck + "/ZB " + betrag.ToString("F2");
                            skontoBetrag        = op.SkontoAbzug;
                            // The tax rate comes from the tax key of the booking that created the
                            // open item, not from the payment's key 0.
                            skontoMwSt          = op.AktBuchung.AktStSchl.Steuersatz;
                            // The tax share is the discount minus what
                            // FMath.BruttoSteuernAbschlagen returns for it at that rate; the net
                            // part booked later is skontoBetrag minus this share.
                            skontoSteuer        = FMath.Round(op.SkontoAbzug - FMath.BruttoSteuernAbschlagen(op.SkontoAbzug, skontoMwSt));

                            // The same currency condition as the payment line, but here each value
                            // is rounded once after multiplying and dividing.
                            if (ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != User.Current.Mandant.WährungID)
                            {
                                skontoBetrag = FMath.Round(skontoBetrag * op.Kurs / op.Zahlungskurs);
                                skontoSteuer = FMath.Round(skontoSteuer * op.Kurs / op.Zahlungskurs);
                            }

                            // Discounts on negative payments are subtracted from the header's
                            // sums, so they offset one another. Example: +3 on an invoice and −1
                            // on a credit note leave SkontoBetrag 2.
                            if (op.ZahlungsBetrag < 0)
                            {
                                aktBuchung.SkontoBetrag -= skontoBetrag;
                                aktBuchung.SkontoSteuer -= skontoSteuer;
                            }
                            else
                            {
                                aktBuchung.SkontoBetrag += skontoBetrag;
                                aktBuchung.SkontoSteuer += skontoSteuer;
                            }

                            // The three target accounts are read from the item's own tax key.
                            vstKonto        = op.AktBuchung.AktStSchl.VstKonto;
                            mwstKonto       = op.AktBuchung.AktStSchl.MwStKonto;
                            skontoKonto     = op.AktBuchung.AktStSchl.SkontoKonto;

                            // Supplier items post the net discount to the discount account and the
                            // tax share to the input tax account. A positive payment puts both on
                            // Haben, while 0 or below puts them on Soll.
                            if (kontoSoll.KontoArt == KontoArt.Lieferant)
                            {
                                this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, skontoKonto, kontoHaben, skontoBetrag - skontoSteuer, op.ZahlungsBetrag > 0 ? KontoSeite.Haben : KontoSeite.Soll, null, null, op.AktBuchung.AktStSchl, skontoText);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, vstKonto, kontoHaben, skontoSteuer, op.ZahlungsBetrag > 0 ? KontoSeite.Haben : KontoSeite.Soll, null, null, op.AktBuchung.AktStSchl, "VSt.aus " + skontoText);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                            }
                            // Customer items post to the discount account and the output tax
                            // account. A negative payment puts both on Soll, while 0 or above puts
                            // them on Haben. For any other KontoArt no discount lines are written,
                            // although the header sums above are still updated.
                            if (kontoSoll.KontoArt == KontoArt.Kunde)
                            {
                                this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, skontoKonto, kontoHaben, skontoBetrag - skontoSteuer, op.ZahlungsBetrag < 0 ? KontoSeite.Soll : KontoSeite.Haben, null, null, op.AktBuchung.AktStSchl, skontoText);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, mwstKonto, kontoHaben, skontoSteuer, op.ZahlungsBetrag < 0 ? KontoSeite.Soll : KontoSeite.Haben, null, null, op.AktBuchung.AktStSchl, "MwSt.aus " + skontoText);
                                aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                            }
                        }
                        // Reduces the remainder by payment and discount with the sign of the
                        // payment. Example: Restbetrag 100, ZahlungsBetrag 95, SkontoAbzug 5 gives
                        // 100 − 100 = 0. For a credit note, −100 − (−95 − 5) also gives 0.
                        op.Restbetrag = op.ZahlungsBetrag > 0 ? op.Restbetrag - (op.ZahlungsBetrag + op.SkontoAbzug) : op.Restbetrag - (op.ZahlungsBetrag - op.SkontoAbzug);

                        // Exchange differences are posted after the remainder is updated and
                        // before the item is settled or saved.
                        KursDifferenzBuchen(aktBuchung, op);

                        // Exactly 0 settles the item with the voucher date; any other remainder
                        // keeps it open and releases its payment flags ZVSammel and
                        // ZahlungGesperrt so it can be paid again.
                        if (op.Restbetrag == 0)
                        {
                            op.OPAusbuchen(new ZephirDate(aktBuchung.Belegdatum));
                        }
                        else
                        {
                            op.ZVSammel = false;
                            op.ZahlungGesperrt = false;
                            op.Save();
                        }

                        // Only items that point to a source document update it. The document is
                        // marked paid when the remainder is 0, and its BereitsBezahlt value is
                        // taken from the booking for this item.
                        if (op.AktBuchung.UrBelegID != 0)
                        {
                            IBeleg beleg = Belege.BelegLaden(op.AktBuchung.UrBelegID);

                            try
                            {
                                beleg.QueryEditmode();

                                if (op.Restbetrag == 0) beleg.Bezahlt = true;

                                beleg.BereitsBezahlt = aktBuchung.BereitsBezahlt(op);

                                beleg.Save();
                            }
                            finally
                            {
                                // The finally block releases the document lock even when Save
                                // throws; the exception still reaches the outer catch and rolls
                                // back.
                                beleg.LeaveEditmode();
                            }

                        }

                        op.LeaveEditmode();
                    }
                }
                // If the booking's debit account is the bank account (direct debit), the bank line
                // carries only Betrag. Otherwise the debit line (Verbindlichkeiten) carries Betrag
                // plus the total discount. Example: Betrag 95 and SkontoBetrag 5 give 95 on the
                // bank side and 100 on the counter account.
                if (DatensatzToolkit.Vergleich((IDatabaseRow)aktBuchung.KontoSoll, (IDatabaseRow)konto))
                {
                    this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, aktBuchung.KontoSoll, aktBuchung.KontoHaben, aktBuchung.Betrag, KontoSeite.Soll, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                }
                else
                {
                    this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, aktBuchung.KontoSoll, aktBuchung.KontoHaben, aktBuchung.Betrag + Math.Abs(aktBuchung.SkontoBetrag), KontoSeite.Soll, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                }

                // Mirror of the check above for the credit side: the bank line gets Betrag, and
                // the Forderungen or other credit account gets Betrag plus the absolute discount
                // total.
                if (DatensatzToolkit.Vergleich((IDatabaseRow)aktBuchung.KontoHaben, (IDatabaseRow)konto))
                {
                    this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, aktBuchung.KontoHaben, aktBuchung.KontoSoll, aktBuchung.Betrag, KontoSeite.Haben, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                }
                else
                {
                    this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, aktBuchung.KontoHaben, aktBuchung.KontoSoll, aktBuchung.Betrag + Math.Abs(aktBuchung.SkontoBetrag), KontoSeite.Haben, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                }

                // Records the booked bank account; a konto that is not a SachKonto makes this cast
                // throw, and the transaction is rolled back.
                this.sachKonto          = (SachKonto) konto;
                BuchungID		= aktBuchung.ID;
                Verbucht        = true;
                // Save runs inside the transaction, so the booked flag and BuchungID are committed
                // together with the entry lines.
                Save();
                dbConn.Commit();
                modified = false;
            }
            catch (Exception e)
            {
                // Every change made since BeginTransaction is undone, including the open items
                // saved or settled in the loop.
                dbConn.Rollback();
                throw e;
            }
        }

        /// <summary>
        /// Posts the exchange gain or loss of one open item as three entry lines on the current
        /// booking. It runs only for a payment in a currency other than the Mandant's, when the
        /// item's two rates differ and KursGuV is not 0.
        /// </summary>
        public void KursDifferenzBuchen(Standardbuchung aktBuchung, OffenePosten op)
        {
            // Any one of the three conditions skips the method; in particular, a payment in the
            // Mandant's own currency never gets exchange lines.
            if (this.währungID == User.Current.Mandant.WährungID || op.Kurs == op.Zahlungskurs || op.KursGuV == 0)
                return;

            //Zuordnung der Kursdifferenzkonten übernehmen 
            IKontoInterface kursKonto;
            // The partner's counter account: Verbindlichkeiten for suppliers, and Forderungen for
            // customers and for any other KontoArt.
            IKontoInterface gegenKonto;

            // The sign selects loss or gain, and the lines carry its absolute value. Example:
            // KursGuV −12.50 writes three "Kursverlust" lines of 12.50 each.
            decimal kursGuV = op.KursGuV;

            //Zuordnung der Belegnummern
            bool übernahme = false;
            // The booking's document numbers are saved so they can be restored at the end.
            string belegNr1 = aktBuchung.Belegnummer1;
            string belegNr2 = aktBuchung.Belegnummer2;

            // Only when the booking has no document numbers are the item's numbers lent to it for
            // these lines. The lines are attached to the field this.aktBuchung, while the numbers
            // are set on the parameter; both callers here pass the field, so the two are the same
            // booking.
            if (belegNr1 == "" && belegNr2 == "")
            {
                übernahme = true;
                aktBuchung.Belegnummer1 = op.BelegNr1;
                aktBuchung.Belegnummer2 = op.BelegNr2;
            }

            if (kursGuV < 0)
            {
                // A missing loss account throws; inside Verbuchen this rolls back the whole
                // payment.
                kursKonto = FiBuParameter.GetFibuParameter().AufwendungenKurskonto;

                if (kursKonto == null) throw new ApplicationException(Sprachtools.Translate("Bitte legen Sie das Konto für Aufwendungen aus Kursdifferenzen in der FiBu-Einrichtung fest!"));

                //Aufwendungen aus Kursdifferenzen
                if (op.Geschäftspartner.PersonKonto.KontoArt == KontoArt.Lieferant)
                {
                    gegenKonto = FiBuParameter.GetFibuParameter().Verbindlichkeitenkonto;
                }
                else
                {
                    gegenKonto = FiBuParameter.GetFibuParameter().Forderungenkonto;
                }

                // The loss is written as partner against loss account (Haben), loss account
                // against partner (Soll), and partner-type counter account against loss account
                // (Haben).
                this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, op.Geschäftspartner.PersonKonto, kursKonto, Math.Abs(kursGuV), KontoSeite.Haben, null, null, aktBuchung.AktStSchl, "Kursverlust");
                this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, kursKonto, op.Geschäftspartner.PersonKonto, Math.Abs(kursGuV), KontoSeite.Soll, null, null, aktBuchung.AktStSchl, "Kursverlust");
                this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, gegenKonto, kursKonto, Math.Abs(kursGuV), KontoSeite.Haben, null, null, aktBuchung.AktStSchl, "Kursverlust");
            }
            else
            {
                // For a gain the same three pairings are written with the sides reversed and the
                // text "Kursgewinn"; a missing gain account throws as well.
                kursKonto = FiBuParameter.GetFibuParameter().ErträgeKurskonto;

                if (kursKonto == null) throw new ApplicationException(Sprachtools.Translate("Bitte legen Sie das Konto für Erträge aus Kursdifferenzen in der FiBu-Einrichtung fest!"));

                //Erträge aus Kursdifferenzen
                if (op.Geschäftspartner.PersonKonto.KontoArt == KontoArt.Lieferant)
                {
                    gegenKonto = FiBuParameter.GetFibuParameter().Verbindlichkeitenkonto;
                }
                else
                {
                    gegenKonto = FiBuParameter.GetFibuParameter().Forderungenkonto;
                }

                this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, op.Geschäftspartner.PersonKonto, kursKonto, Math.Abs(kursGuV), KontoSeite.Soll, null, null, aktBuchung.AktStSchl, "Kursgewinn");
                this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, kursKonto, op.Geschäftspartner.PersonKonto, Math.Abs(kursGuV), KontoSeite.Haben, null, null, aktBuchung.AktStSchl, "Kursgewinn");
                this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, gegenKonto, kursKonto, Math.Abs(kursGuV), KontoSeite.Soll, null, null, aktBuchung.AktStSchl, "Kursgewinn");

            }

            // Restores the empty document numbers, so the next open item can lend its own.
            if (übernahme)
            {//Zurücksetzen der Belegnummern
                aktBuchung.Belegnummer1 = belegNr1;
                aktBuchung.Belegnummer2 = belegNr2;
            }
        }

        /// <summary>
        /// Posting variant for the DATEV setting. A position with fewer than two open items gets
        /// one Standardbuchung for the position, and a position with more gets one Standardbuchung
        /// per item. Each booking pairs konto with the partner account parsed from the position's
        /// or item's number and ends with its own counter-account pair.
        /// </summary>
        void DatevZahlungVerbuchen(Sitzung aktSitzung, IKontoInterface konto, DateTime belegdatum, string belegNr, string buchungstext)
        {
            try
            {
                // One transaction covers every booking created here, so a failure in any position
                // rolls back all of them.
                dbConn.BeginTransaction();
                FiBuParameter paramaas = FiBuParameter.GetFibuParameter(user);

                foreach (Zahlungsposition pos in this.Zahlungsposition)
                {
                    if (pos.OffenePosten.Count < 2)
                    {
                        aktBuchung = new Standardbuchung(user);
                        aktBuchung.SkontoBetrag = pos.SkontoBetrag;   
                        aktBuchung.Belegdatum = belegdatum;
                        aktBuchung.SitzungID = aktSitzung.SitzungID;
                        aktBuchung.Herkunft = Herkunft.Zahlung;
                        aktBuchung.BuchungDatum = user.Datenbankverbindung.GetDate();
                        aktBuchung.AktPeriode = aktSitzung.AktPeriode;
                        aktBuchung.BuchungText = buchungstext;
                        aktBuchung.Belegnummer1 = belegNr;
                        // The original document number is taken from the first open item of the
                        // position.
                        aktBuchung.UrsprungsBelegnummer1 = ((OffenePosten)pos.OffenePosten[0]).BelegNr1;
                        if (this.ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != User.Current.Mandant.WährungID)
                        {
                            // Same conversion as in Verbuchen. Example: pos.Betrag 150 and Kurs
                            // 1.5 give 100.
                            aktBuchung.Betrag = FMath.Round(pos.Betrag / Kurs);
                        }
                        else
                        {
                            aktBuchung.Betrag = pos.Betrag;
                        }
                        aktBuchung.AktStSchl = new Steuerschlüssel(user, 0);
                        this.aktBuchung.SkontoEin = true;
                        aktBuchung.Kurs = this.Kurs;
                        aktBuchung.Währung = this.Währung;
                        // The number's first character sets the account type: K or k means Kunde,
                        // and anything else means Lieferant. The rest is trimmed and parsed.
                        // Example: "K 10023" gives Kunde 10023.
                        string kontonr = pos.KundenNummer;
                        KontoArt kontoTyp = KontoArt.Kein;
                        // A null or empty number leaves kontoTyp as Kein, and int.Parse then
                        // throws, which rolls back the transaction.
                        if (kontonr != null && kontonr.Length > 0)
                        {
                            kontoTyp = kontonr.StartsWith("K", StringComparison.InvariantCultureIgnoreCase) ? KontoArt.Kunde : KontoArt.Lieferant;
                            kontonr = kontonr.Substring(1).Trim();
                        }
                        if (this.ZahlungsArt == ZahlungsArt.Lastschrift)
                        {
                            aktBuchung.KontoSoll   = konto;
                            // For a direct debit the parsed partner account is the credit side of
                            // the header; for transfers and cheques it is the debit side.
                            aktBuchung.KontoHaben  = KontoFactory.CreateKonto(user, int.Parse(kontonr), kontoTyp);
                        }
                        else if (this.ZahlungsArt == ZahlungsArt.Überweisung || this.ZahlungsArt == ZahlungsArt.Scheck || this.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                        {
                            aktBuchung.KontoSoll   = KontoFactory.CreateKonto(user, int.Parse(kontonr), kontoTyp);
                            aktBuchung.KontoHaben = konto;
                        }
                        else
                        {
                            throw new ApplicationException(Sprachtools.Translate("Die Buchung der Zahlung dieser Art wird nicht unterstützt!"));
                        }
                        // The header is written first; the item lines below are added to this same
                        // booking.
                        aktBuchung.BuchungVerbuchen();
                        aktBuchung.SkontoBetrag = 0;

                        // The per-item handling matches Verbuchen: payment line, discount lines,
                        // remainder, exchange difference, settlement and document update.
                        foreach (OffenePosten op in pos.OffenePosten)
                        {
                            op.QueryEditmode();
                            if (ZahlungsArt == ZahlungsArt.Lastschrift)
                            {
                                kontoHaben = konto;
                                kontoSoll = op.Geschäftspartner.PersonKonto;

                                if (op.ZahlungsBetrag + op.SkontoAbzug < 0)
                                    kontoSeite = KontoSeite.Haben;
                                else
                                    kontoSeite = KontoSeite.Soll;
                            }
                            else if (ZahlungsArt == ZahlungsArt.Überweisung || ZahlungsArt == ZahlungsArt.Scheck || ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                            {
                                kontoHaben = konto;
                                kontoSoll = op.Geschäftspartner.PersonKonto;

                                if (op.ZahlungsBetrag + op.SkontoAbzug > 0)
                                    kontoSeite = KontoSeite.Soll;
                                else
                                    kontoSeite = KontoSeite.Haben;
                            }
                            else
                            {
                                throw new ApplicationException(Sprachtools.Translate("Die Buchung der Zahlung dieser Art wird nicht unterstützt!"));
                            }

                            decimal gesamtBetrag = FMath.Round(Math.Abs(op.ZahlungsBetrag) + op.SkontoAbzug);
                            decimal betrag = FMath.Round(Math.Abs(op.ZahlungsBetrag));
                            // Unlike Verbuchen, this converts only when the item's two rates
                            // differ, and rounds once. Example: 100 × 1.2 / 1.5 = 80.
                            if (ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != User.Current.Mandant.WährungID && op.Kurs != op.Zahlungskurs)
                            {
                                gesamtBetrag = FMath.Round(gesamtBetrag * op.Kurs / op.Zahlungskurs);
                                betrag = FMath.Round(betrag * op.Kurs / op.Zahlungskurs);
                            }
                            // n2 formats with the current culture's group separator, unlike F2 in
                            // Verbuchen. Example: 1234.5 becomes "1,234.50" under en-US.
                            aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, kontoSoll, kontoHaben, gesamtBetrag, kontoSeite, null, null, aktBuchung.AktStSchl, "Zahlung " + op.KontoNr + "/RNr." + op.BelegnummerFürVerwendungszweck + "/ZB " + betrag.ToString("n2"));
                            aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);

                            if (op.SkontoAbzug != 0)
                            {
                                string skontoText = "Skonto " + op.KontoNr + "/RNr." + op.BelegnummerFürVerwendungszweck + "/ZB " + betrag.ToString("n2");
                                decimal skontoBetrag = op.SkontoAbzug;
                                decimal skontoMwSt = op.AktBuchung.AktStSchl.Steuersatz;
                                decimal skontoSteuer = FMath.Round(op.SkontoAbzug - FMath.BruttoSteuernAbschlagen(op.SkontoAbzug, skontoMwSt));

                                // The discount is converted whenever the currencies differ, even
                                // if the two rates are equal.
                                if (this.ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != User.Current.Mandant.WährungID)
                                {
                                    skontoBetrag = FMath.Round(skontoBetrag * op.Kurs / op.Zahlungskurs);
                                    skontoSteuer = FMath.Round(skontoSteuer * op.Kurs / op.Zahlungskurs);
                                }

                                if (op.ZahlungsBetrag < 0)
                                {
                                    aktBuchung.SkontoBetrag -= skontoBetrag;
                                    aktBuchung.SkontoSteuer -= skontoSteuer;
                                }
                                else
                                {
                                    aktBuchung.SkontoBetrag += skontoBetrag;
                                    aktBuchung.SkontoSteuer += skontoSteuer;
                                }
                                IKontoInterface vstKonto = op.AktBuchung.AktStSchl.VstKonto;
                                IKontoInterface mwstKonto = op.AktBuchung.AktStSchl.MwStKonto;
                                IKontoInterface skontoKonto = op.AktBuchung.AktStSchl.SkontoKonto;

                                if (kontoSoll.KontoArt == KontoArt.Lieferant)
                                {
                                    this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, skontoKonto, kontoHaben, skontoBetrag - skontoSteuer, op.ZahlungsBetrag > 0 ? KontoSeite.Haben : KontoSeite.Soll, null, null, op.AktBuchung.AktStSchl, skontoText);
                                    aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                    aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, vstKonto, kontoHaben, skontoSteuer, op.ZahlungsBetrag > 0 ? KontoSeite.Haben : KontoSeite.Soll, null, null, op.AktBuchung.AktStSchl, "VSt.aus " + skontoText);
                                    aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                }
                                if (kontoSoll.KontoArt == KontoArt.Kunde)
                                {
                                    this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, skontoKonto, kontoHaben, skontoBetrag - skontoSteuer, op.ZahlungsBetrag < 0 ? KontoSeite.Soll : KontoSeite.Haben, null, null, op.AktBuchung.AktStSchl, skontoText);
                                    aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                    aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, mwstKonto, kontoHaben, skontoSteuer, op.ZahlungsBetrag < 0 ? KontoSeite.Soll : KontoSeite.Haben, null, null, op.AktBuchung.AktStSchl, "MwSt.aus " + skontoText);
                                    aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                }
                            }
                            // Same remainder rule as in Verbuchen; only exactly 0 settles the
                            // item.
                            op.Restbetrag = op.ZahlungsBetrag > 0 ? op.Restbetrag - (op.ZahlungsBetrag + op.SkontoAbzug) : op.Restbetrag - (op.ZahlungsBetrag - op.SkontoAbzug);

                            // Called with the field aktBuchung, which is the booking of this
                            // position.
                            KursDifferenzBuchen(aktBuchung, op);

                            if (op.Restbetrag == 0)
                            {
                                op.OPAusbuchen(new ZephirDate(aktBuchung.Belegdatum));
                            }
                            else
                            {
                                op.ZVSammel = false;
                                op.ZahlungGesperrt = false;
                                op.Save();
                            }

                            // Updates the source document of the item as in Verbuchen; the finally
                            // block releases its lock.
                            if (op.AktBuchung.UrBelegID != 0)
                            {
                                IBeleg beleg = Belege.BelegLaden(op.AktBuchung.UrBelegID);

                                try
                                {
                                    beleg.QueryEditmode();

                                    if (op.Restbetrag == 0) beleg.Bezahlt = true;

                                    beleg.BereitsBezahlt = aktBuchung.BereitsBezahlt(op);

                                    beleg.Save();

                                }
                                finally
                                {
                                    beleg.LeaveEditmode();
                                }


                            }
                            op.LeaveEditmode();
                        }
                        // Closing pair for the position. For a direct debit, bank against
                        // Forderungen for pos.Betrag on Soll, and Forderungen against bank for
                        // pos.Betrag plus the absolute discount on Haben. Transfers book
                        // Verbindlichkeiten for the larger amount and the bank for pos.Betrag.
                        if (ZahlungsArt == ZahlungsArt.Lastschrift)
                        {
                            // These closing lines use pos.Betrag as stored, not the converted
                            // aktBuchung.Betrag.
                            this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, aktBuchung.KontoSoll, paramaas.Forderungenkonto, pos.Betrag, KontoSeite.Soll, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                            this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, paramaas.Forderungenkonto, aktBuchung.KontoSoll, pos.Betrag + Math.Abs(aktBuchung.SkontoBetrag), KontoSeite.Haben, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                        }
                        else if (ZahlungsArt == ZahlungsArt.Überweisung || ZahlungsArt == ZahlungsArt.Scheck || ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                        {
                            // Example: pos.Betrag 95 and a discount sum of 5 give 100 on
                            // Verbindlichkeiten (Soll) and 95 on the bank line (Haben).
                            this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, paramaas.Verbindlichkeitenkonto, aktBuchung.KontoHaben, pos.Betrag + Math.Abs(aktBuchung.SkontoBetrag), KontoSeite.Soll, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                            this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, aktBuchung.KontoHaben, paramaas.Verbindlichkeitenkonto, pos.Betrag, KontoSeite.Haben, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                        }
                    }
                    else
                    {
                        // Positions with two or more items: every item gets its own header
                        // booking, built like the one above but from the item's values.
                        foreach (OffenePosten op in pos.OffenePosten)
                        {
                            aktBuchung = new Standardbuchung(user);
                            aktBuchung.SkontoBetrag = op.SkontoAbzug;
                            aktBuchung.Belegdatum = belegdatum;
                            aktBuchung.SitzungID = aktSitzung.SitzungID;
                            aktBuchung.Herkunft = Herkunft.Zahlung;
                            aktBuchung.BuchungDatum = user.Datenbankverbindung.GetDate();
                            aktBuchung.AktPeriode = aktSitzung.AktPeriode;
                            aktBuchung.BuchungText = buchungstext;
                            aktBuchung.Belegnummer1 = belegNr;
                            // The original document number is the item's own BelegNr1.
                            aktBuchung.UrsprungsBelegnummer1 = op.BelegNr1;
                            if (this.ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != User.Current.Mandant.WährungID)
                            {
                                // The converted header amount is the item's payment divided by the
                                // payment rate.
                                aktBuchung.Betrag = FMath.Round(op.ZahlungsBetrag / Kurs);
                            }
                            else
                            {
                                aktBuchung.Betrag = op.ZahlungsBetrag;
                            }
                            aktBuchung.AktStSchl = new Steuerschlüssel(user, 0);
                            this.aktBuchung.SkontoEin = true;
                            aktBuchung.Kurs = this.Kurs;
                            aktBuchung.Währung = this.Währung;

                            // The partner number comes from the item's KontoNr and is split into
                            // type and number as for positions.
                            string kontonr = op.KontoNr;
                            KontoArt kontoTyp = KontoArt.Kein;
                            if (kontonr != null && kontonr.Length > 0)
                            {
                                kontoTyp = kontonr.StartsWith("K", StringComparison.InvariantCultureIgnoreCase) ? KontoArt.Kunde : KontoArt.Lieferant;
                                kontonr = kontonr.Substring(1).Trim();
                            }
                            if (this.ZahlungsArt == ZahlungsArt.Lastschrift)
                            {
                                aktBuchung.KontoSoll = konto;
                                // The parsed partner account goes opposite konto, as in the
                                // position branch.
                                aktBuchung.KontoHaben = KontoFactory.CreateKonto(user, int.Parse(kontonr), kontoTyp);
                            }
                            else if (this.ZahlungsArt == ZahlungsArt.Überweisung || this.ZahlungsArt == ZahlungsArt.Scheck || this.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                            {
                                aktBuchung.KontoSoll = KontoFactory.CreateKonto(user, int.Parse(kontonr), kontoTyp);
                                aktBuchung.KontoHaben = konto;
                            }
                            else
                            {
                                throw new ApplicationException(Sprachtools.Translate("Die Buchung der Zahlung dieser Art wird nicht unterstützt!"));
                            }
                            // Each item's header is written before its entry lines, so they attach
                            // to this new booking.
                            aktBuchung.BuchungVerbuchen();
                            // Cleared so the discount added below counts this item only.
                            aktBuchung.SkontoBetrag = 0;

                            // The item is locked only after its header booking has been written.
                            op.QueryEditmode();
                            if (this.ZahlungsArt == ZahlungsArt.Lastschrift)
                            {
                                kontoHaben = konto;
                                kontoSoll = op.Geschäftspartner.PersonKonto;

                                if (op.ZahlungsBetrag + op.SkontoAbzug < 0)
                                    kontoSeite = KontoSeite.Haben;
                                else
                                    kontoSeite = KontoSeite.Soll;
                            }
                            else if (this.ZahlungsArt == ZahlungsArt.Überweisung || this.ZahlungsArt == ZahlungsArt.Scheck || this.ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                            {
                                kontoHaben = konto;
                                kontoSoll = op.Geschäftspartner.PersonKonto;

                                if (op.ZahlungsBetrag + op.SkontoAbzug > 0)
                                    kontoSeite = KontoSeite.Soll;
                                else
                                    kontoSeite = KontoSeite.Haben;
                            }
                            else
                            {
                                throw new ApplicationException(Sprachtools.Translate("Die Buchung der Zahlung dieser Art wird nicht unterstützt!"));
                            }

                            decimal gesamtBetrag = FMath.Round(Math.Abs(op.ZahlungsBetrag) + op.SkontoAbzug);
                            decimal betrag = FMath.Round(Math.Abs(op.ZahlungsBetrag));
                            // Converts only when the currencies and the two rates differ, as in
                            // the position branch.
                            if (this.ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != User.Current.Mandant.WährungID && op.Kurs != op.Zahlungskurs)
                            {
                                gesamtBetrag = FMath.Round(gesamtBetrag * op.Kurs / op.Zahlungskurs);
                                betrag = FMath.Round(betrag * op.Kurs / op.Zahlungskurs);
                            }
                            // Per-item payment line with the n2-formatted amount in the text.
                            aktBuchungsvorgang = new Buchungsvorgang(aktBuchung, kontoSoll, kontoHaben, gesamtBetrag, kontoSeite, null, null, aktBuchung.AktStSchl, "Zahlung " + op.KontoNr + "/RNr." + op.BelegnummerFürVerwendungszweck + "/ZB " + betrag.ToString("n2"));
                            aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                            if (op.SkontoAbzug != 0)
                            {
                                string skontoText = "Skonto " + op.KontoNr + "/RNr." + op.BelegnummerFürVerwendungszweck + "/ZB " + betrag.ToString("n2");
                                decimal skontoBetrag        = op.SkontoAbzug;
                                decimal skontoMwSt          = op.AktBuchung.AktStSchl.Steuersatz;
                                decimal skontoSteuer        = FMath.Round(op.SkontoAbzug - FMath.BruttoSteuernAbschlagen(op.SkontoAbzug, skontoMwSt));

                                if (this.ZahlungsArt == ZahlungsArt.Auslandsüberweisung && währungID != User.Current.Mandant.WährungID)
                                {
                                    skontoBetrag = FMath.Round(skontoBetrag * op.Kurs / op.Zahlungskurs);
                                    skontoSteuer = FMath.Round(skontoSteuer * op.Kurs / op.Zahlungskurs);
                                }
                                if (op.ZahlungsBetrag < 0)
                                {
                                    aktBuchung.SkontoBetrag -= skontoBetrag;
                                    aktBuchung.SkontoSteuer -= skontoSteuer;
                                }
                                else
                                {
                                    aktBuchung.SkontoBetrag += skontoBetrag;
                                    aktBuchung.SkontoSteuer += skontoSteuer;
                                }
                                IKontoInterface vstKonto = op.AktBuchung.AktStSchl.VstKonto;
                                IKontoInterface mwstKonto = op.AktBuchung.AktStSchl.MwStKonto;
                                IKontoInterface skontoKonto = op.AktBuchung.AktStSchl.SkontoKonto;

                                if (kontoSoll.KontoArt == KontoArt.Lieferant)
                                {
                                    this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, skontoKonto, kontoHaben, skontoBetrag - skontoSteuer, op.ZahlungsBetrag > 0 ? KontoSeite.Haben : KontoSeite.Soll, null, null, op.AktBuchung.AktStSchl, skontoText);
                                    aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                    aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, vstKonto, kontoHaben, skontoSteuer, op.ZahlungsBetrag > 0 ? KontoSeite.Haben : KontoSeite.Soll, null, null, op.AktBuchung.AktStSchl, "VSt.aus " + skontoText);
                                    aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                }
                                if (kontoSoll.KontoArt == KontoArt.Kunde)
                                {
                                    this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, skontoKonto, kontoHaben, skontoBetrag - skontoSteuer, op.ZahlungsBetrag < 0 ? KontoSeite.Soll : KontoSeite.Haben, null, null, op.AktBuchung.AktStSchl, skontoText);
                                    aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                    aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, mwstKonto, kontoHaben, skontoSteuer, op.ZahlungsBetrag < 0 ? KontoSeite.Soll : KontoSeite.Haben, null, null, op.AktBuchung.AktStSchl, "MwSt.aus " + skontoText);
                                    aktBuchungsvorgang.SpeichernBelegNr(op.BelegNr1, op.BelegNr2);
                                }
                            }
                            // Example: Restbetrag 100, ZahlungsBetrag 95, SkontoAbzug 5 leaves 0,
                            // so the item is settled.
                            op.Restbetrag = op.ZahlungsBetrag > 0 ? op.Restbetrag - (op.ZahlungsBetrag + op.SkontoAbzug) : op.Restbetrag - (op.ZahlungsBetrag - op.SkontoAbzug);

                            KursDifferenzBuchen(aktBuchung, op);

                            if (op.Restbetrag == 0)
                            {
                                op.OPAusbuchen(new ZephirDate(aktBuchung.Belegdatum));
                            }
                            else
                            {
                                op.ZVSammel = false;
                                op.ZahlungGesperrt = false;
                                op.Save();
                            }
                            if (op.AktBuchung.UrBelegID != 0)
                            {
                                IBeleg beleg = Belege.BelegLaden(op.AktBuchung.UrBelegID);

                                try
                                {
                                    beleg.QueryEditmode();

                                    if (op.Restbetrag == 0) beleg.Bezahlt = true;

                                    beleg.BereitsBezahlt = aktBuchung.BereitsBezahlt(op);

                                    beleg.Save();

                                }
                                finally
                                {
                                    beleg.LeaveEditmode();
                                }


                            }
                            // The item lock is released before the closing pair, which touches
                            // only the booking.
                            op.LeaveEditmode();

                            // Closing pair for this item's booking, the same as for positions but
                            // with op.ZahlungsBetrag as the base amount.
                            if (ZahlungsArt == ZahlungsArt.Lastschrift)
                            {
                                // Direct debit: bank against Forderungen on Soll for the payment,
                                // and Forderungen against bank on Haben for the payment plus the
                                // absolute discount.
                                this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, aktBuchung.KontoSoll, paramaas.Forderungenkonto, op.ZahlungsBetrag, KontoSeite.Soll, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                                this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, paramaas.Forderungenkonto, aktBuchung.KontoSoll, op.ZahlungsBetrag + Math.Abs(aktBuchung.SkontoBetrag), KontoSeite.Haben, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                            }
                            else if (ZahlungsArt == ZahlungsArt.Überweisung || ZahlungsArt == ZahlungsArt.Scheck || ZahlungsArt == ZahlungsArt.Auslandsüberweisung)
                            {
                                // Transfers: Verbindlichkeiten on Soll for the payment plus the
                                // discount, and the bank on Haben for the payment.
                                this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, paramaas.Verbindlichkeitenkonto, aktBuchung.KontoHaben, op.ZahlungsBetrag + Math.Abs(aktBuchung.SkontoBetrag), KontoSeite.Soll, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                                this.aktBuchungsvorgang = new Buchungsvorgang(this.aktBuchung, aktBuchung.KontoHaben, paramaas.Verbindlichkeitenkonto, op.ZahlungsBetrag, KontoSeite.Haben, null, null, aktBuchung.AktStSchl, aktBuchung.BuchungText);
                            }
                        }
                    }
                }


                // As in Verbuchen, konto has to be a SachKonto or this cast throws and everything
                // is rolled back.
                this.sachKonto          = (SachKonto) konto;
                // When several bookings were created, the payment keeps only the ID of the last
                // one.
                BuchungID		= aktBuchung.ID;
                Verbucht        = true;
                // Booked flag and BuchungID are saved inside the transaction before Commit.
                Save();
                dbConn.Commit();
                modified = false;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        #endregion

        #region Properties

        #region fix-Properties

        /// <summary>
        /// Read-only key; it is fixed by the insert in the first constructor or by the ID passed to
        /// the second.
        /// </summary>
        public int ID
        {
            get
            {
                return zahlungID;
            }
        }

        /// <summary>
        /// Loaded from the row only; Save writes the current user's ID to that column instead of
        /// this value.
        /// </summary>
        public int BearbeiterID
        {
            get
            {
                return bearbeiterID;
            }
        }

        /// <summary>
        /// Set to the header booking's ID once a booking succeeds; 0 for a new payment.
        /// </summary>
        public int BuchungID
        {
            get
            {
                return buchungID;
            }
            set
            {
                 buchungID = value;
            }
        }

        public bool Modified
        {
            get
            {
                return modified;
            }
            set
            {
                modified = value;
            }
        }

        /// <summary>
        /// Becomes true only after Delete has committed.
        /// </summary>
        public bool Deleted
        {
            get
            {
                return deleted;
            }
        }

        /// <summary>
        /// The literal false; a new payment already has its row inserted by the constructor.
        /// </summary>
        public bool IsNew
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region ZephirDate-Propertys


        /// <summary>
        /// When no due date is set, each get returns a new ZephirDate for the server's current date
        /// without storing it, so Save then writes that day.
        /// </summary>
        public ZephirDate DatumFällig
        {
            get
            {
                if (datumFällig != null)
                {
                    return datumFällig;
                }
                else
                {
                    // Uses only the date part of the server time.
                    return new ZephirDate(dbConn.GetDateTime().Date);
                }
            }
            set
            {
                datumFällig = value;
            }
        }

        /// <summary>
        /// Same fallback as DatumFällig; normally set by the constructor or by Load.
        /// </summary>
        public ZephirDate DatumErstellt
        {
            get
            {
                if (datumErstellt != null)
                {
                    return datumErstellt;
                }
                else
                {
                    return new ZephirDate(dbConn.GetDateTime().Date);
                }
            }
            set
            {
                datumErstellt = value;
            }
        }
        #endregion

        #region lazy Properties

        /// <summary>
        /// Loads the payment's positions on first access by querying their IDs and building one
        /// Zahlungsposition per ID; later calls return the cached list.
        /// </summary>
        public List<Zahlungsposition> Zahlungsposition
        {
            get
            {
                if (zahlungspositionList == null)
                {
                    zahlungspositionList = new List<Zahlungsposition>();
                    // Only the key column is selected; each Zahlungsposition constructor loads its
                    // own data.
                    IList liste = dbConn.getSingleColumn("SELECT ZahlungspositionID FROM zahlungsposition WHERE ZahlungID=" + zahlungID);

                    // The foreach takes each returned value as a string, and int.Parse turns it
                    // back into an ID.
                    foreach (string strid in liste)
                    {
                        Zahlungsposition pos = new Zahlungsposition(user, int.Parse(strid));
                        zahlungspositionList.Add(pos);
                    }
                }
                return zahlungspositionList;
            }
        }

        /// <summary>
        /// Lists the open items assigned to this payment's positions through opzahlungzuordnung,
        /// and caches the list on first access.
        /// </summary>
        public List<OffenePosten> OPListe
        {
            get
            {
                if (opList == null)
                {
                    opList = new List<OffenePosten>();
                    // The WHERE clause on ZahlungID drops assignments without a matching position;
                    // an item assigned to two positions of this payment is listed twice.
                    IList liste = dbConn.getSingleColumn("SELECT OPID FROM opzahlungzuordnung o LEFT JOIN zahlungsposition z ON z.ZahlungspositionID=o.ZahlungspositionID WHERE ZahlungID=" + ID);

                    foreach (string strid in liste)
                    {
                        OffenePosten pos = new OffenePosten(user, int.Parse(strid));
                        opList.Add(pos);
                    }
                }
                return opList;
            }
        }

        #endregion

        #region normale Datenfelder
        public bool AWVMeldung
        {
            get
            {
                return awvMeldung;
            }
            set
            {
                awvMeldung = value;
            }
        }
        public string Firmenname
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Strasse
        {
            get
            {
                return strasse;
            }
            set
            {
                strasse = value;
            }
        }

        public string Ort
        {
            get
            {
                return ort;
            }
            set
            {
                ort = value;
            }
        }

        public string Bankname
        {
            get
            {
                return bankname;
            }
            set
            {
                bankname = value;
            }
        }

        public string Firmenname2
        {
            get
            {
                return name2;
            }
            set
            {
                name2 = value;
            }
        }

        /// <summary>
        /// Bank account and bank code of the payment row; both are read and written by Load and
        /// Save.
        /// </summary>
        public long KontoNr
        {
            get
            {
                return kontoNr;
            }
            set
            {
                kontoNr = value;
            }
        }

        public long BLZ
        {
            get
            {
                return blz;
            }
            set
            {
                blz = value;
            }
        }

        /// <summary>
        /// KontoNr_A, BLZ_A and Währung_A are only for foreign transfers: getting or setting them
        /// for any other ZahlungsArt throws NotImplementedException. Load and Save do not touch
        /// them.
        /// </summary>
        public long KontoNr_A
        {
            get
            {
                // The check uses the current ZahlungsArt, so the type has to be set before these
                // values are used.
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung) throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));

                return kontoNr_A;
            }
            set
            {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung) throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));

                kontoNr_A = value;
            }
        }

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

        public string Währung_A
        {
            get
            {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung) throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));

                return währung_A;
            }
            set
            {
                if (ZahlungsArt != ZahlungsArt.Auslandsüberweisung) throw new NotImplementedException(Sprachtools.Translate("Nur für den Auslandszahlungsverkehr relevant!"));

                währung_A = value;
            }
        }

        public string Dateiname
        {
            get
            {
                return dateiname;
            }
            set
            {
                dateiname = value;
            }
        }

        /// <summary>
        /// The running number; Save writes this object to the LfdNummer column.
        /// </summary>
        public LaufendeNummer Nummer
        {
            get
            {
                return lfdNummer;
            }
            set
            {
                lfdNummer = value;
            }
        }

        public Herkunft Herkunft
        {
            get
            {
                return herkunft;
            }
            set
            {
                herkunft = value;
            }
        }

        /// <summary>
        /// Checked by Verbuchen and Delete; set by the booking paths and by Load.
        /// </summary>
        public bool Verbucht
        {
            get
            {
                return verbucht;
            }
            set
            {
                verbucht = value;
            }
        }

        public ZahlungsArt ZahlungsArt
        {
            get
            {
                return zahlungsArt;
            }
            set
            {
                zahlungsArt = value;
            }
        }

        public decimal GesamtBetrag
        {
            get
            {
                return gesamtBetrag;
            }
            set
            {
                gesamtBetrag = value;
            }
        }

        /// <summary>
        /// Only held in memory; Load and Save do not use it.
        /// </summary>
        public decimal GesamtBetragVorkommastellen
        {
            get
            {
                return gesamtBetragVorkommastellen;
            }
            set
            {
                gesamtBetragVorkommastellen = value;
            }
        }

        public long GesamtBLZ
        {
            get
            {
                return gesamtBLZ;
            }
            set
            {
                gesamtBLZ = value;
            }
        }

        public long GesamtKontoNr
        {
            get
            {
                return gesamtKontoNr;
            }
            set
            {
                gesamtKontoNr = value;
            }
        }

        public int AnzahlDatensätze
        {
            get
            {
                return anzahlDatensätze;
            }
            set
            {
                anzahlDatensätze = value;
            }
        }

        /// <summary>
        /// Divisor for foreign transfer amounts in both booking paths; 1.00 for a new payment.
        /// </summary>
        public decimal Kurs
        {
            get
            {
                return kurs;
            }
            set
            {
                kurs = value;
            }
        }

        /// <summary>
        /// Resolves the currency from währungID on first access and caches it. Load updates
        /// währungID but not this cache.
        /// </summary>
        public Währung Währung
        {
            get
            {
                if (währung == null)
                {
                    währung = Währung.GetByID(währungID);
                }
                return währung;
            }
            // Keeps the ID in step with the object; null clears both and stores ID 0.
            set
            {
                währung = value;
                währungID = value != null ? value.ID : 0;
            }
        }
        #endregion

        #endregion

        #region Methods

        #region IDatensatz Member

        /// <summary>
        /// Writes every stored column back to the zahlung row by its ID, then clears modified and
        /// informs the row locker. Both booking paths call it inside their transactions.
        /// </summary>
        public void Save()
        {
            // SachKontoID receives the SachKonto object, WaehrungID the Währung object and
            // LfdNummer the LaufendeNummer object; BearbeiterID is the current user's ID, not the
            // loaded value.
            dbConn.UpdateValues("zahlung", "ZahlungID=" + this.ID,
                new Parameter("BuchungID", (DB_Connection.NullsafeInt(BuchungID))),
                new Parameter("Kontonummer", this.KontoNr),
                new Parameter("BLZ", this.BLZ),
                new Parameter("SachKontoID", this.sachKonto),
                new Parameter("BearbeiterID", DB_Connection.NullsafeInt(user.UserID)),
                new Parameter("dateErstellt", DatumErstellt),
                new Parameter("dateFaellig", DatumFällig),
                new Parameter("eHerkunft", Herkunft),
                new Parameter("eZahlungsart", ZahlungsArt),
                new Parameter("fpGesamtBetrag", this.GesamtBetrag),
                new Parameter("GesamtBLZ", this.GesamtBLZ),
                new Parameter("GesamtKontoNr",this.GesamtKontoNr),
                new Parameter("AnzahlC", this.AnzahlDatensätze),
                new Parameter("LfdNummer", Nummer),
                new Parameter("bVerbucht", Verbucht),
                new Parameter("aDateiname", Dateiname),
                new Parameter("aFirmenname", Firmenname),
                new Parameter("aFirmenname2", Firmenname2),
                new Parameter("WaehrungID", Währung),
                new Parameter("fpZahlungsKurs", Kurs));


            // The flag is cleared before the locker is informed, and the update is already written
            // at this point.
            modified = false;
            // Lets the DataRowLocker record that the row was changed by this object.
            rowVersionInfo.Modify();
        }

        /// <summary>
        /// Only clears the flag; field values stay as they are until the next Load.
        /// </summary>
        public void Reject()
        {
            modified = false;
        }

        public void SetModified()
        {
            modified = true;
        }

        #endregion

        #region  IDeletableDatensatz Member

        /// <summary>
        /// Deletes the payment with its positions in one transaction. It refuses only a payment
        /// that is booked and whose Herkunft is Zahlung; a booked payment of another origin can be
        /// deleted.
        /// </summary>
        public void Delete()
        {
            // Both conditions have to hold for the refusal.
            if (Verbucht && Herkunft == Herkunft.Zahlung)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Zahlung ist bereits gebucht und kann nicht gelöscht werden."));
            }

            // Open item updates, position deletes and the row delete are committed together or
            // rolled back together.
            try
            {
                dbConn.BeginTransaction();
                foreach (Zahlungsposition pos in this.Zahlungsposition)
                {
                    foreach (OffenePosten op in pos.OffenePosten)
                    {
                        op.QueryEditmode();
                        // Only items that are no longer in status Offen have their payment flags
                        // cleared and saved; open ones are just locked and released.
                        if (op.OPStatus != Opstatus.Offen)
                        {
                            op.ZahlungGesperrt = false;
                            op.ZVSammel = false;
                            op.Save();
                        }
                        op.LeaveEditmode();
                    }
                    // Each position is deleted after its items have been released.
                    pos.Delete();
                }

                // The zahlung row itself is deleted last, after all its positions.
                dbConn.DeleteRow("Zahlung", "ZahlungID=" + ID);
                dbConn.Commit();
                // Set only after Commit, so a rollback leaves the object marked as not deleted.
                deleted  = true;
                modified = false;
            }
            catch (Exception e)
            {
                dbConn.Rollback();
                throw e;
            }
        }

        #endregion

        #region ILockableDatensatz Member

        /// <summary>
        /// Tries to take the row lock. On success the row is reloaded so edits start from the
        /// stored state, and the result is true; if the locker returns false, so does this method.
        /// </summary>
        public bool QueryEditmode()
        {
            try
            {
                // The lock has to be held before Load, so no one else can change the row between
                // the reload and the edit.
                if (rowVersionInfo.QueryEditmode())
                {
                    Load();

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (EditmodeFailedException e)
            {
                // A lock held by another user becomes a translated ApplicationException naming
                // that user's full name.
                throw new ApplicationException(Sprachtools.Translate("Die Zahlung kann nicht bearbeitet werden da sie bereits von {0} bearbeitet wird" , e.User.VollName));
            }
        }

        /// <summary>
        /// Releases the lock taken by QueryEditmode.
        /// </summary>
        public void LeaveEditmode()
        {
            this.rowVersionInfo.LeaveEditmode();
        }

        /// <summary>
        /// True while this object holds the row lock, as reported by the locker.
        /// </summary>
        public bool Editiermodus
        {
            get
            {
                return rowVersionInfo.Editiermodus;
            }
        }

        #endregion

        #region  private Methoden

        /// <summary>
        /// Builds the locker for this row from the table name, key column and current ID, so it has
        /// to be called only after zahlungID is set.
        /// </summary>
        DataRowLocker CreateRowVersionInfo()
        {
            return new DataRowLocker(this.user, "zahlung", "ZahlungID", this.ID);
        }

        #endregion

        #endregion
    }
}
