/*
 * Logged record actions numbered 1 to 3; created is explicitly 1 and the others follow implicitly.
 */
namespace WindowsControlLibrary.Logging
{
    public enum LogReason
    {
        wurdeAngelegt = 1,
        wurdeVerändert,
        wurdeGelöscht
    }
}
