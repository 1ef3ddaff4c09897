using System;

namespace Mehrsprachigkeit;

/// <summary>
/// Each member is a single bit, so markers combine with | and are tested with HasFlag or a mask;
/// new members must take an unused power of two.
/// </summary>
[Flags]
public enum FlagX {
    // New: 1, what SprachSuchPanel's "Änderungen" filter (k.Version=1) lists, the keys an import flags New.
    // Updated and Nodelete_postdelete_predelete take the next free bits (nothing stores or reads them).
    New = 1,
    Updated = 2,
    Nodelete_postdelete_predelete = 4,
    Future = 64, // soll die Zeile durchgestrichen sein
    Past2 = 256, // war mal in der nächsten Sprache besser übersetzt ist aber jetzt nicht mehr notwendig
    Future2 = 512, // soll die Zeile durchgestrichen sein, Nachfolge Flag, Hiding ist führendes Flag
    /// <summary>
    /// Values 8 to 32 and 128 stay free, so a stored combination may hold bits with no named member
    /// here.
    /// </summary>
    ReadOnly = 65536,
    ProtectFormat = 131072, // you will need it when translating binary data
    Special = 262144, // die Zeile ist so speziell, dass sie in in allen Fällen auf readonly gesetzt wird und der Inhalt als rot dargestellt wird. Es dient der Information, dass das um Himmelswillen nicht geändert werden darf.
    Ignore = 524288,
    // FlagX.Ignore hindert Werkzeuge, wie Modify Relations daran, etwas aus dem Projekt heraus zu geben. Natürlich geben wir die ModificationDates und die ModificationUsers weiter, aber am Ende wird gegen die ModificationDates und BackUp ModificationDates geprüft, ob sich was geändert hat und ggf. wird die Tabelle gespeichert
}
