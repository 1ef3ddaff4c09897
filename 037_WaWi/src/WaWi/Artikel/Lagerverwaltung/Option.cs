namespace WaWi.Artikel.Lagerverwaltung
{
    public enum Option
    {
        /// <summary>
        /// Normal = 0 is the default when the value is not given.
        /// </summary>
        Normal,
        Rückgängig,
        // No source gives the values of these; next free values (LagerplanungHelper, Stückliste, FolgeArtikelPosition use them),
        // but Planen is the positions' normal call to plan (they pass Normal; every other value undoes).
        Planen = Normal,
        Neu = 3,
        SollEinbuchungEK2aBuchen,
    }
}
