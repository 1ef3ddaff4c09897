using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Base
{
    /// <summary>
    /// Filter choice for partner lists. Its IDs differ from GeschäftspartnerTyp, where Kunde is 1,
    /// so the two types must not be converted into each other by ID.
    /// </summary>
    public class LieferantenTyp : EnumWrapper
    {
        LieferantenTyp(int id, string bez) : base(id, bez)
        {

        }
        public static LieferantenTyp GetByID(int val)
        {
            return (LieferantenTyp)EnumWrapper.GetByID(typeof(LieferantenTyp), val);
        }
        public static LieferantenTyp[] GetValues()
        {
            return (LieferantenTyp[])EnumWrapper.GetValues(typeof(LieferantenTyp));
        }
        /// <summary>
        /// Nur Kunden
        /// </summary>
        public readonly static LieferantenTyp Kunde = new LieferantenTyp(0, Sprachtools.Translate("Kunde"));
        /// <summary>
        /// Nur Lieferanten
        /// </summary>
        public readonly static LieferantenTyp Lieferant = new LieferantenTyp(1, Sprachtools.Translate("Lieferant"));
        /// <summary>
        /// Nur Hersteller
        /// </summary>
        public readonly static LieferantenTyp Hersteller = new LieferantenTyp(2, Sprachtools.Translate("Hersteller"));
        /// <summary>
        /// Kunden oder Lieferanten oder Hersteller
        /// </summary>
        public readonly static LieferantenTyp Beides = new LieferantenTyp(3, Sprachtools.Translate("Alle"));
        /// <summary>
        /// Der gewöhnliche Lieferant (den eine neue Lieferantenmaske anlegt): wie Lieferant
        /// </summary>
        public readonly static LieferantenTyp Normal = Lieferant;
    }
}
