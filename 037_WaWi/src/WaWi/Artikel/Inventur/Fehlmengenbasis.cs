/*
 * Chooses the smallest or largest EKP; KleinsterEKP is 0, the default.
 */
namespace WaWi.Artikel.Inventur
{
    public enum Fehlmengenbasis
    {
        KleinsterEKP,
        GroessterEKP
    }
}
