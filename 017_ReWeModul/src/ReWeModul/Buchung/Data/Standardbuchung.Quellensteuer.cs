/*
 * Handles the withholding-tax (Quellensteuer) part of a Standardbuchung, creates its open item,
 * and writes the booking back to the database. QuellenSteuernErmitteln looks up the Gewinn, MwSt
 * and GwSt keys for the business partner, works out each amount from Betrag and subtracts them
 * into Zahlbetrag. QuellensteuerBuchen later turns each non-zero amount into a Buchungsvorgang
 * against the key's purchase or sales account, and QuellensteuerLeeren resets this shared state.
 * SaldenvortragsBuchung, Save, SaveEULieferung and SaveOP each run inside a dbConn transaction,
 * roll back when an exception is caught, and then rethrow it.
 */
using BuchungModul;
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Steuerschlüssel.Quellensteuerschlüssel;
using ReWeModul.Buchung.Data;
using Stammdaten.Orte;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.LaufendeNummern;
using WährungsModul;

namespace ReWeModul.Buchung.Data
{
    public partial class Standardbuchung : ILockableDatensatz, WindowsControlLibrary.Interfaces.IStandardbuchung
    {
        /// <summary>
        /// Creates and posts an open item for the first customer or supplier account found,
        /// checking KontoSoll before KontoHaben, so when both sides are partner accounts only the
        /// Soll side gets one. Returns null when neither side is such an account.
        /// </summary>
        public OffenePosten OPVerbuchen()
        {
            if (KontoSoll.KontoArt == KontoArt.Kunde || KontoSoll.KontoArt == KontoArt.Lieferant)
            {
                // On the Soll side the remaining amount is negated: with Betrag 100, UmsatzSoll is
                // 100 and Restbetrag is -100, while on the Haben path both UmsatzHaben and
                // Restbetrag are 100.
                OffenePosten oP = new OffenePosten(user, this, KontoSoll, AktStSchl)
                {
                    UmsatzSoll = Betrag,
                    Restbetrag = (0m - Betrag)
                };
                oP.SkontoAusrechnen();
                oP.Währung = Währung;
                oP.Kurs = Kurs;
                oP.OPVerbuchen();
                return oP;
            }
            if (KontoHaben.KontoArt == KontoArt.Kunde || KontoHaben.KontoArt == KontoArt.Lieferant)
            {
                OffenePosten oP2 = new OffenePosten(user, this, KontoHaben, AktStSchl)
                {
                    UmsatzHaben = Betrag,
                    Restbetrag = Betrag,
                    Währung = Währung,
                    Kurs = Kurs
                };
                oP2.SkontoAusrechnen();
                oP2.OPVerbuchen();
                return oP2;
            }
            return null;
        }

        /// <summary>
        /// Adds up to three extra postings, for Gewinn, MwSt and GwSt. Each needs a non-zero
        /// amount, and a key or, for GwSt, a key or a manual Ort. It does nothing at all unless
        /// Quellensteuerbuchen is set.
        /// </summary>
        private void QuellensteuerBuchen()
        {
            if (!Quellensteuerbuchen)
            {
                return;
            }
            string VBText = "";
            IKontoInterface HabenKontoVB = null;
            IKontoInterface KontoGewinn = null;
            bool QSTBuchen = false;
            string QuellensteuerZusatz = "";
            int OrtID = 0;
            // The posting side passed to each Buchungsvorgang depends only on the current tax
            // key's type. It stays null for key types other than the three checked below.
            KontoSeite nvSeite = null;
            if (AktStSchl.Schlüsselart == SchlüsselArt.Mehrwertsteuer)
            {
                // With a Mehrwertsteuer key the posting goes on Soll when the Haben account is the
                // VAT account, and otherwise on Haben.
                nvSeite = ((KontoHaben.Funktion == KontoFunktion.Mehrwertst) ? KontoSeite.Soll : KontoSeite.Haben);
            }
            else if (AktStSchl.Schlüsselart == SchlüsselArt.Vorsteuer)
            {
                nvSeite = ((KontoSoll.Funktion == KontoFunktion.Vorst) ? KontoSeite.Haben : KontoSeite.Soll);
            }
            else if (AktStSchl.Schlüsselart == SchlüsselArt.NullSchlüssel)
            {
                // With a NullSchlüssel the posting goes on Haben for exactly these three account
                // combinations, and on Soll in every other case.
                nvSeite = (((KontoSoll.Funktion == KontoFunktion.Mehrwertst && KontoHaben.KontoArt == KontoArt.Kunde) || (KontoSoll.Funktion == KontoFunktion.Vorst && KontoHaben.KontoArt == KontoArt.Lieferant) || (KontoSoll.Funktion == KontoFunktion.Vorst && KontoHaben.Funktion == KontoFunktion.KeineUmsatzbuchung)) ? KontoSeite.Haben : KontoSeite.Soll);
            }
            if (QStSchlüsselGewinn != null && QStGewinnBetrag != 0m)
            {
                // A partner account on the Soll side wins when the Haben account is not a money
                // account. Otherwise a partner account on the Haben side is used under the mirror
                // condition. Otherwise two SachKonten qualify only as the pairs
                // Vorst/KeineUmsatzbuchung or KeineUmsatzbuchung/Mehrwertst.
                if (KontoSoll is PersonKonto && KontoHaben.Funktion != KontoFunktion.Geldkonto)
                {
                    KontoGewinn = KontoSoll;
                    // The partner account is the counter account. The target comes from the key:
                    // EinkaufsKonto for suppliers, VerkaufsKontozumBuchen for any other partner
                    // type.
                    HabenKontoVB = ((KontoSoll.KontoArt == KontoArt.Lieferant) ? QStSchlüsselGewinn.EinkaufsKonto : QStSchlüsselGewinn.VerkaufsKontozumBuchen);
                    QSTBuchen = true;
                }
                else if (KontoHaben is PersonKonto && KontoSoll.Funktion != KontoFunktion.Geldkonto)
                {
                    KontoGewinn = KontoHaben;
                    HabenKontoVB = ((KontoHaben.KontoArt == KontoArt.Lieferant) ? QStSchlüsselGewinn.EinkaufsKonto : QStSchlüsselGewinn.VerkaufsKontozumBuchen);
                    QSTBuchen = true;
                }
                else if (KontoHaben is SachKonto && KontoSoll is SachKonto)
                {
                    if (KontoSoll.Funktion == KontoFunktion.Vorst && KontoHaben.Funktion == KontoFunktion.KeineUmsatzbuchung)
                    {
                        HabenKontoVB = QStSchlüsselGewinn.EinkaufsKonto;
                        KontoGewinn = KontoHaben;
                        QSTBuchen = true;
                    }
                    else if (KontoHaben.Funktion == KontoFunktion.Mehrwertst && KontoSoll.Funktion == KontoFunktion.KeineUmsatzbuchung)
                    {
                        // In the SachKonto case the sales side uses VerkaufsKonto, not
                        // VerkaufsKontozumBuchen as in the partner cases.
                        HabenKontoVB = QStSchlüsselGewinn.VerkaufsKonto;
                        KontoGewinn = KontoSoll;
                        QSTBuchen = true;
                    }
                }
                if (QSTBuchen)
                {
                    // A location suffix is added only when a GwSt amount exists. A manual Ort
                    // takes precedence over the key's location, so with Ort set the text becomes
                    // "QSt Gewinn aus " + BuchungText + " " + Ortsname, with OrtID = Ort.ID.
                    if (Ort != null || QStSchlüsselGwSt != null)
                    {
                        if (QStGwStBetrag != 0m)
                        {
                            QuellensteuerZusatz = " " + ((Ort != null) ? Ort.Ortsname : QStSchlüsselGwSt.Ortsbezeichnung);
                            OrtID = ((Ort != null) ? Ort.ID : QStSchlüsselGwSt.OrtID);
                        }
                    }
                    VBText = Sprachtools.Translate("QSt Gewinn aus ") + BuchungText + QuellensteuerZusatz;
                    // The Gewinn key goes in its own argument slot; the MwSt and GwSt postings
                    // pass their keys in the following slots and leave the others null.
                    new Buchungsvorgang(this, HabenKontoVB, KontoGewinn, QStGewinnBetrag, nvSeite, null, null, null, VBText, null, QStSchlüsselGewinn, null, null, OrtID, 0);
                }
            }
            // HabenKontoVB, KontoGewinn, QSTBuchen, QuellensteuerZusatz and OrtID are not reset
            // between the three blocks, so values set for the Gewinn posting are still present
            // when this block and the GwSt block run.
            if (QStSchlüsselMwSt != null && QStMwStBetrag != 0m)
            {
                if (KontoSoll is PersonKonto && KontoHaben.Funktion != KontoFunktion.Geldkonto)
                {
                    KontoGewinn = KontoSoll;
                    HabenKontoVB = ((KontoSoll.KontoArt == KontoArt.Lieferant) ? QStSchlüsselMwSt.EinkaufsKonto : QStSchlüsselMwSt.VerkaufsKontozumBuchen);
                    QSTBuchen = true;
                }
                else if (KontoHaben is PersonKonto && KontoSoll.Funktion != KontoFunktion.Geldkonto)
                {
                    KontoGewinn = KontoHaben;
                    HabenKontoVB = ((KontoHaben.KontoArt == KontoArt.Lieferant) ? QStSchlüsselMwSt.EinkaufsKonto : QStSchlüsselMwSt.VerkaufsKontozumBuchen);
                    QSTBuchen = true;
                }
                else if (KontoHaben is SachKonto && KontoSoll is SachKonto)
                {
                    if (KontoSoll.Funktion == KontoFunktion.Vorst && KontoHaben.Funktion == KontoFunktion.KeineUmsatzbuchung)
                    {
                        HabenKontoVB = QStSchlüsselMwSt.EinkaufsKonto;
                        KontoGewinn = KontoHaben;
                        QSTBuchen = true;
                    }
                    else if (KontoHaben.Funktion == KontoFunktion.Mehrwertst && KontoSoll.Funktion == KontoFunktion.KeineUmsatzbuchung)
                    {
                        HabenKontoVB = QStSchlüsselMwSt.VerkaufsKonto;
                        KontoGewinn = KontoSoll;
                        QSTBuchen = true;
                    }
                }
                if (QSTBuchen)
                {
                    if (Ort != null || QStSchlüsselGwSt != null)
                    {
                        if (QStGwStBetrag != 0m)
                        {
                            QuellensteuerZusatz = " " + ((Ort != null) ? Ort.Ortsname : QStSchlüsselGwSt.Ortsbezeichnung);
                            OrtID = ((Ort != null) ? Ort.ID : QStSchlüsselGwSt.OrtID);
                        }
                    }
                    VBText = Sprachtools.Translate("QSt MwSt aus ") + BuchungText + QuellensteuerZusatz;
                    new Buchungsvorgang(this, HabenKontoVB, KontoGewinn, QStMwStBetrag, nvSeite, null, null, null, VBText, null, null, QStSchlüsselMwSt, null, OrtID, 0);
                }
            }
            // The && binds tighter than ||, so this returns when there is neither a GwSt key nor a
            // manual Ort, or when the GwSt amount is zero.
            if (QStSchlüsselGwSt == null && Ort == null || !(QStGwStBetrag != 0m))
            {
                return;
            }

            if (KontoSoll is PersonKonto && KontoHaben.Funktion != KontoFunktion.Geldkonto)
            {
                KontoGewinn = KontoSoll;
                // Without a GwSt key, meaning a manually entered Ort, the target is
                // QStGwStManuellKonto whether the partner is a supplier or a customer.
                HabenKontoVB = ((QStSchlüsselGwSt == null) ? QStGwStManuellKonto : ((KontoSoll.KontoArt == KontoArt.Lieferant) ? QStSchlüsselGwSt.EinkaufsKonto : QStSchlüsselGwSt.VerkaufsKontozumBuchen));
                QSTBuchen = true;
            }
            else if (KontoHaben is PersonKonto && KontoSoll.Funktion != KontoFunktion.Geldkonto)
            {
                KontoGewinn = KontoHaben;
                if (QStSchlüsselGwSt != null)
                    HabenKontoVB = ((KontoHaben.KontoArt == KontoArt.Lieferant) ? QStSchlüsselGwSt.EinkaufsKonto : QStSchlüsselGwSt.VerkaufsKontozumBuchen);
                else
                    HabenKontoVB = QStGwStManuellKonto;
                QSTBuchen = true;
            }
            else if (KontoHaben is SachKonto && KontoSoll is SachKonto)
            {
                if (KontoSoll.Funktion == KontoFunktion.Vorst && KontoHaben.Funktion == KontoFunktion.KeineUmsatzbuchung)
                {
                    HabenKontoVB = ((QStSchlüsselGwSt != null) ? QStSchlüsselGwSt.EinkaufsKonto : QStGwStManuellKonto);
                    KontoGewinn = KontoHaben;
                    QSTBuchen = true;
                }
                else if (KontoHaben.Funktion == KontoFunktion.Mehrwertst && KontoSoll.Funktion == KontoFunktion.KeineUmsatzbuchung)
                {
                    HabenKontoVB = ((QStSchlüsselGwSt != null) ? QStSchlüsselGwSt.VerkaufsKonto : QStGwStManuellKonto);
                    KontoGewinn = KontoSoll;
                    QSTBuchen = true;
                }
            }
            // QSTBuchen may still be true from the Gewinn or MwSt block even if no account pair
            // matched here.
            if (!QSTBuchen)
            {
                return;
            }

            if (Ort != null || QStSchlüsselGwSt != null)
            {
                if (QStGwStBetrag != 0m)
                {
                    QuellensteuerZusatz = " " + ((Ort != null) ? Ort.Ortsname : QStSchlüsselGwSt.Ortsbezeichnung);
                    OrtID = ((Ort != null) ? Ort.ID : QStSchlüsselGwSt.OrtID);
                }
            }
            VBText = Sprachtools.Translate("QSt GwSt aus ") + BuchungText + QuellensteuerZusatz;
            // Only the GwSt posting passes a rate, the manually entered QStGwStSteuersatz; the
            // other two pass 0.
            new Buchungsvorgang(this, HabenKontoVB, KontoGewinn, QStGwStBetrag, nvSeite, null, null, null, VBText, null, null, null, QStSchlüsselGwSt, OrtID, QStGwStSteuersatz);
        }

        /// <summary>
        /// Betragsetzen writes the net Zahlbetrag back into Betrag. SteuerschlüsselNeuSetzen clears
        /// the amounts and keys and looks the keys up again for the business partner.
        /// </summary>
        public void QuellenSteuernErmitteln(bool Betragsetzen, bool SteuerschlüsselNeuSetzen)
        {
            // Passing false keeps Ort, QStGwStSteuersatz and QStGwStManuellKonto, so a manually
            // entered GwSt survives the new key lookup.
            if (SteuerschlüsselNeuSetzen)
                QuellensteuerLeeren(false);
            if (KontoSoll != null && KontoHaben != null)
            {
                bool Lieferkonto = false;
                IGeschäftspartner person = null;
                bool PersonkontoUndGeldkonto = false;
                if (KontoSoll is PersonKonto && KontoHaben.Funktion != KontoFunktion.Geldkonto)
                {
                    person = KontoSoll as IGeschäftspartner;
                    Lieferkonto = KontoSoll.KontoArt == KontoArt.Lieferant;
                    PersonkontoUndGeldkonto = true;
                }
                else if (KontoHaben is PersonKonto && KontoSoll.Funktion != KontoFunktion.Geldkonto)
                {
                    person = KontoHaben as IGeschäftspartner;
                    Lieferkonto = KontoHaben.KontoArt == KontoArt.Lieferant;
                    PersonkontoUndGeldkonto = true;
                }
                else if (!SteuerschlüsselNeuSetzen && KontoSoll is SachKonto && KontoHaben is SachKonto)
                    if ((KontoSoll.Funktion == KontoFunktion.Vorst && KontoHaben.Funktion == KontoFunktion.KeineUmsatzbuchung) || (KontoHaben.Funktion == KontoFunktion.Mehrwertst && KontoSoll.Funktion == KontoFunktion.KeineUmsatzbuchung))
                        PersonkontoUndGeldkonto = true;
                if (PersonkontoUndGeldkonto)
                {
                    if (SteuerschlüsselNeuSetzen)
                    {
                        // The GwSt key is looked up from the partner's place and the branch
                        // office's place only when no manual Ort exists. With an Ort, the key is
                        // cleared and the manual rate is used instead.
                        QStSchlüsselGewinn = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe(SchlüsselArt.QuellensteuerGewinn, person, null, !Lieferkonto, fibuParameter, "", "", "");
                        QStSchlüsselMwSt = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe(SchlüsselArt.QuellensteuerMwSt, person, null, !Lieferkonto, fibuParameter, "", "", "");
                        if (Ort == null)
                            QStSchlüsselGwSt = QuellenSteuerschlüsselRestriktion.QuellensteuerschlüsselAusgabe(SchlüsselArt.QuellensteuerGwSt, person, null, !Lieferkonto, fibuParameter, person.Anschrift.Ort, Bearbeiter.Niederlassunganschrift.Ort, "");
                        else
                            QStSchlüsselGwSt = null;
                    }
                    decimal basismwst2 = default;

                    // Every base is computed from the original Betrag, not from the reduced
                    // Zahlbetrag. Example: Betrag 1000 with Gewinn 50, MwSt 20 and GwSt 10 gives
                    // Zahlbetrag 1000 - 50 - 20 - 10 = 920.
                    Zahlbetrag = Betrag;
                    if (QStSchlüsselGewinn != null)
                    {
                        // The base treats Betrag as gross, using the current tax key's rate. The
                        // withholding amount is then derived from that base and the key.
                        basismwst2 = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(QStSchlüsselGewinn, Betrag, BruttoNetto.Brutto, 0m, 0m, AktStSchl.Steuersatz, 2);
                        QStGewinnBetrag = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(basismwst2, QStSchlüsselGewinn);
                        Zahlbetrag -= QStGewinnBetrag;
                        basismwst2 = default;
                    }
                    else
                    {
                        // With no key the amount is zeroed, so a stale amount from an earlier call
                        // cannot reach QuellensteuerBuchen.
                        QStGewinnBetrag = 0m;
                        basismwst2 = default;
                    }
                    if (QStSchlüsselMwSt != null)
                    {
                        basismwst2 = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(QStSchlüsselMwSt, Betrag, BruttoNetto.Brutto, 0m, 0m, AktStSchl.Steuersatz, 2);
                        QStMwStBetrag = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(basismwst2, QStSchlüsselMwSt);
                        Zahlbetrag -= QStMwStBetrag;
                        basismwst2 = default;
                    }
                    else
                    {
                        QStMwStBetrag = 0m;
                        basismwst2 = default;
                    }
                    if (QStSchlüsselGwSt != null || Ort != null)
                    {
                        if (Ort != null)
                        {
                            // For a manual Ort the base uses the current key's rate as well, but
                            // the amount uses the manually entered QStGwStSteuersatz.
                            basismwst2 = QuellenSteuerschlüsselRestriktion.BasisbetragAusgebenManuell(Betrag, AktStSchl.Steuersatz, 2);
                            QStGwStBetrag = QuellenSteuerschlüsselRestriktion.SteuerbetragausgebenManuell(basismwst2, QStGwStSteuersatz);
                        }
                        else
                        {
                            basismwst2 = QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(QStSchlüsselGwSt, Betrag, BruttoNetto.Brutto, 0m, 0m, AktStSchl.Steuersatz, 2);
                            QStGwStBetrag = QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(basismwst2, QStSchlüsselGwSt);
                        }
                        Zahlbetrag -= QStGwStBetrag;
                        basismwst2 = default;
                    }
                    else
                    {
                        QStGwStBetrag = 0m;
                        basismwst2 = default;
                    }
                    // Once Betrag holds the net amount, a later call computes every base from that
                    // already reduced value.
                    if (Betragsetzen)
                    {
                        Betrag = Zahlbetrag;
                    }
                    return;
                }
                // No qualifying account pair was found, so all withholding data is cleared, the
                // manual GwSt entry included. A missing Soll or Haben account below does the same.
                QuellensteuerLeeren(true);
            }
            else if (KontoSoll == null || KontoHaben == null)
                QuellensteuerLeeren(true);
        }

        /// <summary>
        /// Always clears the three amounts, the three keys and Zahlbetrag. Only with true does it
        /// also drop the manual GwSt data: Ort, rate and account.
        /// </summary>
        public void QuellensteuerLeeren(bool QStGwStManuell)
        {
            QStMwStBetrag = 0m;
            QStGwStBetrag = 0m;
            QStGewinnBetrag = 0m;
            QStSchlüsselGewinn = null;
            QStSchlüsselMwSt = null;
            QStSchlüsselGwSt = null;
            Zahlbetrag = 0m;
            if (QStGwStManuell)
            {
                Ort = null;
                QStGwStSteuersatz = 0m;
                QStGwStManuellKonto = null;
            }
        }

        /// <summary>
        /// Only resets the in-memory modified and new flags; nothing is written to the database.
        /// </summary>
        public void Reject()
        {
            modified = false;
            if (isnew)
                isnew = false;
        }

        /// <summary>
        /// Posts the booking, its Buchungsvorgänge and its open item in one transaction. In the
        /// last month of the previous year, or during a provisional year-end closing, it also posts
        /// a derived Standardbuchung for each side whose account has Saldoübernahme.
        /// </summary>
        public bool SaldenvortragsBuchung()
        {
            try
            {
                dbConn.BeginTransaction();
                BuchungVerbuchen();
                BuchungsvorgängeBuchen();
                OPVerbuchen();

                Standardbuchung stb;
                if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    if (KontoSoll.Saldoübernahme)
                    {
                        // The derived booking is built from this one for the Soll side, and only
                        // its booking and Buchungsvorgänge are posted; no open item is created for
                        // it.
                        stb = new Standardbuchung(this, KontoSeite.Soll, false);
                        stb.BuchungVerbuchen();
                        stb.BuchungsvorgängeBuchen();
                    }
                }
                if (AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig)
                {
                    if (KontoHaben.Saldoübernahme)
                    {
                        stb = new Standardbuchung(this, KontoSeite.Haben, false);
                        stb.BuchungVerbuchen();
                        stb.BuchungsvorgängeBuchen();
                    }
                }

                // The sum checks run before Commit, so a failing check throws and the catch blocks
                // roll back every posting made above.
                if (!KonsistenzPrüfungSumme())
                {
                    throw new ZephirIllegalOperationException(KonsistenzWarnung_Summe);
                }
                if (!KonsistenzPrüfungOPSumme())
                {
                    throw new ZephirIllegalOperationException(KonsistenzWarnung_OPSumme);
                }
                dbConn.Commit();
                aufteilen = false;
                modified = false;
                isnew = false;
                return true;
            }
            catch (ApplicationException mye)
            {
                // Application errors are rolled back and rethrown with a translated message that
                // wraps the original text. Any other exception also resets aufteilen before the
                // rollback.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler in der Buchung aufgetreten!\n{0}", new object[] { mye.Message }));
            }
            catch (Exception ex)
            {
                aufteilen = false;
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Rewrites the booking's header fields. It then reloads each Buchungsvorgang and open item
        /// stored under this BuchungID and calls SpeichernKorrektur on it, all inside one
        /// transaction.
        /// </summary>
        public void Save()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("buchung", "BuchungID=" + ID,
                    new Parameter("dateBelegdatum", Belegdatum),
                    new Parameter("aBuchungText", BuchungText),
                    new Parameter("aFakturaNotizen", DB_Connection.NullsafeString(Fakturahinweis)),
                    new Parameter("aBelegnr1", Belegnummer1),
                    new Parameter("aBelegnr2", Belegnummer2),
                    new Parameter("DatevSteuerschluessel", DatevSchl),
                    new Parameter("bDatevAktiv", DatevAktiv),
                    new Parameter("KassenbelegID", DB_Connection.NullsafeInt(KassenbelegID)));
                foreach (string id2 in dbConn.getSingleColumn("SELECT BuchungvorgangID FROM buchungsvorgang WHERE BuchungID=" + ID))
                {
                    Buchungsvorgang bv = new Buchungsvorgang(user, int.Parse(id2));
                    // The current BuchungText is passed to every stored Buchungsvorgang of this
                    // booking.
                    bv.SpeichernKorrektur(BuchungText);
                }
                foreach (string id in dbConn.getSingleColumn("SELECT opID FROM offene_posten WHERE BuchungID=" + ID))
                {
                    OffenePosten oP = new OffenePosten(user, int.Parse(id));
                    oP.SpeichernKorrektur();
                }
                isnew = false;
                modified = false;
                // The row version is updated before Commit, so it belongs to the same transaction
                // as the field updates.
                rowVersionInfo.Modify();
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Writes only the EUBuchungID column of this booking and clears the modified and new
        /// flags.
        /// </summary>
        public void SaveEULieferung()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("buchung", "BuchungID=" + ID, new Parameter("EUBuchungID", DbTools.NullSafeID(euBuchungID)));
                modified = false;
                isnew = false;
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Writes only ZahlungID and OPBuchungID. Unlike the other save methods it leaves the
        /// modified and new flags untouched.
        /// </summary>
        public void SaveOP()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.UpdateValues("buchung", "BuchungID=" + ID, new Parameter("ZahlungID", DbTools.NullSafeID(ZahlungID)), new Parameter("OPBuchungID", DbTools.NullSafeID(OPBuchungID)));
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Marks the booking as changed; Reject and the save methods clear this flag again.
        /// </summary>
        public void SetModified()
        {
            modified = true;
        }
    }
}
