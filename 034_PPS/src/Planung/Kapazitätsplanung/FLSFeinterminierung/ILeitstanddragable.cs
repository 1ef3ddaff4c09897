/*
 * Declares one Remove operation that takes a LeitstanddargDropItem together with a feinzuordnung
 * and returns nothing.
 */
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;
using System.Windows.Forms;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
    public interface ILeitstanddragable
    {
        void Remove(LeitstanddargDropItem item, feinzuordnung lefz);
    }
}
