/*
 * Mutable value type holding start and end X coordinates for free days.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public struct KoordinatenFreieTage
    {
        public int StartX;
        public int EndeX;
    }
}
