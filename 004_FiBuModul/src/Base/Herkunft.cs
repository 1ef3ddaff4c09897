namespace FiBuModul.Base
{
    /// <summary>
    /// Eine Aufzählung, die F:\Zephir-Modul\TransformierteDatenbank\Zephir\JobbuchungenErstellen.sql
    /// sinngemäss wiederholt.
    /// </summary>
    public enum Herkunft
    {
        /// <summary>
        /// Origin codes for postings; values follow declaration order from 0.
        /// </summary>
        SB, OP, EK, VK, SV, ZV, KB,
        // Names of the booking chain (017): carry-forward, payment, cash book and document origins
        // take the codes above (eHerkunft 4 is the carry-forward the evaluations leave out; the
        // opening balance BWA_JA_NV is one and posts to the accounts' carry-forward); the others
        // the next free values (10 stays free, as stored before).
        SALDENVORTRAG = SV, SaldenvortragSK = SV, BWA_JA_NV = SV, Zahlung = ZV, Kassabuch = KB, Kasse = KB,
        Ausgangsbeleg = VK, Eingangsrechnung = EK,
        Automatik = 7, Bank, Bankbuch, DatevImport = 11, Eingangsgutschrift, KontoauszüBwandler,
        Rechnung, Waren, Waren_Gutschrift, WeiterleitungAkonto, ZahlungDirekt, Sonstiges,
        KreditorenDebitoren, Sammelzahlung,
        // Name of the VAT return (032): summary postings it leaves out; an own value no booking has yet.
        Summenbuchung = 7300,
        // Abschlussbuchungen der Bestandskonten (die DATEV-Auslagerung lässt sie aus): kein Code nennt ihren Wert.
        AbschlussBestandskonten = 7500,
        // Buchungen des ASCII-Imports (Datei > Import > ASCII, FiBu-Buchungen): ein eigener Wert, den kein Code nennt;
        // als Vortrag importierte (ImportVTB) sind Vortragsbuchungen (SV), die die Auswertungen auslassen.
        ImportFibu = 7900, ImportVTB = SV
    }
}
