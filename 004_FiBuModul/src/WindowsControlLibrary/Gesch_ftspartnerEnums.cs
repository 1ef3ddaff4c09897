/*
 * Declares three closed value sets for business partners: partner type, supplier type and partner
 * status. Each is an EnumWrapper subclass whose instances are static fields built through a
 * private constructor. The typed GetByID and GetValues pass the class to the base lookups and cast
 * the results back. GeschäftspartnerTyp also carries a plural label and a default-settings label
 * per value.
 */
using WindowsControlLibrary.Base;
namespace WindowsControlLibrary
{
    public class GeschäftspartnerTyp : EnumWrapper
    {
        /// <summary>
        /// Plural form of the label, e.g. "Kunden" for Kunde, for places that name several partners
        /// of one type.
        /// </summary>
        public readonly string Plural;
        /// <summary>
        /// Name of the default-settings entry for this partner type; Kein carries an empty string
        /// here.
        /// </summary>
        public readonly string Standardbezeichnung;

        public static readonly GeschäftspartnerTyp Kein = new GeschäftspartnerTyp(0, "Kein", "Keiner", "");
        public static readonly GeschäftspartnerTyp Kunde = new GeschäftspartnerTyp(1, "Kunde", "Kunden", "Kundenvoreinstellung");
        public static readonly GeschäftspartnerTyp Lieferant = new GeschäftspartnerTyp(2, "Lieferant", "Lieferanten", "Lieferantenvoreinstellung");

        /// <summary>
        /// mz fills Plural and voreinstellung fills Standardbezeichnung; id and bez go to the base
        /// class.
        /// </summary>
        private GeschäftspartnerTyp(int id, string bez, string mz, string voreinstellung)
            : base(id, bez)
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
    }

    /// <summary>
    /// Its IDs start at 1, so GetByID(0) cannot match any of these three values.
    /// </summary>
    public class LieferantenTyp : EnumWrapper
    {
        public static readonly LieferantenTyp Lieferant = new LieferantenTyp(1, "Lieferant");
        public static readonly LieferantenTyp Hersteller = new LieferantenTyp(2, "Hersteller");
        /// <summary>
        /// The label is "Alle" even though the field is named Beides, so displays show "Alle".
        /// </summary>
        public static readonly LieferantenTyp Beides = new LieferantenTyp(3, "Alle");

        private LieferantenTyp(int id, string bez)
            : base(id, bez)
        {
        }

        public static LieferantenTyp GetByID(int val)
        {
            return (LieferantenTyp)EnumWrapper.GetByID(typeof(LieferantenTyp), val);
        }
        public static LieferantenTyp[] GetValues()
        {
            return (LieferantenTyp[])EnumWrapper.GetValues(typeof(LieferantenTyp));
        }
    }

    public class GeschäftspartnerStatus : EnumWrapper
    {
        public static GeschäftspartnerStatus Standard = new GeschäftspartnerStatus(0, "Standard");
        public static GeschäftspartnerStatus Einmal = new GeschäftspartnerStatus(1, "Einmal");
        public static GeschäftspartnerStatus Interessent = new GeschäftspartnerStatus(2, "Interessent");

        private GeschäftspartnerStatus(int id, string bez)
            : base(id, bez)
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
    }
}
