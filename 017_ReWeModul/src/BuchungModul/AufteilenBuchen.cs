/*
 * Holds the split lines of one standard booking, each a helper account on the debit (Soll) or
 * credit (Haben) side with its own gross amount and tax key. It checks that the split totals stay
 * within the original amount and, when both sides equal the booking amount, posts them through the
 * booking's AufteilenVerbuchen. The Konten list and the fixed array of up to three tax keys are
 * shared state: SteuerschlüsselTest fills key slots on demand, and Löschen frees a slot once no
 * remaining line uses that key. AufteilenPrüfen decides from the accounting parameters and both
 * accounts whether a booking is split at all.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Collections;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Globalization;

using WindowsControlLibrary.Belege;
using FiBuModul.Zahlungsbedingungen;
using FiBuModul.Buchungsperiode;
namespace ReWeModul.Buchung.Data
{
    public class AufteilenBuchen : IDatensatz, IDatabaseRow
    {
        #region Defines

        /// <summary>
        /// Upper bound for distinct tax keys in one split booking; it sizes stSchl, and
        /// SteuerschlüsselTest throws once every slot is taken.
        /// </summary>
        public const int StSchlCount = 3;
        #endregion

        #region Constructors
        /// <summary>
        /// Only stores the booking and its two accounts; Konten starts empty and no tax key slot is
        /// filled yet.
        /// </summary>
        public AufteilenBuchen(Standardbuchung aktBuchung, IKontoInterface KontoSoll, IKontoInterface KontoHaben)
        {
            this.KontoSoll = KontoSoll;
            this.KontoHaben = KontoHaben;
            this.aktBuchung = aktBuchung;
        }
        #endregion

        #region public Properties
        #endregion

        #region public Methods
        public bool AufteilBetragPrüfen(decimal AufzuteilenderBetrag, decimal Ausgangsbetrag)
        {
            
            AusgangsBetrag = Ausgangsbetrag;
            decimal SummeHaben = 0.00M;
            decimal SummeSoll = 0.00M;
            foreach(Hilfskonto k in Konten)
            {
                if (k.KontoSeite == KontoSeite.Soll)
                {
                    SummeSoll += k.BruttoBetrag;
                }
                else
                    SummeHaben += k.BruttoBetrag;
            }
            // False is returned only when the new amount would push both sides above the original
            // amount.
            if((SummeSoll + AufzuteilenderBetrag > AusgangsBetrag)&&(SummeHaben+ AufzuteilenderBetrag > AusgangsBetrag))
                    return false;
            else
                return true;
        }

        /// <summary>
        /// Linear search using Vergleich; every list item is cast to Steuerschlüssel, so an item of
        /// another type throws InvalidCastException, and an empty list gives false.
        /// </summary>
        public bool SchlüsselVorhanden(Steuerschlüssel aktSteuerschlüssel, IList Steuerschlüssel)
        {
            for (int i = 0; i < Steuerschlüssel.Count; i++)
            {
                if (((Steuerschlüssel)Steuerschlüssel[i]).Vergleich(aktSteuerschlüssel))
                    return true;
            }
            return false;
        }

        public bool SchlüsselNochBenötigt(Steuerschlüssel aktSteuerschlüssel, List<Hilfskonto> Konten)
        {
            // Side effect: the shared Konten field is rebound to the caller's list, so later
            // Verbuchen calls sum this list.
            this.Konten = Konten;
            foreach (Hilfskonto hk in Konten)
            {
                if (hk.Steuerschlüssel.Vergleich(aktSteuerschlüssel))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Persists nothing; it only resets the state flags.
        /// </summary>
        public void Save()
        {
            modified = false;
            this.isNew = false;
        }

        /// <summary>
        /// Stores the net amount, derives the gross amount from the key's percentage rate and
        /// returns the tax portion. Example: 100 at rate 19 gives 100 × 1.19 = 119.00, so 19.00 is
        /// returned. A null key or key ID 0 returns 0.
        /// </summary>
        public decimal SteuerBerechnen(decimal Betrag, Steuerschlüssel aktSteuerschlüssel)
        {

            NettoBetrag = Betrag;
            if (aktSteuerschlüssel != null && aktSteuerschlüssel.ID != 0)
            {
                // Multiplying by 100 and then dividing by 100 leaves the value unchanged; only the
                // rounding to two decimals affects the result.
                BruttoBetrag = FMath.Round((((Betrag * ((aktSteuerschlüssel.Steuersatz / 100) + 1))) * 100) / 100, 2);
            }
            else
                BruttoBetrag = Betrag;

            return (BruttoBetrag - NettoBetrag);
        }

        public void Delete()
        {
        }

        /// <summary>
        /// Removes the line, then clears every array slot holding its tax key if no remaining line
        /// still uses that key, so SteuerschlüsselTest can reuse the slot. Through
        /// SchlüsselNochBenötigt, Konten then refers to the passed list.
        /// </summary>
        public void Löschen(Hilfskonto hk, List<Hilfskonto> Konten)
        {
            Konten.Remove(hk);
            if (SchlüsselNochBenötigt(hk.Steuerschlüssel, Konten) == false)
            {
                for (int i = 0; i < Steuerschlüssel.Length; i++)
                {
                    if (hk.Steuerschlüssel.Vergleich(Steuerschlüssel[i]))
                        Steuerschlüssel[i] = null;
                }
            }
        }

        public void Verbuchen()
        {
            decimal SummeHaben = 0.00M;
            decimal SummeSoll = 0.00M;
            foreach (Hilfskonto k in Konten)
            {
                if (k.KontoSeite == KontoSeite.Soll)
                {
                    SummeSoll += k.BruttoBetrag;
                }
                else
                    SummeHaben += k.BruttoBetrag;
            }
            if (SummeSoll == aktBuchung.Betrag && SummeHaben == aktBuchung.Betrag)
            {
                // The split flag is set on the booking before it receives the key array and lines
                // for posting.
                aktBuchung.Aufteilen = true;
                aktBuchung.AufteilenVerbuchen(Steuerschlüssel, Konten);
            }
            else
                throw new ApplicationException(Sprachtools.Translate("Der aufzuteilende Betrag ist nicht ausgeglichen!"));
        }

        /// <summary>
        /// Stores the parameter. allesAufteilen needs either account to be a Sachkonto.
        /// UmsatzAufteilen needs either account to be a Sachkonto with function Mehrwertst, or to
        /// have function Vorst regardless of its account type. Every other setting gives false.
        /// </summary>
        public bool AufteilenPrüfen(FiBuParameter aktParameter)
        {
            this.aktParameter = aktParameter;
            if (aktParameter.AufteilungBuchung == AufteilungsTyp.allesAufteilen)
            {
                if (KontoSoll.KontoArt == KontoArt.Sachkonto || KontoHaben.KontoArt == KontoArt.Sachkonto)
                    return true;
                else
                    return false;
            }
            else
                if (aktParameter.AufteilungBuchung == AufteilungsTyp.UmsatzAufteilen)
                {
                    if ((KontoSoll.KontoArt == KontoArt.Sachkonto && KontoSoll.Funktion == KontoFunktion.Mehrwertst) || KontoSoll.Funktion == KontoFunktion.Vorst || ((KontoHaben.KontoArt == KontoArt.Sachkonto && KontoHaben.Funktion == KontoFunktion.Mehrwertst)) || KontoHaben.Funktion == KontoFunktion.Vorst)
                        return true;
                    else
                        return false;
                }
                else
                    if (aktParameter.AufteilungBuchung == AufteilungsTyp.KeineAufteilung)
                    {
                        return false;
                    }
                    else
                        return false;
        }

        /// <summary>
        /// Matches the account function against the type of the booking's current tax key:
        /// Mehrwertst accepts Mehrwertsteuer keys, Vorst accepts Vorsteuer keys, and both also
        /// accept the null key. KeineUmsatzbuchung, Geldkonto and Sammelkonto accept only the null
        /// key, and any other function gives false.
        /// </summary>
        public bool SteuerschlüsselPrüfen(IKontoInterface Konto)
        {
           if (Konto.Funktion ==  KontoFunktion.Mehrwertst)
           {
               if (aktBuchung.AktStSchl.Schlüsselart == SchlüsselArt.Mehrwertsteuer || aktBuchung.AktStSchl.Schlüsselart == SchlüsselArt.NullSchlüssel)
                   return true;
               else
                   return false;
           }
           else
                if (Konto.Funktion ==  KontoFunktion.Vorst)
                {
                    if (aktBuchung.AktStSchl.Schlüsselart == SchlüsselArt.Vorsteuer || aktBuchung.AktStSchl.Schlüsselart == SchlüsselArt.NullSchlüssel)
                        return true;
                    else
                        return false;
                }
                else
                    if (Konto.Funktion == KontoFunktion.KeineUmsatzbuchung || Konto.Funktion == KontoFunktion.Geldkonto || Konto.Funktion == KontoFunktion.Sammelkonto)
                    {
                        if (aktBuchung.AktStSchl.Schlüsselart == SchlüsselArt.NullSchlüssel)
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;
        }
        #endregion
        #region public Member
        public DB_Connection dbConn;
        public Benutzerverwaltung.User user;
        private FiBuParameter aktParameter;
        private IKontoInterface KontoHaben;
        private IKontoInterface KontoSoll;
        public IKontoInterface Konto;

        public Standardbuchung aktBuchung;
        public Kostenstelle kst;
        public Kostenstelle ktr;
        public Steuerschlüssel aktSteuerschlüssel;

        public string Buchtext;

        public decimal AusgangsBetrag;
        public decimal NettoBetrag;
        public decimal BruttoBetrag;

        public List<Hilfskonto> Konten = new List<Hilfskonto>();
        private static readonly decimal decimalminvalue = 0.01M;
        
        #endregion
        #region private Member

        private bool isNew = false;
        private bool modified = false;
        /// <summary>
        /// A null entry marks a free slot.
        /// </summary>
        private Steuerschlüssel[] stSchl = new Steuerschlüssel[StSchlCount];

        /// <summary>
        /// The setter replaces the whole array; the loops read its Length, so they follow the new
        /// size rather than StSchlCount.
        /// </summary>
        public Steuerschlüssel[] Steuerschlüssel
        {
            get
            {
                return stSchl;
            }
            set
            {
                this.stSchl = value ;
            }
        }
        public bool HilfskontenVerbucht = false;
        #endregion
        #region Interface - Implementierungen
        public void Reject()
        {
            modified = false;
            isNew = false;
        }
        public void SetModified()
        {
            modified = true;
        }

        public bool Modified
        {
            get
            {
                return modified;
            }
        }

        public int ID
        {
            get
            {
                // Always 0, whatever the record holds.
                return 0;
            }
        }
        public bool IsNew
        {
            get
            {
                return isNew;
            }
        }
        #endregion
        #region Weitere Funktionen
        /// <summary>
        /// For a valid ID or ID 0, returns the slot already holding that ID, otherwise loads the
        /// key for the current user into the first free slot. Example: slots hold 5 and 7, request
        /// 9 fills the third slot, and a following request for 11 throws. Any other ID returns null
        /// without touching the slots.
        /// </summary>
        public Steuerschlüssel SteuerschlüsselTest(int stSchlID)
        {
            if (DatensatzToolkit.IsValidID(stSchlID) == true || stSchlID == 0)
            {
                for (int i = 0; i < Steuerschlüssel.Length; i++)
                {
                    if (Steuerschlüssel[i] != null)
                    {
                        if (Steuerschlüssel[i].ID == stSchlID)
                            return Steuerschlüssel[i];
                    }
                }
                for (int i = 0; i < Steuerschlüssel.Length; i++)
                {
                    if (Steuerschlüssel[i] == null)
                    {
                        Steuerschlüssel[i] = new Steuerschlüssel(Benutzerverwaltung.User.Current, stSchlID);
                        return Steuerschlüssel[i];
                    }
                }
                // The message's placeholder receives StSchlCount.
                throw new ApplicationException(Sprachtools.Translate("Es dürfen maximal {0} Steuerschlüssel pro Buchung existieren!", StSchlCount));
            }

            return null;

        }
        #endregion
    }
}
