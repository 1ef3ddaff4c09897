/*
 * Like LogischeVerknüfpung without Mindestwert; Und and Nicht keep the values 0 and 1.
 */
namespace WaWi.Artikel.Inventur
{
    public enum VorgVerknuepfung
    {
        Und,
        Nicht
    }
}
