/*
 * Defines the technology print options as enum-like instances with power-of-two IDs, so that any
 * selection fits into one int flag. Labels are translated through Sprachtools when the static
 * fields are first set up. Implicit conversions turn an option into its ID and an int back into an
 * option; an int that is a combination of bits becomes a new instance labelled "combined". GetByID
 * and GetValues cast the base class lookups to this type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Druckoptionen
{
    public class TechPrintOptions : EnumWrapper
    {
        /// <summary>
        /// Each ID is a distinct power of two, so each option owns one bit: TechPosition together
        /// with MatPos is 4|32 = 36.
        /// </summary>
        public static readonly TechPrintOptions TechKurzText = new TechPrintOptions(1, Sprachtools.Translate("Technologie: Kurztext"));
        public static readonly TechPrintOptions TechLangText = new TechPrintOptions(2, Sprachtools.Translate("Technologie: Langtext"));
        public static readonly TechPrintOptions TechPosition = new TechPrintOptions(4, Sprachtools.Translate("Technologiepositionen"));
        public static readonly TechPrintOptions TechPositionKurzText = new TechPrintOptions(8, Sprachtools.Translate("Technologiepositionen: Kurztext"));
        public static readonly TechPrintOptions TechPositionLangText = new TechPrintOptions(16, Sprachtools.Translate("Technologiepositionen: Langtext"));
        public static readonly TechPrintOptions MatPos = new TechPrintOptions(32, Sprachtools.Translate("Materialpositionen"));
        public static readonly TechPrintOptions MatPosBem = new TechPrintOptions(64, Sprachtools.Translate("Materialpositionen: Kurztext"));
        public static readonly TechPrintOptions Res = new TechPrintOptions(128, Sprachtools.Translate("Ressourcenpositionen"));
        public static readonly TechPrintOptions ResBem = new TechPrintOptions(256, Sprachtools.Translate("Ressourcenpositionen: Kurztext"));
        public static readonly TechPrintOptions BgPos = new TechPrintOptions(512, Sprachtools.Translate("Baugruppenpositionen"));
        public static readonly TechPrintOptions BgPosBem = new TechPrintOptions(1024, Sprachtools.Translate("Baugruppenpositionen: Kurztext"));

        /// <summary>
        /// The two-argument constructor passes true for autoAdd; only the int conversion below
        /// passes false.
        /// </summary>
        public TechPrintOptions(int ID, string bezeichnung) : base(ID, bezeichnung, true) { }
        public TechPrintOptions(int ID, string bezeichnung, bool autoAdd) : base(ID, bezeichnung, autoAdd) { }

        public static new TechPrintOptions GetByID(int val)
        {
            return (TechPrintOptions)EnumWrapper.GetByID(typeof(TechPrintOptions), val);
        }
        public static new TechPrintOptions[] GetValues()
        {
            return (TechPrintOptions[])EnumWrapper.GetValues(typeof(TechPrintOptions));
        }
        /// <summary>
        /// A null option converts to 0, the empty flag.
        /// </summary>
        public static implicit operator int(TechPrintOptions tpo)
        {
            return tpo == null ? 0 : tpo.ID;
        }
        /// <summary>
        /// Every conversion creates a new instance, even for an ID that matches a static member: 36
        /// gives an object with ID 36 and label "combined".
        /// </summary>
        public static implicit operator TechPrintOptions(int ID)
        {
            return new TechPrintOptions(ID, "combined", false);
        }
    }
}
