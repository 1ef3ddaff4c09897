/*
 * Tags item kinds with explicit values 1 to 5, so the default value 0 matches no member.
 */
namespace PPS.Planung.Technologien.Controls
{
    public enum PPSItemKennzeichen
    {
        MaterialItem = 1,
        RessourcenItem = 2,
        BaugruppenItem = 3,
        TechnologieItem = 4,
        ArbeitsgangItem = 5,
    }
}
