/*
 * Internal enums: quantity picking mode (none, over-, under-delivery) and packing-plan flow (none,
 * automatic, manual).
 */
namespace WaWi.Belege.Kommissionierlisten
{
    internal enum MengenKommissionierungsArt
    {
        Keine,
        Mehrlieferung,
        Minderlieferung
    }

    internal enum PackplanKommissionierungsAblauf
    {
        Keinen,
        Automatisch,
        Manuell
    }
}
