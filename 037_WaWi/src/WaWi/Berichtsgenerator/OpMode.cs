/*
 * Three operating modes: Design, Create and Query.
 */
namespace WaWi.Berichtsgenerator
{
    public enum OpMode
    {
        Design,
        Create,
        Query
    }
}
