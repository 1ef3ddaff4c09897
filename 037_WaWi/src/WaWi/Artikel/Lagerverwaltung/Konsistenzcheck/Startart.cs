/*
 * Two start modes: Leo is 0 and the default, Lv is 1.
 */
namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
    public enum StartArt
    {
        Leo,
        Lv,
    }
}
