/*
 * Order kinds: unset, WaWi order, or production order product versus material.
 */
namespace WaWi.ImportExport.Kardex
{
    public enum KardexAuftragArt
    {
        NichtFestgelegt,
        WaWiAuftrag,
        FertigungsauftragProdukt,
        FertigungsauftragMaterial
    }
}
