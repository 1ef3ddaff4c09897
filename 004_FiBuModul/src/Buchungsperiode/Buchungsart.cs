namespace FiBuModul.Buchungsperiode
{
    /// <summary>
    /// Verschiedene Typen von möglichen Buchungen
    /// </summary>
    public enum BuchungsArt
    {
        /// <summary>
        /// Posting modes a period allows, from none to a required year-end closing.
        /// </summary>
        keineBuchung,
        nurUmbuchung,
        alleBuchungen,
        JahresabschlussErforderlich
    }
}
