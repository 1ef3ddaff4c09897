namespace WaWi.Belege.Interfaces
{
    /// <summary>
    /// Implicit int values G = 0, M = 1, S = 2; reordering changes any stored numbers.
    /// </summary>
    public enum EnumLabelkennung : int
    {
        /// <summary>G-Labelkennung für Gebindelabel</summary>
        G,
        
        /// <summary>M-Labelkennung für Interne Labels bei Fertigungsaufträgen</summary>
        M,

		/// <summary>S-Labelkennung für Seriennummern-Label</summary>
        S
    }
}
