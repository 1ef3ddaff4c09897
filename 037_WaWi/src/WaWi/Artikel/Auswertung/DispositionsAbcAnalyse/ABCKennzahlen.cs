/*
 * ND is 0, the default, ahead of A=1, B=2 and C=3.
 */
namespace WaWi.Artikel.Auswertung.DispositionsAbcAnalyse
{
    public enum ABCKennzahlen
    {
        ND=0,
        A=1,
        B=2,
        C=3
    }
}
