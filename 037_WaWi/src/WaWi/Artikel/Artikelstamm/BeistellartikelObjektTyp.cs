namespace WaWi.Artikel.Artikelstamm
{
    /// <summary>
    /// The values are implicit, so LBS = 0 and HalbzeugZurück = 1.
    /// </summary>
    public enum BeistellartikelObjektTyp 
    {
        /// <summary>
        /// Es wird vom LBS des Hauptlagerplatzes gebucht
        /// </summary>
        LBS,
        /// <summary>
        /// Hier wird vom Hauptlagerplatz zurück gebucht
        /// </summary>
        HalbzeugZurück
    }
}
