namespace WaWi.Artikel.Inventur
{
    /// <summary>
    /// Struktur zur Hoch und Runterreichung der Zählungsinidizes der Zählliste
    /// Enthält Zählungsindex, Zählerindex, Anzahl der Zähler, Aufzählunsart und Option der Ausgabe
    /// </summary>
    public struct ZähllistenOption
    {
        /// <summary>Zählungsart der Zählliste</summary>
        public ZähllistenAuswahlArt art;
        /// <summary>Aufzählungsart der Zählliste</summary>
        public AufzählungsArt aufzählungsart;
        /// <summary>Anzahl der Zähler</summary>
        public int anzahl;
        /// <summary>ZählerID bei Einzelzettel</summary>
        public int zählerID;
    }
}
