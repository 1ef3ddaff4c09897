/*
 * Declares QuickSaveEnum, where dummy has the value 0 and dateFaellig has the value 1.
 */
namespace WaWi.Belege.Base
{
    public enum QuickSaveEnum
    {
        dummy,
        dateFaellig
    }
}
