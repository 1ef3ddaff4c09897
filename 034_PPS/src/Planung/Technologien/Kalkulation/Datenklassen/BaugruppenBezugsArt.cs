namespace PPS.Planung.Technologien.Kalkulation.Datenklassen
{
    /// <summary>
    /// Eigenfertigung is 0 and is the value of an unset field.
    /// </summary>
    public enum BaugruppenBezugsArt
    {
        Eigenfertigung,
        Lagerentnahme,
    }
}
