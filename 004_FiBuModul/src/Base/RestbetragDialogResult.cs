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
        ZusammengefasstOhneRestbetrag
    }
}
