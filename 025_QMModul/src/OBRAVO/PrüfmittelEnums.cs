namespace QMModul.OBRAVO
{
    #region Enums
    /// <summary>
    /// Aufzählung für die Art der Prüfmitteleinträge
    /// </summary>
    public enum PrüfmittelTyp
    {
        Artikel,
        Maschine,
        Werkzeug,
        Manuell
    }

    public enum PrüfDokuArt
    {
        Keine,
        Fehlersammelkarte,
        XquerS,
        XquerR
    }
    #endregion
}
