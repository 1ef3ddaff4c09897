/*
 * Enum-like Kupfermerker values with ids 0 to 2, whose labels are translated once when the static
 * fields initialise. GetByID and GetValues only cast the EnumWrapper lookups keyed by this type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm
{
    public class Kupfermerker : EnumWrapper
    {
        private Kupfermerker(int id, string bez) : base(id, bez) { }

        public static Kupfermerker GetByID(int val) { return (Kupfermerker)EnumWrapper.GetByID(typeof(Kupfermerker), val); }
        public static Kupfermerker[] GetValues() { return (Kupfermerker[])EnumWrapper.GetValues(typeof(Kupfermerker)); }

        public static readonly Kupfermerker KeineVerarbeitung = new Kupfermerker(0, Sprachtools.Translate("Keine Verarbeitung"));
        public static readonly Kupfermerker Gewicht100 = new Kupfermerker(1, Sprachtools.Translate("Gewicht pro ME 100"));
        public static readonly Kupfermerker Gewicht1000 = new Kupfermerker(2, Sprachtools.Translate("Gewicht pro ME 1.000"));
    }
}
