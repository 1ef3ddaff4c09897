using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Controls.ZeichenObjekte;
using PPS.Fertigungsaufträge;
using PPS.Enumerations;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Die Möglichen Suchtypen die einen Fertigungsauftrag aus Sicht des Auftragstatus filtern
    /// </summary>
    public enum LEFsuchtyp
    {
        /// <summary>
        /// Mirrors suchtyp member for member, so the numbers 0 to 6 agree.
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
    /// Gibt an, ob und wie die Maschine im Leitstand angezeigt wird
    /// </summary>
    public enum LEFsichtbarkeit
    {
        /// <summary>
        /// IMMER is 0 and is the default visibility.
        /// </summary>
        IMMER,
        NICHT_ARCHIVIERT,
        NIE,
        ARCHIVIERT
    }

    /// <summary>
    /// Gibt an ob der Kundenauftrag/Bestellung direkt von einem Fremdleistungspartner (FL) oder vom 
    /// Lager aus (L) bedient wird.
    /// </summary>
    public enum LEFablageTyp
    {
        /// <summary>
        /// LAGER, FREMDLEISTER and SPEDITION hold 0 to 2, the same numbers as in LEFzuordnungTyp.
        /// </summary>
        LAGER,
        FREMDLEISTER,
        SPEDITION,
        // die Zahl von LEFzuordnungTyp.MASCHINE (gleiche Zahlen wie dort): Ablage vom Typ Maschine (LEFzuordnung.LadeFaIDs)
        MASCHINE = 3,
        // die Ablagen (Lager) unter den Namen, die die Ressourcenliste und das Formular nennen
        NORMAL = LAGER,
        ABLAGE = LAGER
    }

    /// <summary>
    /// Die verschiedenen TageModellTypen
    /// </summary>
    public enum LEFzeitmodellTyp
    {
        /// <summary>
        /// KEIN is last (5), so the default value is EINZELTAG and not KEIN.
        /// </summary>
        EINZELTAG,
        WOCHENTAG,
        SAMSTAG,
        SONNTAG,
        FEIERTAG,
        KEIN
    }
    /// <summary>
    /// Die Möglichen Zeitberechnungen wenn etwas an der Ablage/Feinterminierung verändert wird
    /// </summary>
    public enum LEFzeitberechnung
    {
        ÄNDERE_ZEITSPANNE,
        ÄNDERE_STARTZEIT,
        ÄNDERE_ENDEZEIT
    }
    /// <summary>
    /// Die verschiedenen Zugehörigkeiten zwischen Ablage (auf einem Tag) und Fertigungsauftrag
    /// </summary>
    public enum LEFzugehörigkeit
    {
        /// <summary>
        /// Ist der Fertigungsauftrag ein echter Kundenauftrag
        /// </summary>
        AUFTRAG,
        /// <summary>
        /// Ist der Fertigungsauftrag ein echtes Kundenangebot
        /// </summary>
        ANGEBOT,
        /// <summary>
        /// Ist ein Fertigungsauftrag das nicht einordnungsfähig nach Kundenauftrag/-angebot ist.
        /// (dann sind meistens Lieferant und Material vorhanden).
        /// </summary>
        IGNORIEREN
    }
    /// <summary>
    /// Gibt an ob der Fertigungsauftrag abgeschlossen ist.
    /// </summary>
    public enum LEFabgeschlossen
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
        // der ungesetzte Wert (0) unter dem Namen, den das Laden der Zuordnungen nennt
        KEIN_WERT = AUTOMATISCH_NEIN,
    }
    /// <summary>
    /// Alle möglichen Meldungstypen einer Fertigungsaufrags
    /// </summary>
    public enum LEFagMeldungTyp
    {
        NOCH_NICHT_BEGONNEN,
        VERSPÄTET_BEGONNEN,
        VERSPÄTET_BEENDET,
        /// <summary>
        /// Values 3 to 5 are unused. NETTOZEIT_MIT_RATE starts at 6, and the later names line up
        /// with FLSagMeldungTyp.
        /// </summary>
        NETTOZEIT_MIT_RATE = 6,
        NETTOZEIT,
        NICHT_EINGEPLANT,
        ERFASSUNG_LÄUFT,
        VERSPÄTET_NOCH_NICHT_BEENDET,
        FL_MASCHINE,
        EL_FREMDLEISTER,
        RÜSTZEIT,
        SPEDITION,
        REIHENFOLGE,
        KOLLISION,
        KOSTEN_ZU_TEUER,
        KOSTEN_GERINGER,
        /// <summary>
        /// SPEDITION2 is 19, one above KOSTEN_GERINGER.
        /// </summary>
        SPEDITION2,
        // die Namen, die die Konfliktprüfung der Zeichenfläche (ZeichenObjektCollection) nennt
        MEHRFACH_BELEGUNG = KOLLISION,
        UEBERLAPPUNG_TECHPOS = REIHENFOLGE,
        SPED_FAENDE = SPEDITION,
        KosteplanLowerKostenauftrag = KOSTEN_GERINGER,
        KosteplanHigerKostenauftrag = KOSTEN_ZU_TEUER,
        // Auftragsende nach dem Liefertermin (nächster freier Wert)
        TERMINUEBERTRETUNG_AF_LT = 20
    }

    /// <summary>
    /// Die Art der Zuordnung
    /// </summary>
    public enum LEFzuordnungTyp
    {
        /// <summary>
        /// MASCHINE is 3 here but 0 in FLSzuordnungTyp.
        /// </summary>
        LAGER,
        FREMDLEISTER,
        SPEDITION,
        MASCHINE,
        ARBEITSKRAFT,
        // die Überschrift der Ablagen (Lager), wie die Zeichenfläche sie nennt
        ABLAGE = LAGER
    }
    /// <summary>
    /// Die möglichen Sortierungen
    /// </summary>
    public enum LEFsortierung
    {
        /// <summary>
        /// Sortierung in der Startzeit ist Bestandteil einiger wichtiger Kalkulationen
        /// und Filterfunktionen und deshalb auch standardgemäß aktiviert.
        /// </summary>
        STARTZEIT,
        ENDEZEIT,
        /// <summary>
        /// Value 2 is MITTE here but AUFTRAGNUMMER in FLSsortierung.
        /// </summary>
        MITTE,
    }

    /// <summary>
    /// Die verschiedenen DragModi 
    /// </summary>
    public enum LEFdragMode
    {
        NORESIZE,
        DRAGSTART,
        DRAGEND,
    }

    /// <summary>
    /// Prioritäten der Fehlermeldungen
    /// </summary>
    public enum LEFfehlermeldungenPriorität
    {
        /// <summary>
        /// Info-Priorität ist nie kritisch und wird als Hinweis wie z.B. abgelegter Auftrag verspätet abgelegt
        /// angesehen.
        /// </summary>
        INFO,
        /// <summary>
        /// Values rise from INFO 0 to KRITISCH 2.
        /// </summary>
        WARNUNG,
        KRITISCH,
    }
    /// <summary>
    /// LEF Meldungstypen kategorisiert die zu erwartenden Fehler.
    /// </summary>
    public enum LEFfehlermeldungenTyp
    {
        PLANUNG_AK,
        PLANUNG_MASCH,
        PLANUNG_ELFL,
        PLANUNG_REIHENFOLGE,
        TERMINE_VERSPÄTET,
        TERMINE_LIEFERDATUM,
        /// <summary>
        /// This is 6, while KOSTEN_ZU_TEUER in LEFagMeldungTyp is 17.
        /// </summary>
        KOSTEN_ZU_TEUER,
        KOSTEN_GERINGER = 17,
        KOSTEN_MASCHAUSLASTUNG,
        // die Namen, die die Kostenprüfung der Zeichenfläche nennt
        WIRT_KONTO_ELFL = KOSTEN_GERINGER,
        KOSTEN_ELFL = KOSTEN_ZU_TEUER,
    }
}
