/*
 * Quantity reference bases; Automatisch is 0 and so the default.
 */
namespace WaWi.Artikel.Rabatte
{
    public enum MengenBezug
    {
        Automatisch,
        EKstamm,
        Lager,
        PPS
    }
}
