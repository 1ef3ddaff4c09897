/*
 * Share assignment: split equally among members or assign manually.
 */
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
    public enum AnteilZuordnung
    {
        GleichAufteilen,
        ManuellZuordnen
    }
}
