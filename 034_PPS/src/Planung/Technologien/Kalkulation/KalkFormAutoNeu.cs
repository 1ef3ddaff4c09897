/*
 * Lists four settings, Immer through Nie, valued 0 to 3 in order.
 */
namespace PPS.Planung.Technologien.Kalkulation
{
    public enum KalkFormAutoNeu
    {
        Immer,
        BeiBedarf,
        DefaultKalkulation,
        Nie,
    }
}
