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
        // Further states of the booking chain's open-item dialogs (next free values); none is no
        // choice made yet.
        none, nein, Mitbuchen, OPWurdeAnulliert, RestOpWird, NichtsTun, RestbetragAlsOpWeiterfuehren,
        keine = none, Undefined = none,
        Option2 = Aufteilung
    }
}
