/*
 * Result codes: ok, one value each for SN, CN and ZN, and other.
 */
namespace WaWi.Belege.Serials
{
    public enum SCNFehlercode
    {
        ok,
        SN,
        CN,
        ZN,
        other
    }
}
