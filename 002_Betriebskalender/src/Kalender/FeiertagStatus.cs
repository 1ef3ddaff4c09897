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
    /// <summary>The names the staff setup (033) uses: an active holiday is a free day, a deactivated one is blocked.</summary>
    aktiv = Enabled,
    deaktiviert = Disabled,
    Frei = Enabled,
    Gesperrt = Disabled,
}
