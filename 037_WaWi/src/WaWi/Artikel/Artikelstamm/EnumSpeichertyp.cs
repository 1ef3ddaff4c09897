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
        /// <summary>
        /// Names the calculation's transfer of production costs uses (KalkulationForm): all old costs
        /// replaced, only the tiers of the same quantity overwritten, the new tiers added.
        /// </summary>
        Herstellungskosten = AlteLöschen,
        Zuschlagsfaktor_Herstellungskosten = Überschreiben,
        Zuschlagsfaktor = Anfügen,
    }
}
