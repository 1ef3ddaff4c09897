/*
 * GAEB quantity kinds: PredQty is 0 and the default, BillQty is 1.
 */
namespace WaWi.Belege.GAEB
{
    public enum ItemQtyChoiceTypes
    {
        PredQty,
        BillQty,
    }
}
