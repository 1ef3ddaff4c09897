/*
 * Sync modes: automatic, initial, and create, update or delete for articles, WaWi orders and
 * production orders.
 */
namespace WaWi.ImportExport.Kardex
{
    public enum KardexAbgleichsart
    {
        AbgleichAutomatisch,
        InitialAbgleich,
        ArtikelAnlegen,
        ArtikelAktualisieren,
        ArtikelLöschen,
        WaWiAuftragAnlegen,
        WaWiAuftragAktualisieren,
        WaWiAuftragLöschen,
        FertigungsAuftragAnlegen,
        FertigungsAuftragAktualisieren,
        FertigungsAuftragLöschen
    }
}
