/*
 * Enum-like EkpSchema values with ids 0 to 6 and translated labels, looked up through EnumWrapper.
 * MaxID is derived once from the number of values and then kept.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm
{
    public class EkpSchema : EnumWrapper
    {
        /// <summary>
        /// -1 marks not yet computed; after the first read of MaxID the value is kept for the rest
        /// of the process.
        /// </summary>
        private static int maxID = -1;
        private EkpSchema(int id, string bez) : base(id, bez) { }

        public static EkpSchema GetByID(int val) { return (EkpSchema)EnumWrapper.GetByID(typeof(EkpSchema), val); }
        public static EkpSchema[] GetValues() { return (EkpSchema[])EnumWrapper.GetValues(typeof(EkpSchema)); }

        /// <summary>
        /// Derived from the count rather than from the ids: seven values give 7 - 1 = 6, which
        /// equals the largest id only while ids run from 0 without gaps.
        /// </summary>
        public static int MaxID
        {
            get
            {
                if (maxID == -1)
                {
                    maxID = GetValues().Length - 1;
                }
                return maxID;
            }
        }

        public static readonly EkpSchema ImmerLetzter = new EkpSchema(0, Sprachtools.Translate("EKP letzte Bestellung"));
        public static readonly EkpSchema EkpNeu = new EkpSchema(1, Sprachtools.Translate("EKP Neu nach Abverkauf"));
        public static readonly EkpSchema ImmerDurchschnitt = new EkpSchema(2, Sprachtools.Translate("EKP Ø Lagerwerte"));
        public static readonly EkpSchema EkpManuell = new EkpSchema(3, Sprachtools.Translate("EKP manuell"));
        public static readonly EkpSchema ImmerEkpHauptlieferant = new EkpSchema(4, Sprachtools.Translate("EKP Hauptlieferant"));
        public static readonly EkpSchema ImmerDurchschnittAllerEKP = new EkpSchema(5, Sprachtools.Translate("EKP Ø aller EKP "));
        public static readonly EkpSchema ImmerHerstellungskosten = new EkpSchema(6, Sprachtools.Translate("Kalk. Herstellungskosten"));
    }
}
