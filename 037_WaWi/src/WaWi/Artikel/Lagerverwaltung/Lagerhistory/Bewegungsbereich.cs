/*
 * Defines the fixed set of areas a stock movement can come from, each an EnumWrapper value with an
 * integer ID and a translated display text. GetValues lists every declared instance and GetByID
 * finds one by its number, with both lookups going through the EnumWrapper base.
 */
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Lagerverwaltung.Lagerhistory
{
    public class Bewegungsbereich : EnumWrapper
    {

        private Bewegungsbereich(int val, string bez)
            : base(val, bez)
        {
        }

        public static Bewegungsbereich[] GetValues()
        {
            return (Bewegungsbereich[])EnumWrapper.GetValues(typeof(Bewegungsbereich));
        }

        public static Bewegungsbereich GetByID(int val)
        {
            return (Bewegungsbereich)EnumWrapper.GetByID(typeof(Bewegungsbereich), val);
        }

        /// <summary>
        /// The IDs 0 to 5 are the numbers GetByID matches, so changing one makes stored values
        /// resolve to a different area.
        /// </summary>
        public static readonly Bewegungsbereich Wawi = new Bewegungsbereich(0, Sprachtools.Translate("WaWi"));
        public static readonly Bewegungsbereich Inventur = new Bewegungsbereich(1, Sprachtools.Translate("Inventur"));
        public static readonly Bewegungsbereich Produktion = new Bewegungsbereich(2, Sprachtools.Translate("Produktion"));

        public static readonly Bewegungsbereich Import = new Bewegungsbereich(3, Sprachtools.Translate("Import"));
        public static readonly Bewegungsbereich Lagerkorrektur = new Bewegungsbereich(4, Sprachtools.Translate("Lagerkorrektur"));
        public static readonly Bewegungsbereich Versand = new Bewegungsbereich(5, Sprachtools.Translate("Versand"));
    }
}
