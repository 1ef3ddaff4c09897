/*
 * Defines a fixed set of four period kinds (daily, weekly, monthly and yearly) with ids 1 to 4,
 * each labelled by a translated plural time unit. Lookup by id and the list of all values both
 * pass this type to the EnumWrapper base helpers and cast what those helpers return.
 */
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.Verträge
{
    public class PeriodenTyp : WindowsControlLibrary.Base.EnumWrapper
    {
        /// <summary>
        /// Because the constructor is private, only the four static fields below can create
        /// instances.
        /// </summary>
        private PeriodenTyp(int id, string bez) : base(id, bez) { } //Konstruktor gegen Manipulation

        public static PeriodenTyp GetByID(int val)
        {
            // Ids outside 1 to 4 match none of the declared values.
            return (PeriodenTyp)GetByID(typeof(PeriodenTyp), val);
        }

        public static PeriodenTyp[] GetValues()
        {
            return (PeriodenTyp[])GetValues(typeof(PeriodenTyp));
        }

        /// <summary>
        /// Zahlung täglich
        /// </summary>
        public static readonly PeriodenTyp Täglich = new PeriodenTyp(1, Sprachtools.Translate("Tage"));

        /// <summary>
        /// Zahlung wöchentlich
        /// </summary>
        public static readonly PeriodenTyp Wöchentlich = new PeriodenTyp(2, Sprachtools.Translate("Wochen"));

        /// <summary>
        /// Zahlung monatlich
        /// </summary>
        public static readonly PeriodenTyp Monatlich = new PeriodenTyp(3, Sprachtools.Translate("Monate"));

        /// <summary>
        /// Zahlung jährlich
        /// </summary>
        public static readonly PeriodenTyp Jährlich = new PeriodenTyp(4, Sprachtools.Translate("Jahre"));

    }
}
