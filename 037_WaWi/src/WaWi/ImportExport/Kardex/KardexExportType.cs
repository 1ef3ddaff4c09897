/*
 * Export states; NotSet is zero, so a default-initialized value reads as NotSet.
 */
namespace WaWi.ImportExport.Kardex
{
    public enum KardexExportType
    {
        NotSet = 0,
        Wait,
        ExportGo,
        ExportBusy,
        ExportDone,
        ExportFailed,
        NoExport
    }
}
