namespace WaWi.Artikel.Lagerverwaltung
{
    public enum Option
    {
        /// <summary>
        /// Normal = 0 is the default when the value is not given.
        /// </summary>
        Normal,
        Rückgängig,
    }
}
