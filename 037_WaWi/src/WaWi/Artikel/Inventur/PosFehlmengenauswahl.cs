/*
 * Same two members, in the same order and with the same values, as Fehlmengenbasis.
 */
namespace WaWi.Artikel.Inventur
{
    public enum PosFehlmengenauswahl
    {
        KleinsterEKP,
        GroessterEKP
    }
}
