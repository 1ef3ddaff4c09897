/*
 * SuperPos is -1, Standard is 0 and the default, and PartOfSuperPos is 1.
 */
namespace WaWi.Belege.Base
{
    public enum SuperPosTagEnum
    {
        SuperPos = -1,
        Standard = 0,
        PartOfSuperPos = 1
    }
}
