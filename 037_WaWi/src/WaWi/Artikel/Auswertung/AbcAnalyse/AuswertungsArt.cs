/*
 * Two evaluation bases; Umsatz is 0 and so the default.
 */
namespace WaWi.Artikel.Auswertung.AbcAnalyse
{
    public enum AuswertungsArt
    {
        Umsatz,
        Rohertrag
    }
}
