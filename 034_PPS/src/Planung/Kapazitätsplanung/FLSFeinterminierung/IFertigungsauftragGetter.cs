/*
 * Declares a lookup that returns a Fertigungsauftrag for an int id.
 */
using DatabaseLibrary;
using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
    public interface IFertigungsauftragGetter
    {
        Fertigungsauftrag GetFertigungsauftrag(int faid);
    }
}
