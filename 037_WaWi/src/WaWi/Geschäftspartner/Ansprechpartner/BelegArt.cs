/*
 * Eleven document kinds, from Mahnung and Rechnung through Bestellung to VersandInfo.
 */
namespace WaWi.Geschäftspartner.Ansprechpartner
{
    public enum BelegArt
    {
        Mahnung,
        Rechnung,
        Rückgabe,
        Auftrag,
        Angebot,
        Lieferschein,
        Anfrage,
        Bestellung,
        Wareneingang,
        Gutschrift,
        VersandInfo
    }
}
