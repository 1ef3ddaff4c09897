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
        HalbzeugZurück,
        /// <summary>
        /// Fremdleistungsbeistellung, die der Lieferant selbst stellt (gespeichert als etyp 0)
        /// </summary>
        Werkslieferung = 0,
        /// <summary>
        /// Fremdleistungsbeistellung, die selbst gestellt wird (jeder etyp außer 0)
        /// </summary>
        Eigenbeistellung = 2,
        /// <summary>
        /// Beistellung, deren Wert in die Fremdleistung eingeht
        /// </summary>
        Beistellung = Eigenbeistellung,
        /// <summary>
        /// Rohteil, das vom Ausgangslagerplatz beigestellt wird (wie LBS)
        /// </summary>
        Rohteil = LBS,
        /// <summary>
        /// Halbzeug des Arbeitsgangs, das zurück gebucht wird (wie HalbzeugZurück)
        /// </summary>
        Arbeitsgang = HalbzeugZurück
    }
}
