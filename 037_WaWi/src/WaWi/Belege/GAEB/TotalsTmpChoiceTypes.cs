/*
 * GAEB totals kinds: DiscountPcnt is 0 and the default, DiscountAmt is 1.
 */
namespace WaWi.Belege.GAEB
{
    public enum TotalsTmpChoiceTypes
    {
        DiscountPcnt,
        DiscountAmt
    }
}
