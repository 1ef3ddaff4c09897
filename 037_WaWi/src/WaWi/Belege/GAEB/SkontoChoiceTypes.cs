/*
 * GAEB cash-discount kinds: CashDiscDays (0, the default) or CashDiscDate.
 */
namespace WaWi.Belege.GAEB
{
    public enum SkontoChoiceTypes
    {
        CashDiscDays,
        CashDiscDate
    }
}
