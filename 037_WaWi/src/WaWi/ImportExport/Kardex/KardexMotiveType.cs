namespace WaWi.ImportExport.Kardex
{
    /// <summary>
    /// Reason code sent with a Kardex transfer to explain a shortage, cancellation or special
    /// picking rule.
    /// </summary>
    public enum KardexMotiveType
    {
        /// <summary>
        /// wenn nichts anderes passendes gewählt wurde
        /// </summary>
        NichtFestgelegt,
        /// <summary>
        /// der Lagerbestand ist nicht ausreichend
        /// </summary>
        BestandNichtVerfuegbar,
        /// <summary>
        /// die auszulagernde Menge steht nicht zur Verfügung
        /// </summary>
        Fehlmenge,
        /// <summary>
        /// die Palette stand nicht zur Einlagerung zur Verfügung
        /// </summary>
        KeinLagerplatz,
        /// <summary>
        /// die Palette konnte sich nicht an der zugewiesenen 
        /// Stelle einlagern
        /// </summary>
        LagerplatzVoll,
        /// <summary>
        /// Der verantwortliche Auftrag ist nicht mehr vorhaden
        /// </summary>
        Geloescht,
        /// <summary>
        /// Der verantwortliche Auftrag wurde entweder von
        /// der Veref oder vom Lager abgebrochen. Gleiches gilt wenn
        /// der Abbruch nicht abgesetzt werden konnte, sondern im Anzeigebrett
        /// (nonStopTasks) stehen bleibt
        /// </summary>
        Abgebrochen,
        /// <summary>
        /// Alle verfügbaren Artikel sollen bei einer begonnenen Entnahme auch aus dem
        /// Lager verschwinden
        /// </summary>
        AllesEntnehmen,
        /// <summary>
        /// Eine bisher offene Fehlmenge wurde abgeschlossen
        /// </summary>
        FehlendeMengeAufloesen,
        /// <summary>
        /// Nur ganze (verfügbare) Paletten bzw. Gebinde sollen entnommen werden
        /// </summary>
        Trim,
        /// <summary>
        /// im Lager kam es zur Panik.
        /// </summary>
        AbbruchFehler
    }
}
