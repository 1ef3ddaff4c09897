/*
 * Contract for running a calculation and for saving or loading it by erzeugnisID.
 */
namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
    public interface IKalkulationDurchführen
    {
        void Kalkulieren();
        void Speichern(int erzeugnisID);
        void Laden(int erzeugnisID);
    }
}
