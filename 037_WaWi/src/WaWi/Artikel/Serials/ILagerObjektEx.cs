/*
 * Extends ILagerObjekt with a parameterless Save for stock objects.
 */
namespace WaWi.Artikel.Serials
{
    public interface ILagerObjektEx : ILagerObjekt
    {
        void Save();
    }
}
