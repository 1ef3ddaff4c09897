/*
 * Defines the two sides of an account, Soll (ID 0) and Haben (ID 1), as EnumWrapper values.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Base
{
    public class KontoSeite : EnumWrapper
    {
        KontoSeite(int id, string bez) : base(id, bez)
        {

        }
        public static KontoSeite GetByID(int val)
        {
            return (KontoSeite)EnumWrapper.GetByID(typeof(KontoSeite), val);
        }
        public static KontoSeite[] GetValues()
        {
            return (KontoSeite[])EnumWrapper.GetValues(typeof(KontoSeite));
        }
        /// <summary>
        /// The labels are the translated short forms "S" and "H".
        /// </summary>
        public readonly static KontoSeite Soll = new KontoSeite(0, Sprachtools.Translate("S"));
        public readonly static KontoSeite Haben = new KontoSeite(1, Sprachtools.Translate("H"));
    }
}
