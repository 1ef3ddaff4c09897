using WindowsControlLibrary.Base;
using DatabaseLibrary;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;

namespace Fenvito.Berichtsgenerator
{
    /// <summary>
    /// Bedingungsverknüpfungstypen
    /// </summary>
    public class ConditionType : EnumWrapper
    {
        private ConditionType(int id, string bez) : base(id, bez) { }

        /// <summary>
        /// Ermittelt den Aufzählungswert anhand der übergebenen Kennziffer
        /// </summary>
        /// <param name="val">Ganzzahliger Wert, der einer Kennziffer entspricht</param>
        /// <returns>Aufzählungswert oder null, wenn der übergebene Wert nicht einer definierten Kennziffer entspricht</returns>
        public new static ConditionType GetByID(int val)
        {
            // Returns null for a code that is not defined.
            return (ConditionType)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(ConditionType), val);
        }

        /// <summary>
        /// Ermittelt alle verfügbaren Aufzählungswerte
        /// </summary>
        /// <returns>Alle verfügbaren Aufzählungswerte</returns>
        public new static ConditionType[] GetValues()
        {
            return (ConditionType[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(ConditionType));
        }

        /// <summary>
        /// The numeric codes are stored in filtercondition.eConditionType and are written into
        /// export files, so existing values must not be renumbered.
        /// </summary>
        public static readonly ConditionType Gleich = new ConditionType(1, "Ist gleich");
        public static readonly ConditionType GrößerAls = new ConditionType(2, "Ist größer als");
        public static readonly ConditionType KleinerAls = new ConditionType(3, "Ist kleiner als");
        public static readonly ConditionType WildcardEx = new ConditionType(4, "Entspricht (Jokerzeichen ?,*)");
        public static readonly ConditionType RegEx = new ConditionType(5, "Entspricht (Mustervergleich)");
        public static readonly ConditionType SoundEx = new ConditionType(6, "Klingt ähnlich wie");
        public static readonly ConditionType ImBereich = new ConditionType(7, "Im Bereich");
    }
}
