/*
 * Three result-set kinds; Buchen, as value zero, is the default.
 */
namespace ReWeModul.Buchung.GUI
{
    public enum ResultSetTyp {
        Buchen,
        Valuta,
        Aufteilen
    }
}
