using PPS.Organisationseinheiten;
using PPS.Ressourcen.Maschinen;
using PPS.Enumerations;
using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
    /// <summary>
    /// Value 2 is skipped, so ZEITERFASSUNGEN is 3 and not 2.
    /// </summary>
    public enum FLSAnzeigeObjekte
    {
        SCHICHTMODELLE,
        ABWESENHEITEN,
        ZEITERFASSUNGEN = 3
    }

    /// <summary>
    /// Gibt an ob der Fertigungsauftrag abgeschlossen ist.
    /// </summary>
    public enum FLSabgeschlossen
    {
        /// <summary>
        /// Der Auftrag ist nicht abgeschlossen und wird als verspätet berechnet.
        /// Durch negative Zeitspannen kann dies aber auch dazu führen, dass obwohl der Auftrag
        /// als nicht abgeschlossen gesehen wird er nicht als verspätet bewertet wird und umgekehrt
        /// </summary>
        AUTOMATISCH_NEIN,
        /// <summary>
        /// Der Auftrag ist nicht abgeschlossen, jedoch wird er (solange er nicht von der Suche erfasst wird)
        /// als nicht verspätet behandelt.
        /// </summary>
        AUTOMATISCH_JA,
        /// <summary>
        /// Was oben als AUTOMATISCH_NEIN berechnet wurde (wird im Hauptfenster auch so gesetzt)
        /// </summary>
        NEIN,
        /// <summary>
        /// Was oben als AUTOMATISCH_JA berechnet wurde (wird im Hauptfenster auch so gesetzt)
        /// </summary>
        JA,
    }
    /// <summary>
    /// Alle möglichen Meldungstypen einer Fertigungsauftrags
    /// </summary>
    public enum FLSagMeldungTyp
    {
        /// <summary>
        /// The explicit numbers keep each name on the same value as in LEFagMeldungTyp, for example
        /// NICHT_EINGEPLANT 8, RÜSTZEIT 13 and KOLLISION 16. Renumbering breaks that match.
        /// </summary>
        NOCH_NICHT_BEGONNEN,
        VERSPÄTET_BEGONNEN,
        VERSPÄTET_BEENDET,
        /// <summary>
        /// Values 3 to 7 are unused here, and ERFASSUNG_LÄUFT and VERSPÄTET_NOCH_NICHT_BEENDET
        /// follow as 9 and 10.
        /// </summary>
        NICHT_EINGEPLANT = 8,
        ERFASSUNG_LÄUFT,
        VERSPÄTET_NOCH_NICHT_BEENDET,
        RÜSTZEIT = 13,
        REIHENFOLGE = 15,
        KOLLISION,
        /// <summary>
        /// KOSTEN_ZU_TEUER is 17 here but 6 in FLSfehlermeldungenTyp. Casting the number between
        /// the two enums gives a different member.
        /// </summary>
        KOSTEN_ZU_TEUER,
        KOSTEN_GERINGER
    }
    /// <summary>
    /// Die Art der Zuordnung
    /// </summary>
    public enum FLSzuordnungTyp
    {
        /// <summary>
        /// MASCHINE is 0 here but 3 in LEFzuordnungTyp, so the two do not convert by value.
        /// </summary>
        MASCHINE,
        ARBEITSKRAFT,
        WERKZEUG,
    }
    /// <summary>
    /// Die möglichen Sortierungen
    /// </summary>
    public enum FLSsortierung
    {
        /// <summary>
        /// Sortierung in der Startzeit ist Bestandteil einiger wichtiger Kalkulationen
        /// und Filterfunktionen und deshalb auch standardgemäß aktiviert.
        /// </summary>
        STARTZEIT,
        ENDEZEIT,
        AUFTRAGNUMMER,
    }

    /// <summary>
    /// Die Möglichen Suchtypen die einen Fertigungsauftrag aus Sicht des Auftragstatus filtern
    /// </summary>
    public enum suchtyp
    {
        /// <summary>
        /// Same names in the same order as LEFsuchtyp, so both share numbers 0 to 6. ALLES is the
        /// default.
        /// </summary>
        ALLES,
        ANGEBOTE,
        AUFTRÄGE,
        ALLES_ABGESCHLOSSEN,                // Diese Ausdrücke vereinen dann auch schon abgeschlossene
        ALLES_NICHT_ABGESCHLOSSEN,          // mit Angebote/Aufträgen/Alle.
        AUFTRÄGE_ABGESCHLOSSEN,
        AUFTRÄGE_NICHT_ABGESCHLOSSEN
    }

    /// <summary>
    /// Mögliche Zeitberechnungen wenn etwas an der Ablage/Feinterminierung verändert wird
    /// </summary>
    public enum FLSzeitberechnung
    {
        ÄNDERE_ZEITSPANNE,
        ÄNDERE_STARTZEIT,
        ÄNDERE_ENDEZEIT
    }

    /// <summary>
    /// Prioritäten der Fehlermeldungen
    /// </summary>
    public enum FLSfehlermeldungenPriorität
    {
        /// <summary>
        /// Info-Priorität ist nie kritisch und wird als Hinweis wie z.B. abgelegter Auftrag verspätet abgelegt
        /// angesehen.
        /// </summary>
        INFO,
        /// <summary>
        /// Values rise with severity from INFO 0 to KRITISCH 2. Reordering changes the result of
        /// any numeric comparison.
        /// </summary>
        WARNUNG,
        KRITISCH,
        // ein Hinweis (Arbeitsgangende nach Wunschende): die Info-Priorität
        NOTIZ = INFO,
    }
    /// <summary>
    /// FLS Meldungstypen kategorisiert die zu erwartenden Fehler.
    /// </summary>
    public enum FLSfehlermeldungenTyp
    {
        PLANUNG_AK,
        PLANUNG_MASCH,
        PLANUNG_ELFL,
        PLANUNG_REIHENFOLGE,
        TERMINE_VERSPÄTET,
        TERMINE_LIEFERDATUM,
        /// <summary>
        /// This is 6, while KOSTEN_GERINGER jumps to 17 and KOSTEN_MASCHAUSLASTUNG follows as 18.
        /// </summary>
        KOSTEN_ZU_TEUER,
        KOSTEN_GERINGER = 17,
        KOSTEN_MASCHAUSLASTUNG,
        // Auftragsende am/nach dem Liefertermin: das Lieferdatum
        LIEFERTERMIN = TERMINE_LIEFERDATUM,
    }

    /// <summary>
    /// Die verschiedenen Planungsmodi werden über die Einstellungen konfiguriert und in der Klasse FLSinstanz
    /// um zu sehen ob es zur Laufzeit ausgeführt wird.
    /// </summary>
    public enum Planungmodus
    {
        /// <summary>
        /// Der Standardmodus, Maschinenausnutzung in % wird unabhängig von der geladenen Auffragsmenge angezeigt.
        /// Maschinenbeladungen (also z.B. wie viel Minuten von einer 8-Stunden Schicht fallen auf eine Auftrag) wird ebenfalls 
        /// unabhängig von der geladenen Auftragsmenge angezeigt.
        /// </summary>
        Standard,
        /// <summary>
        /// Einstellung für kurzfristige Einschätzung von Terminen und Kosten von Angebotbereichen des Leitstandes.
        /// Modus bedeutet praktisch das die Maschine eine Auslastung von 100% angezeigt und die Verfügbarkeit des letzten
        /// Tages als die ständig verfügbare Verfügbarkeit gewertet wird. Gerade noch unverfügbare Tage von der Maschine am
        /// Ende der Maschine gelten also als verfügbar.
        /// </summary>
        Simulation
    }

    /// <summary>
    /// Vorgegebene Sortierung der Ressourcen im Leitstand.
    /// </summary>
    public enum RessourcenSortierModus
    {
        /// <summary>
        /// Numbering starts at 1, so default(RessourcenSortierModus) matches no member.
        /// </summary>
        Werkbereich = 1,
        Bezeichnung = 2,
        Maschinenpools = 3
    }

    public enum ZuordnungStatus
    {
        /// <summary>
        /// KEINE is 0 and is therefore the status of an unset value.
        /// </summary>
        KEINE,
        GELADEN,
        FEINTERMINIERT,
        INBEARBEITUNG,
        FIXIERT,
        GESTÖRT,
        ABGESCHLOßEN,
        SIMULIERT,
        BEARBEITUNG_UNTERBROCHEN
    }

    /// <summary>
    /// Die verschiedenen DragModi 
    /// </summary>
    public enum dragMode
    {
        NORESIZE,
        DRAGSTART,
        DRAGEND,
        // der Name, unter dem die Plantafel (ZeichnenPanel) das Verschieben ohne Größenänderung nennt
        NORMAL = NORESIZE,
    }

}
