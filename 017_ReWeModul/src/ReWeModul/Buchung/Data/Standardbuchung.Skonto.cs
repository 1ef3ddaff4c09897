/*
 * Books the cash-discount lines of a payment, runs a complete standard booking inside one database
 * transaction, picks the tax key used for a discount, splits an amount into net and tax parts, and
 * renumbers the later bookings of a fiscal year. StandardBuchungVerbuchen drives the main flow. It
 * writes the header, an optional recurring booking and the open items. Unless the booking is being
 * split, it then writes the booking lines, cost centres and balance carry-forward bookings, checks
 * the totals, and either commits or rolls back. SkontoVerbuchen reads aktOP.Skontosteuerschlüssel
 * and uses its rate and accounts, so that key must be set before it runs; SteuerschlüsselSuche is
 * one place that sets it. SkontoVerbuchen hands a LaufendeNummer from each line it writes to the
 * next line, and returns the number created after its last line.
 */
using BuchungModul;
using WindowsControlLibrary;
using System;
using FormularModul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Buchungsperiode;
using FiBuModul.Kostenstelle;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Zahlungsbedingungen;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Interfaces;
using DatabaseLibrary.Base;
using DatabaseLibrary;
using WaWi.Geschäftspartner;
using FiBuModul;

namespace ReWeModul.Buchung.Data
{
    /// <summary>
    /// Summary description for Standardbuchung.
    /// </summary>
    public partial class Standardbuchung : ILockableDatensatz, IStandardbuchung
    {
        /// <summary>
        /// Die Skontoabzugs-Endbuchung
        /// </summary>
        /// <param name="aktOP">Das aktuell ausgewählte Zahlungseingangs- oder Ausgangsdatensatz</param>
        /// <param name="aktuelleNummer">Die aktuelle Nummer</param>
        /// <returns>Die aktuelle Nummer</returns>
        private LaufendeNummer SkontoVerbuchen(OffenePosten aktOP, LaufendeNummer aktuelleNummer)
        {
            // Text for the discount lines: the booking text with the translated words "Zahlung "
            // and "Gutschrift " removed and "Skonto " put in front. For example, "Zahlung RE 4711"
            // becomes "Skonto RE 4711" when the translations are the German words themselves.
            string Text = Sprachtools.Translate("Skonto ") + BuchungText.Replace(Sprachtools.Translate("Zahlung "), "").Replace(Sprachtools.Translate("Gutschrift "), "");
            // With no discount, nothing is booked and the passed number is returned unchanged. A
            // negative discount is not excluded here and goes through the same branches as a
            // positive one.
            if (aktOP.SkontoAbzug != 0)
            {
                // The key is read from the open item and dereferenced on the next line, so a null
                // key throws a NullReferenceException there.
                Steuerschlüssel aktStSchl = aktOP.Skontosteuerschlüssel;
                decimal steuersatz = aktStSchl.Steuersatz;
                // SkontoSteuer is the discount minus what BruttoSteuernAbschlagen returns for it
                // at the key's rate, rounded to NachkommaStelle places. The discount account later
                // gets SkontoAbzug - SkontoSteuer and the tax account gets SkontoSteuer, so each
                // pair of lines adds up to exactly SkontoAbzug. For example, SkontoAbzug 11.90
                // with SkontoSteuer 1.90 gives lines of 10.00 and 1.90.
                decimal stSchlWert = aktOP.SkontoAbzug - FMath.BruttoSteuernAbschlagen(aktOP.SkontoAbzug, steuersatz);
                SkontoSteuer = Math.Round(stSchlWert, NachkommaStelle);
        				
                // Both tax accounts come from the key, and the partner type decides which one is
                // used: VstKonto in the supplier cases, MwStKonto in the customer cases. If the
                // key has no discount account, the customer discount account from the parameters
                // is used when either side is a customer; otherwise the supplier one is used, even
                // for a booking without any partner account.
                IKontoInterface konto4201VST = aktStSchl.VstKonto;
                IKontoInterface konto4701MwSt = aktStSchl.MwStKonto;
                // das Skontokonto ist aus dem Steuerschlüssel oder aus einem Standardparameter zu entnehmen
                IKontoInterface iKontoSkonto = aktStSchl.SkontoKonto ?? ((KontoHaben.KontoArt == KontoArt.Kunde || KontoSoll.KontoArt == KontoArt.Kunde) ? fibuParameter.KuSkontikonto : fibuParameter.LiSkontikonto);

                // Chooses the posting direction. The first branch runs when a partner is on the
                // Soll side and the remaining amount is positive, or on the Haben side and it is
                // negative. Otherwise, including a remaining amount of exactly 0, the else branch
                // books the same pairs with the sides swapped. Example: a customer on Haben with
                // Restbetrag -50 takes the first branch, while a customer on Soll with Restbetrag
                // -50 takes the else branch.
                if ((KontoSoll.KontoArt == KontoArt.Kunde && aktOP.Restbetrag > 0) || (KontoSoll.KontoArt == KontoArt.Lieferant && aktOP.Restbetrag > 0) ||
                    (KontoHaben.KontoArt == KontoArt.Lieferant && aktOP.Restbetrag < 0) || (KontoHaben.KontoArt == KontoArt.Kunde && aktOP.Restbetrag < 0))
                {
                    // The four checks are separate ifs rather than else-ifs, so when both sides
                    // are partner accounts, two pairs of lines are booked. Supplier on Soll: the
                    // net discount and the input tax are each posted against KontoHaben on the
                    // Haben side.
                    if (KontoSoll.KontoArt == KontoArt.Lieferant)
                    {
                        #region buchungsvorgang abc
                        // The first line of each pair carries the net discount on the discount
                        // account with the shared text. aktBuchVorgang is overwritten by every
                        // line, so after the method it holds only the last line written.
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             iKontoSkonto,
                                                             KontoHaben,
                                                             aktOP.SkontoAbzug - SkontoSteuer,
                                                             KontoSeite.Haben,
                                                             null, null, aktStSchl,
                                                             Text,
                                                             aktuelleNummer,
                                                             0);
                        // The open item's document numbers are stored on each line before the
                        // number for the next line is created.
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        // A new LaufendeNummer is built for the next line over bv.Nummer of the
                        // booking lines whose booking lies in a period of the current JahrID, and
                        // the number just used is passed in. Each following line in this method
                        // takes the number created after the line before it.
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        // Second line of the pair: the tax part SkontoSteuer on the input-tax
                        // account, with the same counter account and side, and the text prefixed
                        // with the translated "VSt.aus ".
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             konto4201VST,
                                                             KontoHaben, SkontoSteuer,
                                                             KontoSeite.Haben,
                                                             null, null,
                                                             aktStSchl,
                                                             Sprachtools.Translate("VSt.aus ") + Text,
                                                             aktuelleNummer, 0);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        #endregion
                    }
                    // Customer on Haben: the net discount and the output tax are posted against
                    // KontoSoll on the Soll side.
                    if (KontoHaben.KontoArt == KontoArt.Kunde)
                    {
                        #region
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             iKontoSkonto,
                                                             KontoSoll,
                                                             aktOP.SkontoAbzug - SkontoSteuer, KontoSeite.Soll,
                                                             null, null,
                                                             aktStSchl,
                                                             Text,
                                                             aktuelleNummer, 0);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        // Tax line for the customer case: SkontoSteuer on the output-tax account,
                        // with the text prefixed with the translated "MwSt.aus ".
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             konto4701MwSt,
                                                             KontoSoll,
                                                             SkontoSteuer, KontoSeite.Soll,
                                                             null, null,
                                                             aktStSchl,
                                                             Sprachtools.Translate("MwSt.aus ") + Text,
                                                             aktuelleNummer, 0);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        #endregion
                    }
                    // Supplier on Haben: the net discount and the input tax are posted against
                    // KontoSoll on the Soll side.
                    if (KontoHaben.KontoArt == KontoArt.Lieferant)
                    {
                        #region buchungsvorgang abc
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             iKontoSkonto,
                                                             KontoSoll, aktOP.SkontoAbzug - SkontoSteuer,
                                                             KontoSeite.Soll, null, null,
                                                             aktStSchl,
                                                             Text,
                                                             aktuelleNummer, 0);

                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             konto4201VST,
                                                             KontoSoll, SkontoSteuer,
                                                             KontoSeite.Soll, null, null, aktStSchl,
                                                             Sprachtools.Translate("VSt.aus ") + Text,
                                                             aktuelleNummer, 0);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        #endregion
                    }
                    // Customer on Soll: the net discount and the output tax are posted against
                    // KontoHaben on the Haben side.
                    if (KontoSoll.KontoArt == KontoArt.Kunde)
                    {
                        #region buchungsvorgang abc
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             iKontoSkonto,
                                                             KontoHaben, aktOP.SkontoAbzug - SkontoSteuer, KontoSeite.Haben,
                                                             null, null,
                                                             aktStSchl,
                                                             Text,
                                                             aktuelleNummer, 0);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             konto4701MwSt,
                                                             KontoHaben, SkontoSteuer,
                                                             KontoSeite.Haben, null, null, aktStSchl,
                                                             Sprachtools.Translate("MwSt.aus ") + Text,
                                                             aktuelleNummer, 0);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        #endregion
                    }
                }
                else
                {
                    // Reverse direction: the same four cases, accounts and amounts as in the first
                    // branch, but with the other side. Supplier on Soll now posts on the Soll side
                    // against KontoHaben.
                    if (KontoSoll.KontoArt == KontoArt.Lieferant)
                    {
                        #region buchungsvorgang abc
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             iKontoSkonto,
                                                             KontoHaben, aktOP.SkontoAbzug - SkontoSteuer,
                                                             KontoSeite.Soll, null, null, aktStSchl,
                                                             Text,
                                                             aktuelleNummer, 0);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             konto4201VST,
                                                             KontoHaben,
                                                             SkontoSteuer, KontoSeite.Soll,
                                                             null, null, aktStSchl,
                                                             Sprachtools.Translate("VSt.aus ") + Text,
                                                             aktuelleNummer, 0);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        #endregion
                    }
                    // Customer on Haben: posted against KontoSoll, now on the Haben side.
                    if (KontoHaben.KontoArt == KontoArt.Kunde)
                    {
                        #region buchungsvorgang abc
                        aktBuchVorgang = new Buchungsvorgang(this, iKontoSkonto,
                                                             KontoSoll, aktOP.SkontoAbzug - SkontoSteuer,
                                                             KontoSeite.Haben, null, null, aktStSchl,
                                                             Text,
                                                             aktuelleNummer, 0);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             konto4701MwSt,
                                                             KontoSoll, SkontoSteuer,
                                                             KontoSeite.Haben, null, null,
                                                             aktStSchl,
                                                             Sprachtools.Translate("MwSt.aus ") + Text,
                                                             aktuelleNummer, 0);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        #endregion
                    }
                    // Supplier on Haben: posted against KontoSoll on the Haben side, with the
                    // input-tax account for the tax part.
                    if (KontoHaben.KontoArt == KontoArt.Lieferant)
                    {
                        #region buchungsvorgang abc
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             iKontoSkonto,
                                                             KontoSoll, aktOP.SkontoAbzug - SkontoSteuer,
                                                             KontoSeite.Haben, null, null,
                                                             aktStSchl,
                                                             Text,
                                                             aktuelleNummer, 0);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             konto4201VST,
                                                             KontoSoll,
                                                             SkontoSteuer,
                                                             KontoSeite.Haben, null, null,
                                                             aktStSchl,
                                                             Sprachtools.Translate("VSt.aus ") + Text,
                                                             aktuelleNummer, 0);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        #endregion
                    }
                    // Customer on Soll: posted against KontoHaben on the Soll side, with the
                    // output-tax account for the tax part.
                    if (KontoSoll.KontoArt == KontoArt.Kunde)
                    {
                        #region buchungsvorgang abc
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             iKontoSkonto,
                                                             KontoHaben, aktOP.SkontoAbzug - SkontoSteuer,
                                                             KontoSeite.Soll, null, null,
                                                             aktStSchl,
                                                             Text,
                                                             aktuelleNummer, 0);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        aktBuchVorgang = new Buchungsvorgang(this,
                                                             konto4701MwSt, KontoHaben,
                                                             SkontoSteuer, KontoSeite.Soll,
                                                             null, null,
															 aktStSchl,
                                                             Sprachtools.Translate("MwSt.aus ") + Text,
                                                             aktuelleNummer, 0);
                        aktBuchVorgang.SpeichernBelegNr(aktOP.BelegNr1, aktOP.BelegNr2);
                        aktuelleNummer = new LaufendeNummer(dbConn, false, "buchungsvorgang bv" +
                                                                           " JOIN buchung b ON b.BuchungID=bv.BuchungID" +
                                                                           " JOIN buchungsperiode bp ON bp.PeriodeID=b.PeriodeID",
                                                             "bv.Nummer", "JahrID=" +
                                                             AktPeriode.JahrID.ToString(), false, aktuelleNummer.Nummer);
                        #endregion
                    }
                }
            }
            // The returned number is the one created after the last line and not yet given to any
            // line, so the caller can pass it on. When nothing was booked, it is the argument
            // itself.
            return aktuelleNummer;
        }
        /// <summary>
        /// Die Standardbuchung
        /// </summary>
        public bool StandardBuchungVerbuchen()
        {
            // The whole booking runs in one transaction on dbConn. The method either returns true
            // or throws; it never returns false.
            try
            {
                // Every step after this runs before the Commit, so an exception in any of them,
                // including the consistency checks, leads to a rollback in one of the catch
                // blocks.
                dbConn.BeginTransaction();
                // The booking header is written first, then the recurring booking and the open
                // items, in this order.
                BuchungVerbuchen();
                // WIEDERKEHREND
                if (PeriodischVerbuchen)
                {
                    // A recurring booking is saved from this booking and its accounts. A
                    // WiederkehrendeZBEDID of -1 makes it take the user's standard payment term;
                    // any other value is used as it is.
                    new WiederkehrendeBuchung(user, this, Konten)
                    {
                        wdhZahlbedingungID = WiederkehrendeZBEDID == -1 ? Zahlungsbedingung.GetStandardZBedingung(user).ID : WiederkehrendeZBEDID,
                        SollBesteuerung = fibuParameter.SollBesteuerung
                    }.Save();
                }
                // Open items are booked in every case, including when the booking is being split.
                OPVerbuchen();

                // While aufteilen is set, the booking lines, cost centres and carry-forward
                // bookings are skipped. Only the header, the recurring booking and the open items
                // are written before the checks.
                if (!aufteilen)
                {
                    BuchungsvorgängeBuchen();

                    // Cost centres are booked after the booking lines.
                    KostenstellenVerbuchen();
                    #region Saldovortrag soll

                    // saldovortrag soll
                    if ( AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr
                        || AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                        if (KontoSoll.Saldoübernahme)
                        {
                            // Carry-forward runs only in the last month of the previous year or
                            // while the annual closing is preliminary, and only for an account
                            // that takes over its balance. A second Standardbuchung for the Soll
                            // side is built from this one, and its header and lines are booked in
                            // the same run, without open items or checks of its own.
                            Standardbuchung stbuch = new Standardbuchung(this, KontoSeite.Soll, false);
                            stbuch.BuchungVerbuchen();
                            stbuch.BuchungsvorgängeBuchen();
                        }

                    // saldovortrag haben
                    if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr
                        || AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                        if (KontoHaben.Saldoübernahme)
                        {
                            // The same applies to the Haben side. When both accounts take over
                            // their balance, two carry-forward bookings are written.
                            Standardbuchung stbuch = new Standardbuchung(this, KontoSeite.Haben, false);
                            stbuch.BuchungVerbuchen();
                            stbuch.BuchungsvorgängeBuchen();
                        }

                    #endregion

                }

                // Totals are checked only after all lines are written. A failed check throws with
                // the prepared warning text, which leads to a rollback in one of the catch blocks.
                if (!KonsistenzPrüfungSumme())
                {
                    throw new ZephirIllegalOperationException(KonsistenzWarnung_Summe);
                }
                if (!KonsistenzPrüfungOPSumme())
                {
                    throw new ZephirIllegalOperationException(KonsistenzWarnung_OPSumme);
                }
                // Follow-up bookings run after the checks and before the Commit, so the checks do
                // not cover them, but they are rolled back with the rest on failure.
                Folgebuchung();
                dbConn.Commit();
                // After the commit, the split flag is reset and the object counts as stored and
                // unchanged.
                Aufteilen = false;

                isnew = false;
                modified = false;
                return true;
            }
            catch (ApplicationException exc)
            {
                // On an ApplicationException, the transaction is rolled back and a new
                // ApplicationException is thrown with a translated message containing the original
                // text. The field aufteilen is left as it was on this path.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler in der Buchung aufgetreten!\n{0}", new object[] { exc.Message }));
            }
            catch (Exception exc)
            {
                // Any other exception clears aufteilen, rolls back the transaction and is thrown
                // again.
                aufteilen = false;
                dbConn.Rollback();
                throw exc;
            }
        }


        /// <summary>
        /// Picks the tax key for an open item's discount. A new key is chosen only when there is a
        /// discount, the booking's own key is a null key, and a supplier or customer account is
        /// involved. For a partner with Intrastat country code "DE", it takes the purchase or sales
        /// key from the FiBu parameters; otherwise it uses the key that
        /// Zahlung.SteuerschlüsselSuchen finds for input or output tax. The choice is stored on
        /// aktOP.Skontosteuerschlüssel and returned. In every other case, the key already on the
        /// open item is returned, which can be null.
        /// </summary>
        private Steuerschlüssel SteuerschlüsselSuche(OffenePosten aktOP)
        {
            Steuerschlüssel stSchl = null;

            if (aktOP.SkontoAbzug != 0)
            {
                if (aktOP.AktBuchung.AktStSchl.Schlüsselart == SchlüsselArt.NullSchlüssel)
                {
                    // Suppliers are checked first, so for a booking with both a supplier side and
                    // a customer side the supplier rule applies. The supplier is loaded by the
                    // KundenID of the Soll account if that account is the supplier, otherwise by
                    // that of the Haben account.
                    if (KontoSoll.KontoArt == KontoArt.Lieferant || KontoHaben.KontoArt == KontoArt.Lieferant)
                    {
                        // Umsatzsteuervorgang
                        if (new Lieferant(KontoSoll.KontoArt == KontoArt.Lieferant ? KontoSoll.KundenID : KontoHaben.KundenID).Anschrift.LändercodeIntrastat == "DE")
                        {
                            stSchl = new Steuerschlüssel(user, fibuParameter.StSchlEinkaufID);
                            aktOP.Skontosteuerschlüssel = stSchl;
                            return stSchl;
                        }
                        else
                        {
                            stSchl = Zahlung.SteuerschlüsselSuchen(SchlüsselArt.Vorsteuer, aktOP);
                            aktOP.Skontosteuerschlüssel = stSchl;
                            return stSchl;
                        }
                    }
                }
                // Reached with a null key only when no side is a supplier, because the block above
                // returns in that case. A booking with a null key and no partner account falls
                // through to the stored key.
                if (aktOP.AktBuchung.AktStSchl.Schlüsselart == SchlüsselArt.NullSchlüssel)
                {
                    if (KontoHaben.KontoArt == KontoArt.Kunde || KontoSoll.KontoArt == KontoArt.Kunde)
                    {
                        // Vorsteuervorgang
                        if (new Kunden(KontoHaben.KontoArt == KontoArt.Kunde ? KontoHaben.KundenID : KontoSoll.KundenID).Anschrift.LändercodeIntrastat == "DE")
                        {
                            stSchl = new Steuerschlüssel(user, fibuParameter.StSchlVerkaufID);
                            aktOP.Skontosteuerschlüssel = stSchl;
                            return stSchl;
                        }
                        else
                        {
                            stSchl = Zahlung.SteuerschlüsselSuchen(SchlüsselArt.Mehrwertsteuer, aktOP);
                            aktOP.Skontosteuerschlüssel = stSchl;
                            return stSchl;
                        }
                    }
                }
            }
            stSchl = aktOP.Skontosteuerschlüssel;
            return stSchl;
        }

        /// <summary>
        /// Stores Betrag on the object and computes only tax slot 0. The rounded result of
        /// BruttoSteuernAbschlagen goes to StSchlWert[0], and the rounded rest of Betrag goes to
        /// SteuerBetrag[0], which is returned. For example, Betrag 119.00 with a StSchlWert[0] of
        /// 100.00 gives a SteuerBetrag[0] of 19.00, and the two slots add up to Betrag apart from
        /// rounding.
        /// </summary>
        public decimal SteuernErmitteln(decimal Betrag)
        {
            this.Betrag = Betrag;
            // Steuerbetrag-Berechnung durch Überprüfen der Steuerfälle
            if (Steuerschlüssel[0] != null)
            {
                Steuersatz[0] = Steuerschlüssel[0].Steuersatz;
                StSchlWert[0] = FMath.Round(FMath.BruttoSteuernAbschlagen(Betrag, Steuersatz[0]), NachkommaStelle);
                SteuerBetrag[0] = Math.Round(Betrag - FMath.BruttoSteuernAbschlagen(Betrag, Steuersatz[0]), NachkommaStelle);
            }
            else
            {
                // Without a key in slot 0, the null key is loaded into stSchl[0] and slot 0 is
                // zeroed, so the method returns 0.
                stSchl[0] = FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(user, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer);
                Steuersatz[0] = 0;
                StSchlWert[0] = 0;
                SteuerBetrag[0] = 0;
            }
            // Slots 1 and 2 are set to zero on every call, so values from an earlier calculation
            // do not remain in them.
            Steuersatz[1] = 0;
            StSchlWert[1] = 0;
            SteuerBetrag[1] = 0;
            Steuersatz[2] = 0;
            StSchlWert[2] = 0;
            SteuerBetrag[2] = 0;

            return SteuerBetrag[0];
        }

        #region Anzeigefunktionen

        /// <summary>
        /// Aktualisiert die Nummern
        /// </summary>
        private void NummernAktualisieren()
        {
            // GROUP BY JahrID makes this query return no row when no later booking of the same
            // year exists. In that case no number needs lowering and the update is skipped.
            string liHöchsteBuchungsID = dbConn.gettext("SELECT MAX(BuchungID)" +
                                                    " FROM buchung b" +
                                                    " LEFT JOIN buchungsperiode bp USING(PeriodeID)" +
                                                    " WHERE BuchungID>" + ID.ToString() + " AND JahrID=" + AktPeriode.JahrID.ToString() + " GROUP BY JahrID");
            // When a later booking exists, each booking with a BuchungID above this one, up to the
            // highest same-year BuchungID, has its Nummer lowered by one. For example, ID 10 with
            // later same-year IDs up to 15 lowers the numbers of bookings 11 to 15. The UPDATE
            // limits the rows by this ID range and has no JahrID condition of its own.
            if (liHöchsteBuchungsID != null)
                dbConn.nonquery("UPDATE buchung" +
                            " SET Nummer=Nummer-1 WHERE BuchungID>" + ID.ToString() + (liHöchsteBuchungsID == null ? "" : " AND BuchungID<=" + liHöchsteBuchungsID));
        }
        #endregion
    }
}
