/*
 * Value holder for three decimals, Menge, Marge and GsPreis, which are zero by default.
 */
namespace WaWi.Belege.Base
{
    public struct GaebValueCache
    {
        public decimal Menge;
        public decimal Marge;
        public decimal GsPreis;
    }
}
