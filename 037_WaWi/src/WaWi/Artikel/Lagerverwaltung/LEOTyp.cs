namespace WaWi.Artikel.Lagerverwaltung
{
    public enum LEOTyp
    {
        /// <summary>
        /// Implicit values, Bestand = 0.
        /// </summary>
        Bestand,
        EntnahmeFürFA,
        // ohne Quelle (nächste freie Werte): verwandte Objekte derselben Charge bzw. die Lagerobjekte, ohne Bedingung an FapID
        Charge,
        Lagern,
        // ohne Quelle (nächste freie Werte): ohne Bedingung an FapID, wie Lagern (Materialentnahme, Disposition)
        Neutral,
        Normal
    }
}
