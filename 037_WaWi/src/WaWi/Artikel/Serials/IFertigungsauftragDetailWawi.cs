/*
 * Exposes a read-only FAID and fills its mask from a FertigungsObjekt.
 */
namespace WaWi.Artikel.Serials
{
    public interface IFertigungsauftragDetailWawi
    {
        int FAID { get; }
        void FillMaske(FertigungsObjekt lo);
    }
}
