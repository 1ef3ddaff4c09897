namespace QMModul.OBRAVO
{
    #region Enums
    /// <summary>
    /// Status eines Prüfauftrags
    /// </summary>
    public enum PrüfauftragStatus
    {
        Neu,
        Freigegeben,
        Aktiv,
        Geprüft,
        Überfällig
    }

    /// <summary>
    /// Typ eines Prüfauftrages
    /// </summary>
    public enum PrüfauftragTyp
    {
        Wareneingang,
        Warenausgang,
        Arbeitsgang,
        Prüfmittel
    }
    #endregion
}
