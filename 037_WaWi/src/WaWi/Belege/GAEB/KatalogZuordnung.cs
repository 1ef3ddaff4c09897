/*
 * Holds a catalogue assignment: a catalogue ID, a code and an assigned quantity.
 */
namespace WaWi.Belege.GAEB
{
    public class KatalogZuordnung
    {
        public string KatalogID { get; set; }

        public string KatalogCode { get; set; }

        public Zuordnungsmenge Menge { get; set; }
    }
}
