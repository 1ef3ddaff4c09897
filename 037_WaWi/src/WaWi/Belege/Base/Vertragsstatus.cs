namespace WaWi.Belege.Base
{
    public enum  Vertragsstatus
    {
        /// <summary>
        /// Explicit values; KeinVertrag is the default.
        /// </summary>
        KeinVertrag=0,
        None=KeinVertrag,
        VertragspositionNichtAktuell=1,
        VertragspositionAktuell=2,
        /// <summary>
        /// Values of their own (no copy or SQL names them); BestellungTextPosition sets ungültig back to normal.
        /// </summary>
        normal=3,
        ungültig=4,
    }
}
