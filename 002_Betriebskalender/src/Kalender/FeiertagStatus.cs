#nullable disable
namespace Betriebskalender.Kalender;

public enum FeiertagStatus
{
    /// <summary>
    /// The integer value is stored in eStatus. Enabled must stay 0, as Feiertage queries eStatus=0.
    /// </summary>
    Enabled,
    Disabled,
    Other,
}
