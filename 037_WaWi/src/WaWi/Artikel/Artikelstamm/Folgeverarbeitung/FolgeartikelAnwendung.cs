using System;


namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung
{
    /// <summary>
    /// ImmerVerwenden is 0, so no bit is set. Test it by equality, because HasFlag(ImmerVerwenden)
    /// returns true for every value.
    /// </summary>
    [Flags]
    public enum FolgeartikelAnwendung
    {
        /// <summary>DB-Folge wird ohne nachfragen verwendet</summary>
        ImmerVerwenden = 0,
        /// <summary>DB-Folge wird immer vorgeschlagen</summary>
        ImmerVorschlagen = 1,
        /// <summary>DB-Folge wird nie vorgeschlagen</summary>
        NieVorschlagen = 2,
        /// <summary>Als Erzeugnis des Arbeitsgangs, nicht als Material (der letzte Wert, den die Bits 0-1 von eVorschlagen fassen)</summary>
        AlsErzeugnis = 3
    }
}
