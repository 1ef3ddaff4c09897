/*
 * Implementers return their Bewegungsobjekt for the Bewegungsbereich passed in.
 */
namespace WaWi.Artikel.Lagerverwaltung.Lagerhistory
{
    public interface ILagerbewegung
    {
        Bewegungsobjekt GetBewegungsObjekt(Bewegungsbereich bereich);
    }
}
