namespace QMModul.OBRAVO
{
    #region Enums
    /// <summary>
    /// Bezeichungen für die Typen der Prüflinge
    /// </summary>
    public enum PrüflingTyp
    {
        Artikel,
        Arbeitsgang,
        Prüfmittel
    }
    #endregion
}
