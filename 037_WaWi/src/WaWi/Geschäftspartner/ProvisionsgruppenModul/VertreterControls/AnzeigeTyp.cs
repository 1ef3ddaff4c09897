/*
 * Display grouping choice: by customer or by sales area.
 */
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls
{
    public enum AnzeigeTyp
    {
        Kunde,
        Verkaufsgebiet
    }
}
