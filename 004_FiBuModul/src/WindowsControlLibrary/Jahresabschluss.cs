/*
 * Defines a closed set of year-end closing states (none, provisional, final) as EnumWrapper
 * instances with IDs 0 to 2. The private constructor limits instances to these fields, and the
 * typed lookups cast what the base class returns.
 */
using WindowsControlLibrary.Base;
namespace WindowsControlLibrary
{
    public class Jahresabschluss : EnumWrapper
    {
        public static readonly Jahresabschluss Kein = new Jahresabschluss(0, "Kein");
        public static readonly Jahresabschluss Vorläufig = new Jahresabschluss(1, "Vorläufig");
        public static readonly Jahresabschluss Endgültig = new Jahresabschluss(2, "Endgültig");

        private Jahresabschluss(int id, string bez)
            : base(id, bez)
        {
        }

        public static Jahresabschluss GetByID(int val)
        {
            return (Jahresabschluss)EnumWrapper.GetByID(typeof(Jahresabschluss), val);
        }
        public static Jahresabschluss[] GetValues()
        {
            return (Jahresabschluss[])EnumWrapper.GetValues(typeof(Jahresabschluss));
        }
    }
}
