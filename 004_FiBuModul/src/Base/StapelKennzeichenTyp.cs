namespace FiBuModul.Base
{
    public enum StapelKennzeichenTyp
    {
        /// <summary>
        /// A batch is either still open or already posted.
        /// </summary>
        Stapel, Verbucht,
        // The booking chain's names: a new single booking is open (0), a printed one closed (1).
        EINZELBUCHUNG = Stapel, Geschlossen = Verbucht,
        // A recurring booking's template, which no batch posts: the next free value.
        NichtVerarbeiten = 2
    }
}
