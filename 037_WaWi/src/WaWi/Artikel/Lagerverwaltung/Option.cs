namespace WaWi.Artikel.Lagerverwaltung
{
    public enum Option
    {
        /// <summary>
        /// Normal = 0 is the default when the value is not given.
        /// </summary>
        Normal,
        Rückgängig,
        // No source gives the values of these; next free values (LagerplanungHelper, Stückliste, FolgeArtikelPosition use them).
        Planen,
        Neu,
        SollEinbuchungEK2aBuchen,
    }
}
