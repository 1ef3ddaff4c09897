/*
 * Defines the quick-output channels for invoices (print, fax and e-mail) as EnumWrapper values
 * with IDs 0 to 2.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Base
{
    public class RechnungsSchnelldruck : EnumWrapper
    {
        RechnungsSchnelldruck(int id, string bez) : base(id, bez)
        {
        }
        public static RechnungsSchnelldruck GetByID(int val)
        {
            return (RechnungsSchnelldruck)EnumWrapper.GetByID(typeof(RechnungsSchnelldruck), val);
        }
        public static RechnungsSchnelldruck[] GetValues()
        {
            return (RechnungsSchnelldruck[])EnumWrapper.GetValues(typeof(RechnungsSchnelldruck));
        }
        /// <summary>
        /// Labels are translated once, when the static fields are initialized, so they follow the
        /// language active at that moment.
        /// </summary>
        public static readonly RechnungsSchnelldruck Drucken = new RechnungsSchnelldruck(0, Sprachtools.Translate("Drucken"));
        public static readonly RechnungsSchnelldruck Fax = new RechnungsSchnelldruck(1, Sprachtools.Translate("Fax"));
        public static readonly RechnungsSchnelldruck Email = new RechnungsSchnelldruck(2, Sprachtools.Translate("E-Mail"));
    }
}
