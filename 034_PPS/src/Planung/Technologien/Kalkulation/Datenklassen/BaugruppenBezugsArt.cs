namespace PPS.Planung.Technologien.Kalkulation.Datenklassen
{
    /// <summary>
    /// Eigenfertigung is 0 and is the value of an unset field.
    /// </summary>
    public enum BaugruppenBezugsArt
    {
        Eigenfertigung,
        Lagerentnahme,
        // names of the in-house value under which the costing code tests it (no other value is stored)
        Technologie = Eigenfertigung,
        Kalkulationsbaugruppe = Eigenfertigung,
        Komplexfertigung = Eigenfertigung,
        Baugruppe = Eigenfertigung,
    }
}
