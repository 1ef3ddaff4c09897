/*
 * Defines the kinds of open item as EnumWrapper values with IDs 0 to 4 and translated labels:
 * invoice, credit note, rebooking, pro-forma invoice and payment.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Base
{
    public class OPTyp : EnumWrapper
    {
        OPTyp(int id, string bez) : base(id, bez)
        {

        }
        /// <summary>
        /// Delegates to EnumWrapper with this type, and the cast relies on it returning an OPTyp
        /// instance.
        /// </summary>
        public static OPTyp GetByID(int val)
        {
            return (OPTyp)EnumWrapper.GetByID(typeof(OPTyp), val);
        }
        public static OPTyp[] GetValues()
        {
            return (OPTyp[])EnumWrapper.GetValues(typeof(OPTyp));
        }

        public readonly static OPTyp Rechnung = new OPTyp(0, Sprachtools.Translate("Rechnung"));
        public readonly static OPTyp Gutschrift = new OPTyp(1, Sprachtools.Translate("Gutschrift"));
        public readonly static OPTyp Umbuchung = new OPTyp(2, Sprachtools.Translate("Umbuchung"));
        public readonly static OPTyp ProformaRechnung = new OPTyp(3, Sprachtools.Translate("ProformaRechnung"));
        public readonly static OPTyp Zahlung = new OPTyp(4, Sprachtools.Translate("Zahlung"));
    }
}
