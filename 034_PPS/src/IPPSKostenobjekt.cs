/*
 * Interface for objects exposing a readable and writable Kostenobjekt property.
 */
using PPS;

namespace PPS
{
    public interface IPPSKostenobjekt
    {
        Kostenobjekt Kostenobjekt { get; set; }
    }
}
