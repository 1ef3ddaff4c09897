/*
 * Defines the business-partner types as EnumWrapper values. Each carries a translated plural and a
 * default-settings name besides its label. Bonitaet chooses its credit-limit query by comparing
 * against Kunde and Lieferant.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Base
{
    public class GeschäftspartnerTyp : EnumWrapper
    {
        public readonly string Plural;
        public readonly string Standardbezeichnung;
        GeschäftspartnerTyp(int id, string bez, string mz, string voreinstellung) : base(id, bez)
        {
            Plural = mz;
            Standardbezeichnung = voreinstellung;
        }
        public static GeschäftspartnerTyp GetByID(int val)
        {
            return (GeschäftspartnerTyp)EnumWrapper.GetByID(typeof(GeschäftspartnerTyp), val);
        }
        public static GeschäftspartnerTyp[] GetValues()
        {
            return (GeschäftspartnerTyp[])EnumWrapper.GetValues(typeof(GeschäftspartnerTyp));
        }
        /// <summary>
        /// Kein has an empty Standardbezeichnung, and only the other two types have a translated
        /// one.
        /// </summary>
        public readonly static GeschäftspartnerTyp Kein = new GeschäftspartnerTyp(0, Sprachtools.Translate("Kein"), Sprachtools.Translate("Keiner"), "");
        public readonly static GeschäftspartnerTyp Kunde = new GeschäftspartnerTyp(1, Sprachtools.Translate("Kunde"), Sprachtools.Translate("Kunden"), Sprachtools.Translate("Kundenvoreinstellung"));
        public readonly static GeschäftspartnerTyp Lieferant = new GeschäftspartnerTyp(2, Sprachtools.Translate("Lieferant"), Sprachtools.Translate("Lieferanten"), Sprachtools.Translate("Lieferantenvoreinstellung"));
    }
    
}
