namespace WaWi.AbcAnalyse {
    /// <summary>
    /// Aufzaehlung der Berechnungarten fuer den ABC Analyse Manager Berechnunsfunktion.
    /// </summary>
	public enum BerechnungsArt 
    {
        /// <summary>
        /// Berechnung pro Asortiment. Heist Summe aller Artikel muss bei ca. 67% des Umsatzes sein. 
        /// </summary>
        ProzentualGesamtumsatz,

        /// <summary>
        /// Festgelegter Umsatz. Wird ein Umsatz definiert muss das Sortiment mindestens den definierten Umsatz haben.
        /// </summary>
        VomGesamtumsatz,

        /// <summary>
        /// Ausweis welche Artikel aufgrund des Umsatzes aktiv bleiben oder inaktiv gesetzt werden.
        /// </summary>
        EinfacherUmsatzvergleich
    }
}
