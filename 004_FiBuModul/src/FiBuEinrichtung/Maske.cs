namespace FiBuModul.FiBuEinrichtung
{
    /// <summary>
    /// Eine in der Verwaltung der Steuerschlüssel verwendete Aufzählung von Gruppen von nutzbaren Feldern der Eingabemaske,
    /// die über das FibuParameter-Objekt zentral zuteilbar sind.
    /// </summary>
    public enum Maske
    {
        /// <summary>
        /// The numeric values pick input mask field groups; keep them stable when adding members.
        /// </summary>
        alleFelder =0,
        BetragSteuerbetragBelegNr2 = 1,
        BetragSteuerbetragBelegNr2Buchungstext =2,
        BetragSteuerbetrag = 3,
        // Masks the booking form (017) names (next free values): after saving, Belegdaten and
        // Nur_Absenderkonto clear every field, BelegdatenBu and Nur_Buchungstext the booking text only.
        Belegdaten, BelegdatenBu, Nur_Absenderkonto, Nur_Buchungstext
    }
}
