namespace FiBuModul.AuswertungsAufbau.Umsatzsteuer
{
    /// <summary>
    /// Kinds of sales tax report sections, numbered from 0.
    /// </summary>
    public enum PositionsTyp
    {
        Voranmeldung = 0, Erklärung, AnlageUR, AnlageUN, Quellensteuer
    }
}
