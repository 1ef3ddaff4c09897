/*
 * Defines a closed set of payment methods as EnumWrapper instances with IDs 0 to 5, each also
 * carrying a plural label. GetByID and GetValues delegate to the base class with this type and
 * cast the results back.
 */
using WindowsControlLibrary.Base;
namespace WindowsControlLibrary
{
    public class ZahlungsArt : EnumWrapper
    {
        /// <summary>
        /// Plural label for the value, e.g. "Schecks" for Scheck, used where several payments of
        /// one method are named.
        /// </summary>
        public readonly string Plural;

        /// <summary>
        /// ID 0 stands for "no information", so a stored 0 maps to this value and not to a real
        /// method.
        /// </summary>
        public static readonly ZahlungsArt Kein = new ZahlungsArt(0, "Keine Angabe", "Keine Angaben");
        public static readonly ZahlungsArt Überweisung = new ZahlungsArt(1, "Überweisung", "Überweisungen");
        public static readonly ZahlungsArt Scheck = new ZahlungsArt(2, "Scheck", "Schecks");
        public static readonly ZahlungsArt Lastschrift = new ZahlungsArt(3, "Lastschrift", "Lastschriften");
        public static readonly ZahlungsArt Auslandsüberweisung = new ZahlungsArt(4, "Auslandsüberweisung", "Auslandsüberweisungen");
        public static readonly ZahlungsArt Bar = new ZahlungsArt(5, "Barzahlung", "Barzahlungen");

        /// <summary>
        /// id and bez go to the base class, and mz fills Plural.
        /// </summary>
        private ZahlungsArt(int id, string bez, string mz)
            : base(id, bez)
        {
            Plural = mz;
        }

        public static ZahlungsArt GetByID(int val)
        {
            return (ZahlungsArt)EnumWrapper.GetByID(typeof(ZahlungsArt), val);
        }
        public static ZahlungsArt[] GetValues()
        {
            return (ZahlungsArt[])EnumWrapper.GetValues(typeof(ZahlungsArt));
        }
    }
}
