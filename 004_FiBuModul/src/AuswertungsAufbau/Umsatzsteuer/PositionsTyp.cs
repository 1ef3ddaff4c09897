namespace FiBuModul.AuswertungsAufbau.Umsatzsteuer
{
    /// <summary>
    /// Kinds of sales tax report sections, numbered from 0.
    /// </summary>
    public enum PositionsTyp
    {
        Voranmeldung = 0, Erklärung, AnlageUR, AnlageUN, Quellensteuer,

        // Names the VAT set-up code uses for the first two kinds
        Vorsteuer = Voranmeldung, Umsatzsteuererklärung = Erklärung
    }
}
