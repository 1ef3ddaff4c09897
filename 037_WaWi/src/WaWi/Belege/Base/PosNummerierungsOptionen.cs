namespace WaWi.Belege.Base
{
    public enum PosNummerierungsOptionen
    {
        /// <summary>
        /// Implicit values, NurIndex = 0.
        /// </summary>
        NurIndex,
        NurNumerisch,
        Alle
    }
}
