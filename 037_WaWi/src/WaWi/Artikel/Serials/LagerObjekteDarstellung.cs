namespace WaWi.Artikel.Serials
{
    public enum LagerObjekteDarstellung
    {
        /// <summary>
        /// Implicit values, ArtikelZusammenfassen = 0.
        /// </summary>
        ArtikelZusammenfassen,
        LagerorteZusammenfassen,
        LagerbereicheZusammenfassen,
        /// <summary>
        /// Serien, Chargen, Zeichnungen und Versionen sind spalten
        /// </summary>
        LagerplätzeEinzeln
    }
}
