/*
 * Holds a start and end x-coordinate as two plain int fields.
 */
namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte
{
    public struct KoordinatenFreieTage
    {
        public int StartX;
        public int EndeX;
    }
}
