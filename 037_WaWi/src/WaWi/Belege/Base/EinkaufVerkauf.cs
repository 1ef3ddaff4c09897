/*
 * Purchase or sales side; Einkauf is 0 and so the default.
 */
namespace WaWi.Belege.Base
{
    public enum EinkaufVerkauf
    {
        Einkauf,
        Verkauf
    }
}
