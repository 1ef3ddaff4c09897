/*
 * Item kinds with explicit codes 1 to 5; no member has the value zero.
 */
namespace PPS.Planung.Technologien
{
    public enum PPSItemKennzeichen
    {
        MaterialItem = 1,
        RessourcenItem = 2,
        BaugruppenItem = 3,
        TechnologieItem = 4,
        ArbeitsgangItem = 5

    }
}
