/*
 * Delivery interval choices: per delivery date, daily, weekly or monthly.
 */
namespace WaWi.Belege.Interfaces
{
    public enum VDAanlieferungsIntervall
    {
        Gemäß_Lieferdatum,
        Täglich,
        Wöchentlich,
        Monatlich
    }
}
