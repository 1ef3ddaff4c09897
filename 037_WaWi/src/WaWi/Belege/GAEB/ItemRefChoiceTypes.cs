/*
 * GAEB item-reference kinds: RefRNo (0, the default) and RefPerfNo.
 */
namespace WaWi.Belege.GAEB
{
    public enum ItemRefChoiceTypes
    {
        RefRNo,
        RefPerfNo,
    }
}
