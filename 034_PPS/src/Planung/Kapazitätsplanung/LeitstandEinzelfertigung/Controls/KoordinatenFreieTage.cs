/*
 * Holds a pair of int x-coordinates, a start and an end.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls
{
    public struct KoordinatenFreieTage
    {

        public int StartX;
        public int EndeX;
    }
}
