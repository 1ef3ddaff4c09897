using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary;

namespace BelegeModul
{
    /// <summary>
    /// Gibt an, wie Rohstoffaufschläge ausgewiesen werden sollen
    /// </summary>
    public class RohstoffAufschlägeAusweisen : EnumWrapper
    {
        /// <summary>
        /// Private, so the four static fields below are the only instances; callers obtain one
        /// through the fields, GetByID or GetValues instead of constructing it.
        /// </summary>
        private RohstoffAufschlägeAusweisen(int id, string bez) : base(id, bez) { }

        /// <summary>
        /// Liefert zum Wert das korrespondierende Enum
        /// </summary>
        /// <param name="val">Der Wert.</param>
        /// <returns>Das Enum.</returns>
        public static RohstoffAufschlägeAusweisen GetByID(int val)
        {
            // The cast assumes the base lookup returns an instance of this type for the given
            // number.
            return (RohstoffAufschlägeAusweisen)EnumWrapper.GetByID(typeof(RohstoffAufschlägeAusweisen), val);
        }

        /// <summary>
        /// Liefert alle Werte des Enums.
        /// </summary>
        /// <returns>Die Liste der Werte.</returns>
        public static RohstoffAufschlägeAusweisen[] GetValues()
        {
            return (RohstoffAufschlägeAusweisen[])EnumWrapper.GetValues(typeof(RohstoffAufschlägeAusweisen));
        }

        /// <summary>
        /// The numbers 0 to 3 are what GetByID matches against, so changing or reusing one changes
        /// which choice a stored number resolves to.
        /// </summary>
        public static readonly RohstoffAufschlägeAusweisen EinkaufUndVerkauf = new RohstoffAufschlägeAusweisen(0, "Ein- und Verkauf");
        public static readonly RohstoffAufschlägeAusweisen Einkauf = new RohstoffAufschlägeAusweisen(1, "Einkauf");
        public static readonly RohstoffAufschlägeAusweisen Verkauf = new RohstoffAufschlägeAusweisen(2, "Verkauf");
        public static readonly RohstoffAufschlägeAusweisen NichtAusweisen = new RohstoffAufschlägeAusweisen(3, "Nie ausweisen");
    }
}
