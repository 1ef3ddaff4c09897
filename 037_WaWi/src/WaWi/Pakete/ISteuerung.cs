/*
 * Exposes the current IDatensatz and Typ plus Neu, Bearbeiten, Speichern, Verwerfen and Löschen
 * actions; only Speichern returns a bool.
 */
using DatabaseLibrary.Base;

namespace WaWi.Pakete
{
    /// <summary>
    /// Interface für die Paketeregistrierungssteuerung
    /// </summary>
    public interface ISteuerung
    {
        IDatensatz aktDatensatz { get; }
        string Typ { get; }
        void Bearbeiten();
        void ControlLaden();
        void KeinDatensatzGewählt();
        void Löschen();
        void Neu();
        bool Speichern();
        void Verwerfen();
    }
}
