/*
 * Values start at 1, so a zeroed field names no member; GebindeArtikel (3) equals Gebinde |
 * Artikel numerically.
 */
namespace WaWi.Artikel.Gebindeverwaltung
{
    public enum GebindeModus
    {
        Gebinde=1,
        Artikel=2,
        GebindeArtikel=3
    }
}
