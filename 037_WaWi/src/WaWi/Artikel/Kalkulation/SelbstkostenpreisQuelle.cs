/*
 * Source of the cost price; Einkaufspreis is 0 and so the default.
 */
namespace WaWi.Artikel.Kalkulation
{
    public enum SelbstkostenpreisQuelle
    {
        Einkaufspreis,
        Herstellkosten
    }
}
