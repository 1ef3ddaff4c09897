/*
 * Enumeration of how an assembly is sourced: made in-house or taken from stock.
 */
using PPS.Planung.Technologien.Zeitplanung;

namespace PPS.Planung.Technologien.Kalkulation2.Datenklassen
{
    public enum BaugruppenBezugsArt
    {
        Eigenfertigung,
        Lagerentnahme
    }
 
}
