namespace WaWi.Artikel.Auswertung.AbcAnalyse
{
    /// <summary>
    /// Methoden die das Programm anwendet, um die einzelnen Artikel in A, B oder C-Artikel
    /// aufzuteilen.
    /// </summary>
    public enum BerechnungsArt
    {
        /// <summary>
        /// Implicit values starting at 0; the order defines the numbers.
        /// </summary>
        ProzentualGesamtumsatz,
        VomGesamtumsatz,
        EinfacherUmsatzvergleich,
    }
}
