namespace WaWi.Belege.Allgemein
{
    /// <summary>
    /// Mode im XML-Exportmenü, der die Belegesuche bestimmt
    /// </summary>
    public enum XMLsuchmodus
    {
        /// <summary>
        /// ALLE = 0, so an unset search mode shows all documents.
        /// </summary>
        ALLE,
        NurExportierte,
        NichtExportierte
    }
}
