/*
 * Internal search scope: everything, business partners only, or contacts only.
 */
namespace WaWi.Geschäftspartner.MarketingModul
{
    internal enum SuchArt
    {
        Alles,
        Geschäftspartner,
        Kontakt
    }
}
