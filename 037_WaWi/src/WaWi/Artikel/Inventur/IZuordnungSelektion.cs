/*
 * Exposes a read-only ZuordnungsID and deletes one Zuordnung by ID for a given User.
 */
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Artikel.Inventur
{
    public interface IZuordnungSelektion
    {
        void DeleteZuordnungEinzeln(User User, int ID, bool ForInterface);
        int ZuordnungsID { get;}
    }
}
