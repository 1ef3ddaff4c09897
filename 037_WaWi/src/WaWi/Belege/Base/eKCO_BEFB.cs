namespace WaWi.Belege.Base
{
    /// <summary>
    /// ausgelagerte Routinen vom KundenControl
    /// </summary>
    public enum eKCO_BEFB
    {
        /// <summary>Neu</summary>
        Neu = 1,
        /// <summary>Drucken</summary>
        Drucken = 2,
        /// <summary>
        /// Explicit values from 1 upward, with None set to -1.
        /// </summary>
        NeuMenu = 3,
        /// <summary>Übernahme eines anderen Belegs in diesen</summary>
        Belegübernahme = 4,
        /// <summary>Überführung des Beleges</summary>
        Belegüberführung = 5,
        /// <summary>Abschluß der Ganzen Aktion</summary>
        Belegabschließen = 6,
        BelegabschließenRueckgaengig = 7,
        /// <summary>
        /// bezieht sich auf Cursor left
        /// </summary>
        Listenwechsel = 8,
        /// <summary>
        /// The values continue without gaps up to 19; keep the numbers when inserting new members.
        /// </summary>
        Escape = 9,
        NeuArtikel = 10,
        NeuStückliste = 11,
        NeuFormatPosition = 12,
        NeuText = 13,
        NeuKatalogArtikel = 14,
        /// <summary>
        /// Öffnet das Dialogfenster für die Lieferanschrift
        /// </summary>
        Lieferanschrift=15,
        KopieAnzeigen = 16,
        Bearbeitungsschleife = 17,
        /// <summary>
        /// -1 marks that no routine is selected.
        /// </summary>
        None=-1
    }
}
