namespace WaWi.Artikel.Artikelstamm.Artikelsuche
{
    /// <summary>
    /// Beschreibt welche Arten von PPSInterfaces in Artikelsuche aufgelistet werden sollen
    /// </summary>
    public enum SuchePPSinWaWi
    {
        /// <summary>Zeigt alle PPSInterfaces in der Liste
        /// Diese Einstellung ist Default </summary>
        Alle = 1,
        /// <summary>Zeigt nur Technologie in der Liste</summary>
        nurTechnologie = 2,
        /// <summary>Zeigt nur Material in der Liste</summary>
        nurMaterial = 3,
    }
}
