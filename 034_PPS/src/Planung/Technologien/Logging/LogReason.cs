/*
 * Names three log reasons with fixed values 1 to 3, so 0 has no name.
 */
namespace PPS.Planung.Technologien.Logging
{
    public enum LogReason
    {
        wurdeAngelegt = 1,
        wurdeVerändert = 2,
        wurdeGelöscht = 3,
    }
}
