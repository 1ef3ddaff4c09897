/*
 * Defines the year-end closing states as EnumWrapper values with IDs 0 to 2. Their labels are
 * translated once, when the class is first initialized.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Base
{
    public class Jahresabschluss : EnumWrapper
    {
       
        Jahresabschluss(int id, string bez) : base(id, bez)
        {
        }
        /// <summary>
        /// Lookup and listing are delegated to EnumWrapper with this type.
        /// </summary>
        public static Jahresabschluss GetByID(int val)
        {
            return (Jahresabschluss)EnumWrapper.GetByID(typeof(Jahresabschluss), val);
        }
        public static Jahresabschluss[] GetValues()
        {
            return (Jahresabschluss[])EnumWrapper.GetValues(typeof(Jahresabschluss));
        }
        public static readonly Jahresabschluss Kein = new Jahresabschluss(0, Sprachtools.Translate("Kein"));
        public static readonly Jahresabschluss Vorläufig = new Jahresabschluss(1, Sprachtools.Translate("Vorläufig"));
        public static readonly Jahresabschluss Endgültig = new Jahresabschluss(2, Sprachtools.Translate("Endgültig"));
    }
}
