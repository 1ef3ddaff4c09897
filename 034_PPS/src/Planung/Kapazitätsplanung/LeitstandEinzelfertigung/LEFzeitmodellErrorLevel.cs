namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// OK is 0, so an error level that was never set reports no errors. FEHLENDE_ANGABEN blocks
    /// saving only, while DATENSATZ_IM_WEG blocks changing.
    /// </summary>
    public enum LEFzeitmodellErrorLevel
    { /// <summary>
        /// Es liegen keine Fehler vor (Modell kann gespeichert/geändert werden)
        /// </summary>
        OK,
        /// <summary>
        /// Es liegen fehlende Angaben vor. Das Zeitmodell kann nicht gespeichert werden, jedoch keine Datensätze blockieren.
        /// Es handelt sich bei dieser Art von Zeitmodell eignetliche um neue/flüchtige Zeitmodelle, die nicht von einem Datensatz erzeugt wurden.
        /// </summary>
        FEHLENDE_ANGABEN,
        /// <summary>
        /// Es liegen Datensätze vor, die auf eine Änderung des Zeitmodells warten. Das Zeitmodell kann nicht geändert werden, diese Datensätze blockiern.
        /// Änderung müssen in den dazugehörigen Datensätzen erfolgen.
        /// </summary>
        DATENSATZ_IM_WEG
    }
}
