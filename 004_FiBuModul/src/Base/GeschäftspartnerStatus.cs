/*
 * Defines the fixed business-partner statuses as EnumWrapper values, each with an ID and a label.
 * The labels are translated when the class is initialized, and lookup by ID and listing go through
 * EnumWrapper for this type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Base
{
    public class GeschäftspartnerStatus : EnumWrapper
    {
        GeschäftspartnerStatus(int id, string bez) : base(id, bez)
        {

        }
        public static GeschäftspartnerStatus GetByID(int val)
        {
            return (GeschäftspartnerStatus)EnumWrapper.GetByID(typeof(GeschäftspartnerStatus), val);
        }
        public static GeschäftspartnerStatus[] GetValues()
        {
            return (GeschäftspartnerStatus[])EnumWrapper.GetValues(typeof(GeschäftspartnerStatus));
        }

        /// <summary>
        /// The constructor is private, so IDs 0 to 2 are the only instances.
        /// </summary>
        public static GeschäftspartnerStatus Standard = new GeschäftspartnerStatus(0, Sprachtools.Translate("Standard"));
        public static GeschäftspartnerStatus Einmal = new GeschäftspartnerStatus(1, Sprachtools.Translate("Einmal"));
        public static GeschäftspartnerStatus Interessent = new GeschäftspartnerStatus(2, Sprachtools.Translate("Interessent"));
    }
}
