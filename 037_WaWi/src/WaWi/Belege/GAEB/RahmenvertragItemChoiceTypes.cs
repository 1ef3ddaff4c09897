/*
 * Four GAEB framework-agreement item kinds; HourItem is 0 and the default.
 */
namespace WaWi.Belege.GAEB
{
    public enum RahmenvertragItemChoiceTypes
    {
        HourItem,
        MaterialItem,
        MarkupItemOWN,
        MarkupItemCTR
    }
}
