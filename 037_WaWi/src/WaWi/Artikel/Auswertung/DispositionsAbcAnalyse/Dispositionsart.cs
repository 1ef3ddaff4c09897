/*
 * Provides the disposition kinds as fixed EnumWrapper instances, each with a numeric ID and a
 * translated label; the private constructor allows no instances outside this class, and GetByID
 * and GetValues cast the base-class lookups to this type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Auswertung.DispositionsAbcAnalyse
{
    public class Dispositionsart:EnumWrapper
    {
        private Dispositionsart(int id, string bez):base(id,bez){}

        /// <summary>
        /// ID 0 with an empty label stands for no kind chosen.
        /// </summary>
        public static readonly Dispositionsart NichtDefiniert = new Dispositionsart(0, "");
        public static readonly Dispositionsart Programmgesteuert = new Dispositionsart(1, Sprachtools.Translate("programmgesteuert"));
        public static readonly Dispositionsart Verbrauchsgesteuert = new Dispositionsart(2, Sprachtools.Translate("verbrauchsgesteuert"));

        public static Dispositionsart GetByID(int val)
        {
            return (Dispositionsart)GetByID(typeof(Dispositionsart), val);
        }

        public static Dispositionsart[] GetValues()
        {
            return (Dispositionsart[])GetValues(typeof(Dispositionsart));
        }

    }
}
