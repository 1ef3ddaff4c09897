namespace WaWi.Artikel.Inventur
{
    /// <summary>
    /// Gibt den Einheitspreis der für den berechneten Wert des Inventurartikels herangezogen wird
    /// </summary>
    public enum Wertbasis
    {
        /// <summary>
        /// Inventurwert der für den Artikel angegeben ist. Dieser tritt nur in Kraft falls es
        /// in der Zählung einen entsprechenden Abgleich für den Artikel gab
        /// </summary>
        Inventurwert = 0,
        /// <summary>
        /// Der manuell eingegebene Preis im IG
        /// </summary>
        EKPmanuell = 1,
        /// <summary>
        /// Preis der sich aus dem letzten EKP aus der Lagerhistory für den Artikel ergibt
        /// </summary>
        LetzterEKP = 2,
        /// <summary>
        /// Durchschnittlicher EKP vom Artikel
        /// </summary>
        DurchEKP = 3,
        /// <summary>
        /// Niederstwertprinzip.
        /// EKP-fremd vs HK-eigen. Gibt es bei einem der beiden Preise einen Fehler wird der andere übernommen.
        /// Das niedigere Preis wird regulär übernommen. 
        /// Preis für die Fertigung: Einkaufspreis in der Stückliste (nur fremd)
        /// </summary>
        NiederstwertPrinzip=4,
        /// <summary>
        /// Preis im aktuellen Lager
        /// </summary>
        DurchLager=5,
        /// <summary>
        /// Explicit values 0 to 6; if they are stored as numbers, keep each number fixed when
        /// adding members.
        /// </summary>
        Herstellungskosten=6
        
    }
}
