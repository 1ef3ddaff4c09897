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
        none, NichtsTun, RestbetragAlsOpWeiterfuehren,
        keine = none, Undefined = none,
        Option2 = Aufteilung,
        // The OP-Buchung mask's names of the chain's choices: the remainder stays an open item; a
        // payment settles no open item (with the document chosen booked along) and becomes one.
        RestOpWird = RestbetragAusbuchen,
        nein = Aufteilung, OPWurdeAnulliert = Aufteilung, Mitbuchen = Aufteilung
    }
}
