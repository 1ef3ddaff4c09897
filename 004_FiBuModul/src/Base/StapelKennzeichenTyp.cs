namespace FiBuModul.Base
{
    public enum StapelKennzeichenTyp
    {
        /// <summary>
        /// A batch is either still open or already posted.
        /// </summary>
        Stapel, Verbucht
    }
}
