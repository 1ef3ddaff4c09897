/*
 * Turns one known figure into the related ones: sale price, markup percent, margin, gross profit
 * and a second-currency amount. Each Von* factory builds an instance, whose constructor loads the
 * exchange rate. The factory then treats zero quantities as 1, derives per-unit values from the EK
 * and sale quantities, and fills the other public fields. The rate lives in a static shared by all
 * instances, and CacheDollarKurs decides whether later constructions reuse it. The figure passed
 * in is not written to its own field, so VonPreis, for one, leaves VK at 0.
 */
using WindowsControlLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Misc;
using WährungsModul;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Artikel.Artikelstamm
{
    public class Ertragswerte
    {
        private static bool cacheDollarKurs = false;
        /// <summary>
        /// -1 means no rate loaded yet; 0 means no second currency is configured.
        /// </summary>
        private static decimal staticDollarKurs = -1m;

        public decimal Aufschlag;
        public decimal DollarKurs;
        public decimal Marge;
        public decimal Rohertrag;
        public decimal USD;
        public decimal VK;

        public Ertragswerte()
        {
            // Without a second currency in the storage set-up there is no rate, and the USD figure
            // stays 0. Else the rate is read again on every construction unless caching is on and
            // a value has already been stored.
            if (LagerEinrichtung.GetEinrichtung().ZweitWaehrungID <= 0)
            {
                staticDollarKurs = 0m;
            }
            else if (!CacheDollarKurs || staticDollarKurs == -1m)
            {
                var w = Währung.GetByID(LagerEinrichtung.GetEinrichtung().ZweitWaehrungID);

                // When FMath.Wert1GenauerWert2 holds for the two rates, the client-currency rate
                // is stored as is. Otherwise the foreign rate is inverted, e.g. 1.25 gives 0.8.
                if (FMath.Wert1GenauerWert2(w.KursmandantenWährung, w.FremdwährungsKurs))
                {
                    staticDollarKurs = w.KursmandantenWährung;
                }
                else
                {
                    staticDollarKurs = 1m / w.FremdwährungsKurs;
                }
            }
            DollarKurs = staticDollarKurs;
        }

        public static bool CacheDollarKurs
        {
            get { return cacheDollarKurs; }
            // Switching caching off resets the stored rate, so the next construction reloads it.
            // Switching it on keeps whatever rate the last construction stored.
            set
            {
                cacheDollarKurs = value;
                if (!value) { staticDollarKurs = -1; }
            }
        }

        public static Ertragswerte VonAufschlag(decimal EK, decimal Aufschlag, decimal EKmenge, decimal VKmenge)
        {
            Ertragswerte e = new Ertragswerte();
            // Zero quantities become 1 so the per-unit divisions cannot divide by zero; only the
            // local copies change.
            if (VKmenge == 0) { VKmenge = 1; }
            if (EKmenge == 0) { EKmenge = 1; }
            e.VK = FMath.Round(FMath.ProzentAufschlagen(EK / EKmenge, Aufschlag) * VKmenge, ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK);

            // Gross profit on the sale quantity, using the rounded VK: EK 20 for 10 pieces and VK
            // 30 for 5 pieces give (6 - 2) * 5 = 20.
            e.Rohertrag = (e.VK / VKmenge - EK / EKmenge) * VKmenge;
            e.Marge = FMath.Marge(EK / EKmenge, e.VK / VKmenge);
            e.USD = e.VK * e.DollarKurs;

            return e;
        }

        public static Ertragswerte VonMarge(decimal EK, decimal Marge, decimal EKmenge, decimal VKmenge)
        {
            Ertragswerte e = new Ertragswerte();
            if (VKmenge == 0) { VKmenge = 1; }
            if (EKmenge == 0) { EKmenge = 1; }

            // Solves the margin formula for the price: EK 60, Marge 40 and quantities of 1 give
            // -6000 / -60 = 100. Marge 100 divides by zero and throws.
            e.VK = FMath.Round(-EK * 100m / EKmenge / (Marge - 100m) * VKmenge, ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK);

            e.Rohertrag = (e.VK / VKmenge - EK / EKmenge) * VKmenge;
            e.USD = e.VK * e.DollarKurs;
            // A zero cost gives markup 0 instead of a division by zero.
            if (EK == 0)
            {
                e.Aufschlag = 0;
            }
            else
            {
                e.Aufschlag = 100m * (e.VK / VKmenge) / (EK / EKmenge) - 100m;
            }

            return e;
        }

        public static Ertragswerte VonPreis(decimal EK, decimal VK, decimal EKmenge, decimal VKmenge)
        {
            Ertragswerte e = new Ertragswerte();
            if (VKmenge == 0) { VKmenge = 1; }
            if (EKmenge == 0) { EKmenge = 1; }

            // The VK passed in is used unrounded here.
            e.Rohertrag = (VK / VKmenge - EK / EKmenge) * VKmenge;
            e.USD = VK * e.DollarKurs;
            e.Marge = FMath.Marge(EK / EKmenge, VK / VKmenge);
            if (EK == 0)
            {
                e.Aufschlag = 0;
            }
            else
            {
                e.Aufschlag = 100m * (VK / VKmenge) / (EK / EKmenge) - 100m;
            }

            return e;
        }

        public static Ertragswerte VonRohertrag(decimal EK, decimal Rohertrag, decimal EKmenge, decimal VKmenge)
        {
            Ertragswerte e = new Ertragswerte();


            if (VKmenge == 0) { VKmenge = 1; }
            if (EKmenge == 0) { EKmenge = 1; }
            // Adds the per-unit profit to the per-unit cost: EK 2 per piece and Rohertrag 20 over
            // 5 pieces give (2 + 4) * 5 = 30.
            e.VK = FMath.Round((EK / EKmenge + Rohertrag / VKmenge) * VKmenge, ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK);

            e.Marge = FMath.Marge(EK / EKmenge, e.VK / VKmenge);
            e.USD = e.VK * e.DollarKurs;
            if (EK == 0)
            {
                e.Aufschlag = 0;
            }
            else
            {
                e.Aufschlag = 100m * (e.VK / VKmenge) / (EK / EKmenge) - 100m;
            }
            return e;
        }

        public static Ertragswerte VonUSD(decimal EK, decimal Usd, decimal EKmenge, decimal VKmenge)
        {
            Ertragswerte e = new Ertragswerte();
            if (VKmenge == 0) { VKmenge = 1; }
            if (EKmenge == 0) { EKmenge = 1; }
            // USD is converted back with the rate the other methods multiply by; without a rate
            // (no second currency) the price stays 0.
            e.VK = FMath.Round(e.DollarKurs == 0 ? 0 : Usd / e.DollarKurs,
                         ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_VK);
            e.Rohertrag = (e.VK / VKmenge - EK / EKmenge) * VKmenge;
            e.Marge = FMath.Marge(EK / EKmenge, e.VK / VKmenge);
            if (EK == 0)
            {
                e.Aufschlag = 0;
            }
            else
            {
                e.Aufschlag = 100m * (e.VK / VKmenge) / (EK / EKmenge) - 100m;
            }

            return e;
        }
    }
}
