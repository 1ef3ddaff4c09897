using System;


namespace WaWi.Belege.Base
{
    /// <summary>
    /// Enum zum schnellen Speichern von Beleginhalten
    /// </summary>
    [Flags]
    public enum QuickSaveEnumBeleg: uint
    {
        /// <summary>
        /// dummy = 0 is the value with no field selected. The other values are single bits and are
        /// OR-combined to choose which header fields to save.
        /// </summary>
        dummy=0,
        BelegTyp=0x0001,
        dateFaellig=0x0002,
        StatusFlags=0x0004,
        BereitsBezahlt=0x0008,
        Bezahlt=0x0010,
        ArchivFlag=0x0020,
        IstFix = 0x0040,
        Ausgedruckt=0x0080,
        Preisliste=0x0100,
        Wechselgeld=0x0200,
        TypSchluessel = 0x0400,
        /// <summary>
        /// The highest bit is 0x0800 = 2048; the uint base type leaves room up to bit 31.
        /// </summary>
        LetzteZahlung=0x0800,
        /// <summary>
        /// All header fields above together (the KHK Sage import saves a document's header this way).
        /// </summary>
        NurKopfdaten = BelegTyp | dateFaellig | StatusFlags | BereitsBezahlt | Bezahlt | ArchivFlag | IstFix | Ausgedruckt | Preisliste | Wechselgeld | TypSchluessel | LetzteZahlung
    }
}
