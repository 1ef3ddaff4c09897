/*
 * Lists four modes, NurAnzeigen through KalkulierenUndStatusänderungErlauben, valued 0 to 3 in
 * order.
 */
namespace PPS.Planung.Technologien.Kalkulation
{
    public enum KalkFormModus
    {
        NurAnzeigen,
        WarnenBeiNeuerKalkulation,
        KalkulierenErlauben,
        KalkulierenUndStatusänderungErlauben,
    }
}
