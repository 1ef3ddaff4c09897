namespace WaWi.ImportExport.Kardex
{
    /// <summary>
    /// Kind of Kardex request; this decides how the storage system handles the transfer.
    /// </summary>
    public enum KardexType
    {
        /// <summary>
        /// muß anders sichergestellt sein
        /// </summary>
        NichtFestgelegt,
        /// <summary>
        /// Anforderung über eine vorhandenen Lagerplatzmatrix einzulagern
        /// </summary>
        ManuelleEinlagerung,
        /// <summary>
        /// manueller Abzug
        /// </summary>
        ManuelleAuslagerung,
        /// <summary>
        /// Automatische Einlagerung bei Wareneingang
        /// </summary>
        AuftragsEinlagerung,
        /// <summary>
        /// Auftragsauslagerung aus veref
        /// </summary>
        AuftragsAuslagerung,
        /// <summary>
        /// nur verwendet wenn sein Auftrag von Anfang an existierte
        /// </summary>
        Umlagerung,
        /// <summary>
        /// Nachpack und Sondertransaktionen
        /// </summary>
        Inventurauftrag,
        /// <summary>
        /// Anforderung zur Halbierung des Inhaltes einer Palette
        /// oder eines Behälters
        /// </summary>
        SchwellwertZaehlung,
        /// <summary>
        /// Anforderung eine Palette an einem bestimmten
        /// Lagerplatz auszulagern (abholen)
        /// </summary>
        Reserviert,
        /// <summary>
        /// Änderung des Bestandes ohne Hinterfragung 
        /// </summary>
        Bestandskorrektur,
        /// <summary>
        /// Auftrag zur Stornierung der Vorgängeranforderung
        /// Vorgängeranforderung bleibt erhalten, um den Motivcode an die Veref zu übergeben
        /// Hier können auch eine oder mehrere Paletten an die Anforderung angehängt werden
        /// </summary>
        KontextKorrektur,
        /// <summary>
        /// nachträgliche Umkontrolierung eines Auftrages (einer Anforderung)
        /// alter Auftrag bleibt in einem laufenden Zustand, in dem nur noch Aktivierungen 
        /// einlaufen können.
        /// Ein neuer Auftrag mit einem laufenden TaskStatus wird angelegt dem alle Objekte 
        /// zugeordnet werden.
        /// </summary>
        AbbruchAnforderung
    }
}
