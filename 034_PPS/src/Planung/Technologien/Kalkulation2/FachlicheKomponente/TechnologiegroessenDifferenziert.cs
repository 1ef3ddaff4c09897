/*
 * Empty class with only a parameterless constructor and no data.
 */
namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
    public class TechnologiegrößenDifferenziert
    {
        public TechnologiegrößenDifferenziert()
        {
        }
    }
}
