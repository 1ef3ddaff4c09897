/*
 * Choices for linked records: undefined, delete, or ignore.
 */
namespace WaWi.Postbuch
{
    public enum VerknüpfteDatensätze
    {
        Undefiniert,
        Löschen,
        Ignorieren
    }
}
