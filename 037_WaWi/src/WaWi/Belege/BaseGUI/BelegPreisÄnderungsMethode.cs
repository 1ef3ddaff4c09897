/*
 * Three ways of changing document prices; Belegrabatt is 0, the default.
 */
namespace WaWi.Belege.BaseGUI
{
    public enum BelegPreisÄnderungsMethode
    {
        Belegrabatt,
        Positonsrabatt,
        PositionseinzelpreiseÄndern,
    }
}
