namespace WaWi.Artikel.Kundenkatalog
{
    public enum KundenkatalogVerwenden
    {
        /// <summary>
        /// Nein = 0 is the default for an unset field.
        /// </summary>
        Nein,
        /// <summary>nur bei Suche</summary>
        NurSuche,
        /// <summary>verwenden und Eingaben zulassen</summary>
        AlsEingabeZulassen
    }
}
