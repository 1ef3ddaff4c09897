/*
 * Two-valued enumeration for production proposal kinds: standalone or order change.
 */
namespace PPS.Fertigungsaufträge
{
    public enum ProduktionvorschlagArt
    {
        eigenständig,
        Auftragsänderung
    }
}
