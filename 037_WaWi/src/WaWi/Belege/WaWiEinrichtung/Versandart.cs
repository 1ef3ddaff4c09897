namespace WaWi.Belege.WaWiEinrichtung
{
    /// <summary>
    /// Chooses whether documents are sent as a file or through a web service.
    /// </summary>
    public enum Versandart
    {
        Datei,
        Webservice,
        // die Datei wird im eingestellten Verzeichnis abgelegt (wie Datei)
        Archivdatei = Datei
    }
}
