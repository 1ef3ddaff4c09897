namespace WaWi.Belege.Base
{
    /// <summary>
    /// ausgelagerte Funktionen des IBelegControl
    /// </summary>
    public enum eIC_BEFB
    {
        /// <summary>
        /// Explicit values starting at 1, so 0 matches no member.
        /// </summary>
        tsBeenden=1,
        /// <summary>Übernehmen als Dropdown</summary>
        tsÜbernehmenDropDown=2,
        /// <summary>Übernehmen ohne Dropdown</summary>
        tsÜbernehmen =3,
        /// <summary>Überführen</summary>
        tsÜberführen =4,
        /// <summary>abschließen der Aktion</summary>
        tsAbschließen =5,
        tsSenden =6,
        /// <summary>Drucken als Dropdown</summary>
        tsDruckenDropDown =7,
        tsNeuDropDown = 8,
        tsBearbeiten = 9,
        /// <summary>
        /// None is -1, outside the range of the action values.
        /// </summary>
        None = -1
    }
}
