/*
 * Defines a closed set of module numbers as EnumWrapper instances, each pairing a numeric id with
 * a display name passed through Sprachtools.Translate. The names are translated once, when the
 * static fields are initialized, so they reflect the language active at that moment. The private
 * constructor keeps these static fields as the only instances. GetByID and GetValues pass
 * typeof(ModulNummer) to the inherited lookups and cast the results to this type.
 */
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FormularModul
{
    public class ModulNummer : EnumWrapper
    {
        private ModulNummer(int id, string bez)
            : base(id, bez)
        {

        }

        /// <summary>
        /// Delegates to the base lookup for this type. The cast throws InvalidCastException if the
        /// base returns an object of another type, and passes null through unchanged.
        /// </summary>
        public static ModulNummer GetByID(int val)
        {
            return (ModulNummer)GetByID(typeof(ModulNummer), val);
        }
        /// <summary>
        /// The new modifier hides the inherited GetValues so that callers get a typed array. The
        /// array cast succeeds only if the base returns an array whose runtime element type is
        /// ModulNummer.
        /// </summary>
        public static new ModulNummer[] GetValues()
        {
            return (ModulNummer[])GetValues(typeof(ModulNummer));
        }

            /// <summary>
            /// Inside this class, the field name WindowsControlLibrary hides the namespace of the
            /// same name for simple-name lookup, so any reference to that namespace here needs
            /// global:: qualification.
            /// </summary>
            public static readonly ModulNummer WindowsControlLibrary = new ModulNummer(1, Sprachtools.Translate("System"));
            public static readonly ModulNummer StücklistenModul = new ModulNummer(2, Sprachtools.Translate("Stücklisten"));
            public static readonly ModulNummer InventurModul = new ModulNummer(3, Sprachtools.Translate("Inventur"));
            public static readonly ModulNummer LagerModul = new ModulNummer(4, Sprachtools.Translate("Lager"));
            public static readonly ModulNummer FormularModul = new ModulNummer(5, Sprachtools.Translate("Formulare"));
            public static readonly ModulNummer ProvisionsgruppenModul = new ModulNummer(6, Sprachtools.Translate("Provisionsgruppen"));
            public static readonly ModulNummer WaWiBelegeModul = new ModulNummer(7, Sprachtools.Translate("WaWi-Belege"));
            public static readonly ModulNummer WaWi_Marketing = new ModulNummer(8, Sprachtools.Translate("WaWi-Marketing"));
            public static readonly ModulNummer MahnwesenModul = new ModulNummer(9, Sprachtools.Translate("Mahnwesen"));
            public static readonly ModulNummer AuswertungsModul = new ModulNummer(10, Sprachtools.Translate("Auswertungen"));
            public static readonly ModulNummer Zahlungsverkehr = new ModulNummer(11, Sprachtools.Translate("Zahlungsverkehr"));
            public static readonly ModulNummer PersonalModul = new ModulNummer(12, Sprachtools.Translate("Personal"));
            public static readonly ModulNummer PPSModul = new ModulNummer(13, Sprachtools.Translate("PPS"));
            public static readonly ModulNummer ProjektModul = new ModulNummer(14, Sprachtools.Translate("Projekte"));
            public static readonly ModulNummer LogistikModul = new ModulNummer(15, Sprachtools.Translate("Logistik"));
            public static readonly ModulNummer Mehrsprachigkeit = new ModulNummer(16, Sprachtools.Translate("Mehrsprachigkeit"));
            public static readonly ModulNummer QMS = new ModulNummer(17, Sprachtools.Translate("QMS"));
            public static readonly ModulNummer JallaNix = new ModulNummer(18, Sprachtools.Translate("JallaNix"));
            public static readonly ModulNummer Betriebskalender = new ModulNummer(19, Sprachtools.Translate("Betriebskalender"));
            /// <summary>
            /// Ids jump from 19 to 100, so they do not form a contiguous range; list the modules
            /// with GetValues rather than counting up from 1.
            /// </summary>
            public static readonly ModulNummer Benutzerlisten = new ModulNummer(100, Sprachtools.Translate("Benutzerlisten"));
            public static readonly ModulNummer Rechnungswesen = new ModulNummer(101, Sprachtools.Translate("Rechnungswesen"));
        }
}
