/*
 * Declares Undo and Redo for a Fertigungsauftrag, each returning a bool.
 */
using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen
{
    public interface IUndoRedo
    {
        bool Undo(Fertigungsauftrag auftrag);
        bool Redo(Fertigungsauftrag auftrag);
    }
}
