/*
 * Deliverability kinds Direkt, Indirekt and Total; Direkt (0) is the default.
 */
namespace WaWi.Belege.Base
{
    public enum LieferbarkeitsTyp
    {
        Direkt,
        Indirekt,
        Total
    }
}
