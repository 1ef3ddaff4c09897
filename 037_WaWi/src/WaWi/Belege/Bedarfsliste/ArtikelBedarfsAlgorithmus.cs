/*
 * Defines a closed set of five requirement-calculation choices as instances of an enum-like
 * wrapper, each pairing an integer id with a display label translated through Sprachtools. Lookup
 * by id and listing of all values go through the base class's type-based helpers, and the results
 * are cast back to this type.
 */
using WindowsControlLibrary.Base;
using Globalization = WindowsControlLibrary.Globalization;

namespace WaWi.Belege.Bedarfsliste
{
    public class ArtikelBedarfsAlgorithmus : EnumWrapper
    {
        public static readonly ArtikelBedarfsAlgorithmus NormBestand = new ArtikelBedarfsAlgorithmus(1, Globalization.Sprachtools.Translate("Normbestand"));
        public static readonly ArtikelBedarfsAlgorithmus MinBestand = new ArtikelBedarfsAlgorithmus(2, Globalization.Sprachtools.Translate("Mindestbestand"));
        public static readonly ArtikelBedarfsAlgorithmus NullBestand = new ArtikelBedarfsAlgorithmus(3, Globalization.Sprachtools.Translate("Nullbestand"));
        public static readonly ArtikelBedarfsAlgorithmus NurNachAufträgen = new ArtikelBedarfsAlgorithmus(4, Globalization.Sprachtools.Translate("Nur nach Aufträgen"));
        public static readonly ArtikelBedarfsAlgorithmus MinMaxBestand = new ArtikelBedarfsAlgorithmus(5, Globalization.Sprachtools.Translate("Min. zu Maximalbestand"));

        /// <summary>
        /// The constructor is private, so the five static fields are the only instances that can
        /// exist.
        /// </summary>
        private ArtikelBedarfsAlgorithmus(int id, string bez) : base(id, bez) { }

        /// <summary>
        /// The `new` modifier hides the untyped base lookup, so callers get this type back without
        /// casting.
        /// </summary>
        public static new ArtikelBedarfsAlgorithmus GetByID(int val)
        {
            return (ArtikelBedarfsAlgorithmus)GetByID(typeof(ArtikelBedarfsAlgorithmus), val);
        }

        public static new ArtikelBedarfsAlgorithmus[] GetValues()
        {
            return (ArtikelBedarfsAlgorithmus[])GetValues(typeof(ArtikelBedarfsAlgorithmus));
        }
    }
}
