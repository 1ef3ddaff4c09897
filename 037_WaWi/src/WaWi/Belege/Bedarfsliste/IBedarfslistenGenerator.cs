/*
 * Implementers produce a demand list as an array of Einkaufsvorschlag entries.
 */
namespace WaWi.Belege.Bedarfsliste
{
    public interface IBedarfslistenGenerator
    {
        Einkaufsvorschlag[] GetBedarfsliste();
    }
}
