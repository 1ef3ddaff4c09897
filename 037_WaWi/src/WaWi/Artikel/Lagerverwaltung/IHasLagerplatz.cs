/*
 * Lets callers read and replace an object's LagerPlatz through one property.
 */
namespace WaWi.Artikel.Lagerverwaltung
{
    public interface IHasLagerPlatz
    {
        LagerPlatz Lagerplatz
        {
            get;set;
        }
    }
}
