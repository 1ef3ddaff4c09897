namespace WaWi.Artikel.Lagerverwaltung.Lagerplanung
{
    /// <summary>
    /// An internal value type holding two references; only one may be relevant for a given entry.
    /// </summary>
    internal struct LagerplanungTag
    {
        /// <summary>
        /// Bezieht sich auf FAID von Fertigungsauftrag oder Fertigungsposition
        /// </summary>
        public int FertigungsauftragID;

        /// <summary>
        /// Bezieht sich auf WaWiBelegID von Beleg oder Belegposition
        /// </summary>
        public int WaWiBelegID;
    }
}
