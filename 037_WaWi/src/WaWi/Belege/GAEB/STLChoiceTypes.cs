/*
 * GAEB standard-text kinds: STLBBau is 0 and the default, StLNo is 1.
 */
namespace WaWi.Belege.GAEB
{
    public enum STLChoiceTypes
    {
        STLBBau,
        StLNo
    }
}
