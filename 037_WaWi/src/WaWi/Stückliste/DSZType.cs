/*
 * Distinct single-bit values for combining with bitwise OR: bits 0–5 are Wert, 6–11 Druck and
 * 12–17 Reset for TSum1–6, and bits 18–25 are single flags. For example, Wert_TSum2 | Druck_TSum2
 * = 0x2 | 0x80 = 0x82.
 */
namespace WaWi.Stückliste
{
    public enum DSZType
    {
        Wert_TSum1 = 0x1,
        Wert_TSum2 = 0x2,
        Wert_TSum3 = 0x4,
        Wert_TSum4 = 0x8,
        Wert_TSum5 = 0x10,
        Wert_TSum6 = 0x20,
        Druck_TSum1 = 0x40,
        Druck_TSum2 = 0x80,
        Druck_TSum3 = 0x100,
        Druck_TSum4 = 0x200,
        Druck_TSum5 = 0x400,
        Druck_TSum6 = 0x800,
        Reset_TSum1 = 0x1000,
        Reset_TSum2 = 0x2000,
        Reset_TSum3 = 0x4000,
        Reset_TSum4 = 0x8000,
        Reset_TSum5 = 0x10000,
        Reset_TSum6 = 0x20000,
        Markiert = 0x40000,
        Kalk_Sperre = 0x80000,
        Druck_Lfd_Summe = 0x100000,
        Druck_ZwSumme = 0x200000,
        Reset_ZwSumme = 0x400000,
        Seitenumbruch = 0x800000,
        Druckunterdrückung = 0x1000000,
        Unterdrk_Faktura = 0x2000000
    }
}
