/*
 * Holds the cost figures and pricing factors of one cost object as plain decimal properties over
 * private fields, with no validation and no derived values. The + operator adds the cost
 * components of two objects, and < and > rank two objects by the sum of fixed, wage and machine
 * costs. Copy builds a fresh instance from another one, so a calculation can change values without
 * touching the source.
 */
using System;

namespace PPS
{
    public sealed class Kostenobjekt
    {
        #region Konstruktoren

        public Kostenobjekt()
        {
        }

        #endregion

        #region Eigenschaften

        public decimal KostenFix
        {
            set { kostenFix = value; }
            get { return kostenFix; }
        }

        public decimal KostenTA
        {
            set { kostenTA = value; }
            get { return kostenTA; }
        }

        public decimal KostenTSLohn
        {
            set { kostenTSLohn = value; }
            get { return kostenTSLohn; }
        }

        public decimal KostenTSMasch
        {
            set { kostenTSMasch = value; }
            get { return kostenTSMasch; }
        }

        /// <summary>
        /// Marked obsolete, so any use gives a build warning; neither Copy nor the + operator
        /// carries this value over.
        /// </summary>
        [Obsolete]
        public decimal VKFaktor
        {
            set { faktorVK = value; }
            get { return faktorVK; }
        }

        public decimal TypFaktor
        {
            set { typFaktor = value; }
            get { return typFaktor; }
        }

        public decimal KalkFaktor
        {
            set { kalkFaktor = value; }
            get { return kalkFaktor; }
        }

        public decimal Selbstkosten
        {
            set { selbstkosten = value; }
            get { return selbstkosten; }
        }

        public decimal Verkaufspreis
        {
            set { verkaufspreis = value; }
            get { return verkaufspreis; }
        }

        public decimal EKP
        {
            set { ekp = value; }
            get { return ekp; }
        }
        

        #endregion

        #region Felder

        private decimal kostenTSLohn;
        private decimal kostenTSMasch;
        private decimal kostenTA;
        private decimal kostenFix;
        private decimal faktorVK;
        private decimal ekp;
        private decimal selbstkosten;
        private decimal verkaufspreis;
        private decimal typFaktor;
        private decimal kalkFaktor;
        public bool Modified;
             
        #endregion

        #region Operatoren
        
        /// <summary>
        /// verknüpft zwei Kostenobjekte
        /// </summary>
        public static Kostenobjekt operator +(Kostenobjekt k1, Kostenobjekt k2)
        {
            // The result starts with every value at zero; if either operand is null it is returned
            // that way, so null + x gives an all-zero object, not x.
            Kostenobjekt kostenobjekt = new Kostenobjekt();
            
            if (k1 != null && k2 != null)
            {
                kostenobjekt.KostenFix = k1.KostenFix + k2.KostenFix;
                kostenobjekt.KostenTA = k1.KostenTA + k2.KostenTA;
                kostenobjekt.KostenTSLohn = k1.KostenTSLohn + k2.KostenTSLohn;
                kostenobjekt.KostenTSMasch = k1.KostenTSMasch + k2.KostenTSMasch;
                // Only the four cost components and EKP are summed; the factors, Selbstkosten and
                // Verkaufspreis stay zero in the sum, e.g. fixed costs 100 and 50 give 150 while
                // KalkFaktor stays 0.
                kostenobjekt.EKP = k1.EKP + k2.EKP;
            }
            return kostenobjekt;
        }

        /// <summary>
        /// Vergleich der Kosten eines Kostenobjektes mit den Kosten eines anderen
        /// </summary>
        public static bool operator >(Kostenobjekt k1, Kostenobjekt k2)
        {
            decimal wert1 = 0;
            decimal Wert2 = 0;
            // A null operand makes the comparison false, so with a null neither k1 > k2 nor k1 <
            // k2 holds.
            if (k1 != null && k2 != null)
            {
                // Ranks only by fixed + wage + machine costs, ignoring KostenTA and EKP, e.g. 100
                // + 20 + 30 = 150 against 140 gives true.
                wert1 = k1.KostenFix + k1.KostenTSLohn + k1.KostenTSMasch;
                Wert2 = k2.KostenFix + k2.KostenTSLohn + k2.KostenTSMasch;
                if (wert1 > Wert2)
                    return true;
                return false;
            }
            return false;
        }

        /// <summary>
        /// Vergleich der Kosten eines Kostenobjektes mit den Kosten eines anderen
        /// </summary>
        public static bool operator <(Kostenobjekt k1, Kostenobjekt k2)
        {
            decimal wert1 = 0;
            decimal Wert2 = 0;
            // Uses the same sum as operator >, so equal sums make both operators false.
            if (k1 != null && k2 != null)
            {
                wert1 = k1.KostenFix + k1.KostenTSLohn + k1.KostenTSMasch;
                Wert2 = k2.KostenFix + k2.KostenTSLohn + k2.KostenTSMasch;
                if (wert1 < Wert2)
                    return true;
                return false;
            }
            return false;
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Kopie-Funktion für Kalkulationen
        /// Kostenobjekte werden neu erstellt.
        /// OldValue wird mitgegeben, Felder können ander Stelle manipuliert werden.
        /// Es kann eine neue Kostenobjektinstanz erstellt werden und modifiziert werden!
        /// </summary>
        public Kostenobjekt Copy(Kostenobjekt oldValue)
        {
            // Reads only oldValue, never the instance it is called on; a null oldValue throws
            // NullReferenceException on the first read.
            Kostenobjekt val = new Kostenobjekt();
            val.KalkFaktor = oldValue.KalkFaktor;
            val.EKP = oldValue.EKP;
            val.KostenFix = oldValue.KostenFix;
            val.KostenTA = oldValue.KostenTA;
            val.KostenTSLohn = oldValue.KostenTSLohn;
            val.KostenTSMasch = oldValue.KostenTSMasch;
            val.Selbstkosten = oldValue.Selbstkosten;
            val.TypFaktor = oldValue.TypFaktor;
            // VKFaktor and Modified are not copied and keep their default values in the new
            // object.
            val.Verkaufspreis = oldValue.Verkaufspreis;
            return val;
        }

        #endregion
    }
}
