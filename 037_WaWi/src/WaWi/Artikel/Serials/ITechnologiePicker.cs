/*
 * Picker contract with a single read-write integer TechnologieID.
 */
namespace WaWi.Artikel.Serials
{
    public interface ITechnologiePicker
    {
        int TechnologieID { get; set;}
    }
}
