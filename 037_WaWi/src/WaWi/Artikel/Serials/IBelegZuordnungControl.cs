/*
 * Control contract whose only member, Init, takes an integer FAID.
 */
namespace WaWi.Artikel.Serials
{
    public interface IBelegZuordnungControl 
    {
        void Init(int FAID);
    }
}
