/*
 * Defines the planning-period kinds, yearly (id 0) and monthly (id 1), as enum-like objects with
 * translated labels; lookups pass this type to EnumWrapper and cast the result back.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace AnlagenBuchhaltung.Abschreibungsplan
{
    public class PeriodenTyp : EnumWrapper
    {
        /// <summary>
        /// Private, so only the static fields below can create instances.
        /// </summary>
        private PeriodenTyp(int id, string bez) : base(id, bez) { }

        public static PeriodenTyp GetByID(int val)
        {
            return (PeriodenTyp)EnumWrapper.GetByID(typeof(PeriodenTyp), val);
        }

        public static PeriodenTyp[] GetValues()
        {
            return (PeriodenTyp[])EnumWrapper.GetValues(typeof(PeriodenTyp));
        }

        public static readonly PeriodenTyp Jährlich = new PeriodenTyp(0, Sprachtools.Translate("Jährlich"));

        public static readonly PeriodenTyp Monatlich = new PeriodenTyp(1, Sprachtools.Translate("Monatlich"));

    }
}
