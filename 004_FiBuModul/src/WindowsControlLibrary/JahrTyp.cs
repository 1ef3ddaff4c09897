/*
 * Defines a closed set of year selections (none, current, previous, the one before) as EnumWrapper
 * instances with IDs 0 to 3. The typed GetByID and GetValues delegate to the base lookups and cast
 * the results back.
 */
using WindowsControlLibrary.Base;
namespace WindowsControlLibrary
{
    public class JahrTyp : EnumWrapper
    {
        public static readonly JahrTyp Kein = new JahrTyp(0, "Kein");
        public static readonly JahrTyp Aktuell = new JahrTyp(1, "Aktuell");
        public static readonly JahrTyp Vorjahr = new JahrTyp(2, "Vorjahr");
        public static readonly JahrTyp Vorvorjahr = new JahrTyp(3, "Vorvorjahr");

        private JahrTyp(int id, string bez)
            : base(id, bez)
        {
        }

        public static JahrTyp GetByID(int val)
        {
            return (JahrTyp)EnumWrapper.GetByID(typeof(JahrTyp), val);
        }
        public static JahrTyp[] GetValues()
        {
            return (JahrTyp[])EnumWrapper.GetValues(typeof(JahrTyp));
        }
    }

}
