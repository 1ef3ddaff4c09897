/*
 * Empty class with only a parameterless constructor; it holds no data.
 */
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;


namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
    public class KalkLohnPoolCollection
    {
        public KalkLohnPoolCollection()
        {
        }
    }
}
