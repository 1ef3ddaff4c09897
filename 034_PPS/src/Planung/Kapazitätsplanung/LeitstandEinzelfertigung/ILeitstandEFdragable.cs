/*
 * Declares one Remove operation that takes a LeitstandEFdragDropItem together with an LEFzuordnung
 * and returns nothing.
 */
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public interface ILeitstandEFdragable
    {
        void Remove(LeitstandEFdragDropItem item, LEFzuordnung lefz);

    }
}
