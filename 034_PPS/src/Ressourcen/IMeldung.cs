/*
 * Interface for objects carrying readable and writable maintenance data of type Wartung.
 */
using PPS;

namespace PPS.Ressourcen
{
    public interface IMeldung
    {
        Wartung Wartungsdaten{get; set;}
    }
}
