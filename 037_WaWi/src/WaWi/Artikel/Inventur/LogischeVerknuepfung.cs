/*
 * Three ways of linking conditions; Und is 0 and so the default.
 */
namespace WaWi.Artikel.Inventur
{
    public enum LogischeVerknüfpung
    {
        Und,
        Nicht,
        Mindestwert
    }
}
