namespace WaWi.Artikel.Artikelstamm
{
    public enum EnumSpeichertyp
    {
        /// <summary>
        /// Explicit values; if they are stored or passed on as numbers, keep them unchanged.
        /// </summary>
        AlteLöschen = 0,
        Überschreiben = 1,
        Anfügen = 2,
    }
}
