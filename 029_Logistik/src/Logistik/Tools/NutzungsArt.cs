/*
 * Declares two enum-like value sets on top of EnumWrapper, each a fixed list of static instances
 * pairing an integer id with a display label. The constructors are private, so the only instances
 * are the static fields in this code. Lookup by id and listing both pass the concrete type to
 * EnumWrapper and cast its result back.
 */
#nullable disable
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace Logistik.Tools
{
    public class VorsteuerabzugsArt : EnumWrapper
    {

        /// <summary>
        /// Only this label goes through Sprachtools.Translate; the percentage labels below are used
        /// as written.
        /// </summary>
        public static readonly VorsteuerabzugsArt Keine = new VorsteuerabzugsArt(0, Sprachtools.Translate("Kein Abzug"));

        public static readonly VorsteuerabzugsArt Fünfzig = new VorsteuerabzugsArt(1, "50%");

        public static readonly VorsteuerabzugsArt Hundert = new VorsteuerabzugsArt(2, "100%");

        private VorsteuerabzugsArt(int id, string bez) : base(id, bez)
        {
        }

        /// <summary>
        /// Hides the base GetByID so callers get a typed result without casting.
        /// </summary>
        public static new VorsteuerabzugsArt GetByID(int val)
        {
            return (VorsteuerabzugsArt)EnumWrapper.GetByID(typeof(VorsteuerabzugsArt), val);
        }

        public static VorsteuerabzugsArt[] GetValues()
        {
            return (VorsteuerabzugsArt[])EnumWrapper.GetValues(typeof(VorsteuerabzugsArt));
        }
    }

    public class NutzungsArt : EnumWrapper
    {
        public static readonly NutzungsArt Keiner = new NutzungsArt(0, Sprachtools.Translate("Keine Vorgabe"), "-");

        /// <summary> Nutzung Privatnutzung  </summary>
        public static readonly NutzungsArt Privat = new NutzungsArt(1, Sprachtools.Translate("Privat"), Sprachtools.TranslateDom(Domain.Logistik, "P"));

        public static readonly NutzungsArt Geschäftlich = new NutzungsArt(2, Sprachtools.Translate("Geschäftlich"), Sprachtools.TranslateDom(Domain.Logistik, "G"));

        public static readonly NutzungsArt Wohnung = new NutzungsArt(3, Sprachtools.Translate("Wohnung <-> Arbeit"), Sprachtools.TranslateDom(Domain.Logistik, "WA"));

        /// <summary>
        /// Short label: "-" for Keiner as written, the others translated in the Logistik domain.
        /// </summary>
        public readonly string KurzBez;

        private NutzungsArt(int id, string bez, string Kurzbez) : base(id, bez)
        {
            KurzBez = Kurzbez;
        }
        public static new NutzungsArt GetByID(int val)
        {
            return (NutzungsArt)EnumWrapper.GetByID(typeof(NutzungsArt), val);
        }

        /// <summary>
        /// Casts the array from EnumWrapper.GetValues to this type.
        /// </summary>
        public static NutzungsArt[] GetValues()
        {
            return (NutzungsArt[])EnumWrapper.GetValues(typeof(NutzungsArt));
        }
    }
}
