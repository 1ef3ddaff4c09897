using QMModul.OBRAVO;

namespace QMModul.OBRAVO
{
    #region Enums

    /// <summary>
    /// zur Unterscheidung ob der Prüfplan als Dialog geöffnet werden soll.
    /// </summary>
    public enum PlanFensterModus
    {
        Normal,
        Dialog,
        DialogÜberführung
    }
    #endregion
}
