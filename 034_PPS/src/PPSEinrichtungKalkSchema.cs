/*
 * Two calculation-scheme enumerations: how an assembly's purchase price is determined, and which
 * supplier or price basis the settings use.
 */
namespace PPS
{
    public enum BGKalkschema
    {
        EKPManuell,
        EKPEingestellt,
        EKPKalkuliert
    }
    // Stammdaten - PPS - Einrichtung
    public enum PPSEinrichtungKalkSchema
    {
        Unbekannt,
        BilligsterAnbieter,
        FesterAnbieter,
        Lagerdurchschnitt,
        Hauptlieferant,
        MinimaleLieferzeit,
        EKPDurchschnitt,
        EKPManuell,
        EKP,
    }

}
