/*
 * Declares one read-write Wartungsdaten property of type Wartung.
 */
using PPS.Ressourcen.Maschinen;

namespace PPS.Ressourcen.Meldungen
{
    public interface IMeldung
    {
        Wartung Wartungsdaten { get; set; }
    }
}
