/*
 * Adds up seven allowance amounts into one total, counting the quarterly amount four times; the
 * private constructor leaves only the static method usable.
 */
namespace GeschäftspartnerModul
{
    public class ZuschüsseBerechnung
    {
        private  ZuschüsseBerechnung()
        {
        }

        public static decimal GetSummeZuschüsse(decimal jahr, decimal quartal, decimal kooperation, decimal werbekosten, decimal sonstige1, decimal sonstige2, decimal skonti)
        {
            // Example: jahr 100 and quartal 25, with all others 0, gives 100 + 4 × 25 = 200.
            decimal num = (((jahr + (new decimal(4) * quartal)) + kooperation) + werbekosten) + sonstige1 + sonstige2 + skonti;
            return num;
        }
    }
}
