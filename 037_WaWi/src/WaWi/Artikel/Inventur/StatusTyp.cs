namespace WaWi.Artikel.Inventur
{
    /// <summary>
    /// Implicit values, Fertig = 0.
    /// </summary>
    public enum StatusTyp
    {
        /// <summary>Gebuchte IGs</summary>
        Fertig,
        /// <summary>IGs in Bearbeitung und Prüfung</summary>
        Laufend,
        /// <summary>IGs nur in Bearbeitung</summary>
        Bearbeitung,
        Neu = 7600, // own value (7600-7649): the form's "new" state; nothing sets it
        /// <summary>Eine offene Lagerbuchung (Terminal): in Bearbeitung</summary>
        Offen = Bearbeitung,
        /// <summary>Eine abgeschlossene Lagerbuchung (Terminal): gebucht</summary>
        Abgeschlossen = Fertig
    }
}
