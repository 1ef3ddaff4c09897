/*
 * Four GAEB reference kinds, from RefBoQ (0, the default) to RefItem.
 */
namespace WaWi.Belege.GAEB
{
    public enum RefTypeChoices
    {
        RefBoQ,
        RefLotNo,
        RefLotGrNo,
        RefItem
    }
}
