/*
 * Defines a closed set of status values, each an EnumWrapper instance holding an integer ID and a
 * label, created once as static fields. GetByID and GetValues hand this type to the base class
 * lookups and cast the results back to BPStatus.
 */
using WindowsControlLibrary.Base;
namespace WindowsControlLibrary
{
    public class BPStatus : EnumWrapper
    {
        public static readonly BPStatus Kein = new BPStatus(0, "Kein");
        public static readonly BPStatus Aktuell = new BPStatus(1, "Aktuell");
        public static readonly BPStatus Folgeperiode = new BPStatus(2, "Folgeperiode");
        public static readonly BPStatus Vorperiode = new BPStatus(3, "Vorperiode");
        public static readonly BPStatus LtzMonVorjahr = new BPStatus(4, "LtzMonVorjahr");

        /// <summary>
        /// Being private, the constructor lets only this class create instances, so the five static
        /// fields are the values the lookups can find.
        /// </summary>
        private BPStatus(int id, string bez)
            : base(id, bez)
        {
        }

        public static BPStatus GetByID(int val)
        {
            return (BPStatus)EnumWrapper.GetByID(typeof(BPStatus), val);
        }
        public static BPStatus[] GetValues()
        {
            return (BPStatus[])EnumWrapper.GetValues(typeof(BPStatus));
        }
    }
}
