/*
 * Lists six time scales from Minute up to Year, valued 0 to 5.
 */
namespace PPS.Planung.Kapazitätsplanung
{
    public enum ViewMode
    {
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Year
    }
}
