/*
 * GAEB discount kinds: TotAfterDisc is 0 and the default, Discount is 1.
 */
namespace WaWi.Belege.GAEB
{
    public enum DiscountChoiceTypes
    {
        TotAfterDisc,
        Discount
    }
}
