/*
 * Internal selector for article import, document import or import query.
 */
namespace WaWi.ImportExport
{
    internal enum InvokeFuntion
    {
        StammartikelImportieren,
        BelegImportieren,
        ImportAbfrage
    }
}
