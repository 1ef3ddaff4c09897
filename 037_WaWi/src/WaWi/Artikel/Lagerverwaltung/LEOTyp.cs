namespace WaWi.Artikel.Lagerverwaltung
{
    public enum LEOTyp
    {
        /// <summary>
        /// Implicit values, Bestand = 0.
        /// </summary>
        Bestand,
        EntnahmeFürFA
    }
}
