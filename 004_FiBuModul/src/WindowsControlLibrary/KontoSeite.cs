/*
 * Defines the two account sides, debit and credit, as EnumWrapper instances labelled "S" and "H",
 * with typed lookups over the base class.
 */
using WindowsControlLibrary.Base;
namespace WindowsControlLibrary
{
    public class KontoSeite: EnumWrapper
    {
        /// <summary>
        /// The labels are single letters, so they can be shown in narrow columns.
        /// </summary>
        public static readonly KontoSeite Soll = new KontoSeite(0, "S");
        public static readonly KontoSeite Haben = new KontoSeite(1, "H");
        
        private KontoSeite(int id, string bez)
            : base(id, bez)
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
    }

}
