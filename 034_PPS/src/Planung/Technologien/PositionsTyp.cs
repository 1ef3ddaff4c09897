/*
 * Defines a fixed set of position types on top of EnumWrapper, each pairing an integer ID with a
 * display name passed through Sprachtools.Translate. GetValues and GetByID hand
 * typeof(PositionsTyp) to the base lookups and cast the result back, so callers get typed
 * instances without casting.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien
{
    /// <summary>
    /// Typ der Position
    /// </summary>
    public class PositionsTyp : EnumWrapper
    {
        /// <summary>
        /// Die PositionsTypen
        /// </summary>
        private PositionsTyp(int val, string bez) : base(val, bez) { }

        /// <summary>
        /// Alle Stücklisten-Positionstypen
        /// </summary>
        public static new PositionsTyp[] GetValues()
        {
            // The array cast succeeds only if the base returns an array whose runtime type is
            // PositionsTyp[]; an EnumWrapper[] would throw InvalidCastException.
            return (PositionsTyp[])EnumWrapper.GetValues(typeof(PositionsTyp));
        }


        /// <summary>
        /// Gibt einen Stücklisten-Positionstypen zu einer int-Zahl
        /// </summary>
        public static new PositionsTyp GetByID(int val) => (PositionsTyp)EnumWrapper.GetByID(typeof(PositionsTyp), val);

        /// <summary>
        /// Names are translated once, when the static fields initialize, so they keep the language
        /// active at that moment.
        /// </summary>
        public static PositionsTyp Unbekannt = new PositionsTyp(0, Sprachtools.Translate("Unbekannt"));
        public static PositionsTyp Arbeitsgang = new PositionsTyp(1, Sprachtools.Translate("Arbeitsgang"));
        public static PositionsTyp Technologie = new PositionsTyp(2, Sprachtools.Translate("Technologie"));
        public static PositionsTyp Maschine = new PositionsTyp(3, Sprachtools.Translate("Maschine"));
        public static PositionsTyp Mitarbeiter = new PositionsTyp(4, Sprachtools.Translate("Arbeitskraft"));
        public static PositionsTyp Werkzeuge = new PositionsTyp(5, Sprachtools.Translate("Werkzeug"));
        public static PositionsTyp Material = new PositionsTyp(6, Sprachtools.Translate("Material"));
        /// <summary>
        /// No instance uses ID 7; the numbering jumps from Material (6) to Fremdleistung (8).
        /// </summary>
        public static PositionsTyp Fremdleistung = new PositionsTyp(8, Sprachtools.Translate("Fremdleistung"));
        public static PositionsTyp Meilenstein = new PositionsTyp(9, Sprachtools.Translate("Meilenstein"));
        public static PositionsTyp Textzeile = new PositionsTyp(10, Sprachtools.Translate("Textzeile"));
        /// <summary>
        /// The field name and the translated label differ here, as with Mitarbeiter, so search for
        /// these entries by field name.
        /// </summary>
        public static PositionsTyp LohnPool = new PositionsTyp(11, Sprachtools.Translate("Arbeitskraftpool"));
        public static PositionsTyp MaschPool = new PositionsTyp(12, Sprachtools.Translate("Maschinenpool"));
        public static PositionsTyp Arbeitskraftgruppe = new PositionsTyp(13, Sprachtools.Translate("Arbeitskraftgruppe"));
    }
}
