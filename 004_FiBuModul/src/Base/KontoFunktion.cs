/*
 * Defines the account functions as EnumWrapper values with translated labels. They run from no
 * turnover posting, through VAT, input tax, cash, collective and withholding-tax accounts, to
 * personal accounts. Lookup by ID and listing are delegated to EnumWrapper.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Base
{
    public class KontoFunktion : EnumWrapper
    {
        KontoFunktion(int id, string bez) : base(id, bez)
        {

        }
        public static KontoFunktion GetByID(int val)
        {
            return (KontoFunktion)EnumWrapper.GetByID(typeof(KontoFunktion), val);
        }
        public static KontoFunktion[] GetValues()
        {
            return (KontoFunktion[])EnumWrapper.GetValues(typeof(KontoFunktion));
        }

        public readonly static KontoFunktion KeineUmsatzbuchung = new KontoFunktion(0, Sprachtools.Translate("Keine Umsatzbuchung"));
        public readonly static KontoFunktion Mehrwertst = new KontoFunktion(1, Sprachtools.Translate("Mit Mehrwertsteuer"));
        public readonly static KontoFunktion Vorst = new KontoFunktion(2, Sprachtools.Translate("Mit Vorsteuer"));
        public readonly static KontoFunktion Geldkonto = new KontoFunktion(3, Sprachtools.Translate("Geldkonto"));
        public readonly static KontoFunktion Sammelkonto = new KontoFunktion(4, Sprachtools.Translate("Sammelkonto"));
        public readonly static KontoFunktion Quellensteuer = new KontoFunktion(5, Sprachtools.Translate("Quellensteuer"));
        /// <summary>
        /// ID 99 follows the run 0 to 5, so IDs are not contiguous and cannot be derived from a
        /// position or count.
        /// </summary>
        public readonly static KontoFunktion Personkonto = new KontoFunktion(99, Sprachtools.Translate("Personenkonto"));
    }
}
