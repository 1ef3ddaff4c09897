namespace WaWi.Belege.Base
{
    public enum  Vertragsstatus
    {
        /// <summary>
        /// Explicit values 0 to 2; KeinVertrag is the default.
        /// </summary>
        KeinVertrag=0,
        None=KeinVertrag,
        VertragspositionNichtAktuell=1,
        VertragspositionAktuell=2,
    }
}
