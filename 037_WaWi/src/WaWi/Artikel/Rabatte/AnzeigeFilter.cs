/*
 * Display filters for discounts; Alle is 0 and so the default.
 */
namespace WaWi.Artikel.Rabatte
{
    public enum AnzeigeFilter
    {
        Alle,
        Festpreise,
        Rabatte,
        Aufschläge,
        RabatteUndAufschläge
    }
}
