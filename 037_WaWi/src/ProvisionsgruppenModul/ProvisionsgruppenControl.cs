/*
 * Provides two closed value sets built on EnumWrapper: the basis a commission amount is measured
 * on (turnover or gross profit) and whether linked entries that point to the same article basis
 * take precedence or rank below. Each class has a private constructor, so only its static
 * instances exist, and GetByID and GetValues pass the class type to the EnumWrapper lookups.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace ProvisionsgruppenModul
{
    /// <summary>
    /// Gibt an, wie der Betrag auf die Staffeln angerechnet wird
    /// </summary>
    public class ProvisionBasis : EnumWrapper
    {
        private ProvisionBasis(int id, string bez) : base(id, bez)
        {
        }

        public static ProvisionBasis GetByID(int val)
        {
            return (ProvisionBasis) EnumWrapper.GetByID(typeof(ProvisionBasis), val);
        }

        public static ProvisionBasis[] GetValues()
        {
            return (ProvisionBasis[]) EnumWrapper.GetValues(typeof(ProvisionBasis));
        }

        public static readonly ProvisionBasis Umsatz = new ProvisionBasis(0, "Umsatz");
        /// <summary>
        /// The label is "Rohertrag" while the field is named Rohgewinn; GetByID resolves ID 1 to
        /// this instance.
        /// </summary>
        public static readonly ProvisionBasis Rohgewinn = new ProvisionBasis(1, "Rohertrag");
    }

    /// <summary>
    /// Sagt, ob mehrere Einträge vorrangig verknüpft sind, die auf die gleiche Artikelbasis verweisen
    /// </summary>
    public class EintragVerknüpfung : EnumWrapper
    {
        private EintragVerknüpfung(int id, string bez) : base(id, bez)
        {
        }

        public static EintragVerknüpfung GetByID(int val)
        {
            return (EintragVerknüpfung) EnumWrapper.GetByID(typeof(EintragVerknüpfung), val);
        }

        public static EintragVerknüpfung[] GetValues()
        {
            return (EintragVerknüpfung[]) EnumWrapper.GetValues(typeof(EintragVerknüpfung));
        }

        public static readonly EintragVerknüpfung Vorrang = new EintragVerknüpfung(0, "Vorrang");
        public static readonly EintragVerknüpfung Nachrang = new EintragVerknüpfung(1, "Nachrang");
    }
}
