namespace FiBuModul.Base
{
    public enum RestbetragDialogResult
    {
        /// <summary>
        /// Choices from the remaining amount dialog, numbered from 0.
        /// </summary>
        OhneRestbetrag=0,
        MitRestbetrag,
        OhneOP,
        ZusammengefasstOhneRestbetrag,
        // The booking chain's choices (next free values); Option2 books without loading open
        // items, which only Aufteilung accepts.
        RestbetragAusbuchen,
        Aufteilung,
        Bareinzahlung,
        Option2 = Aufteilung
    }
}
