namespace WaWi.AbcAnalyse {
    /// <summary>
    /// Um auch andere Untersuchungen als den Umsatz zu sehen kann dies Enum dazu benuetzt werden.
    /// </summary>
	public enum AuswertungsArt {
        /// <summary>
        /// Umsatzauswertung. Wei alt kein Umsatz dem Artikel zu geordnet wurde wird  diese als Inaktiv dargestellt.
        /// </summary>
        Umsatz,
        /// <summary>
        /// Rohgewinn Analyse. Artikel die nicht im ZWS verkauftt wurden erhalten den Schalter Inaktiv.
        /// </summary>
        Rohertrag 
        };
}
