/*
 * Five GAEB item kinds, from Remark (0, the default) to MastAgrItems.
 */
namespace WaWi.Belege.GAEB
{
    public enum ItemChoiceTypes
    {
        Remark,
        PerfDescr,
        Item,
        MarkupItem,
        MastAgrItems
    }
}
