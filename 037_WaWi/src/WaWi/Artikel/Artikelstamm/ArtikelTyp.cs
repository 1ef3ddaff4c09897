/*
 * Enum-like set of article type values, each a fixed integer id with a label passed through
 * Sprachtools.Translate and resolved through the EnumWrapper base by type. GetByID catches ids 5
 * and 6 before the base lookup. Produktionsimport is the one value built with the extra false
 * flag.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
namespace WaWi.Artikel.Artikelstamm
{

    public class ArtikelTyp : EnumWrapper
    {
        private ArtikelTyp(int id, string bez) : base(id, bez) { }
        /// <summary>
        /// Used only by Produktionsimport, which passes false for autoAdd.
        /// </summary>
        private ArtikelTyp(int id, string bez, bool autoAdd) : base(id, bez, autoAdd) { }

        /// <summary>
        /// Because 6 is caught here, GetByID(6) yields Warenartikel and never Produktionsimport,
        /// although that field also carries id 6. Any other id, including 2, goes to the base
        /// lookup.
        /// </summary>
        public static ArtikelTyp GetByID(int val)
        {
            switch (val)
            {
                case 5:   //Ausgedient, nicht mehr in Weiterentwicklung enthalten.
                    return Dienstleistung;
                case 6:   //Ausgedient, nicht mehr in Weiterentwicklung enthalten.
                    return Warenartikel;
                default:
                    return (ArtikelTyp)EnumWrapper.GetByID(typeof(ArtikelTyp), val);
            }
        }
        public static ArtikelTyp[] GetValues() { return (ArtikelTyp[])EnumWrapper.GetValues(typeof(ArtikelTyp)); }

        public static readonly ArtikelTyp Warenartikel = new ArtikelTyp(0, Sprachtools.Translate("Warenartikel"));
        public static readonly ArtikelTyp Dienstleistung = new ArtikelTyp(1, Sprachtools.Translate("Dienstleistung"));
        public static readonly ArtikelTyp Produktionsartikel = new ArtikelTyp(3, Sprachtools.Translate("Produktionsartikel"));
        public static readonly ArtikelTyp EinmalArtikel = new ArtikelTyp(4, Sprachtools.Translate("Einmalartikel"));
        public static readonly ArtikelTyp Werkzeugartikel = new ArtikelTyp(7, Sprachtools.Translate("Werkzeugartikel"));
        // Nur beim Import gesetzt, nie gespeichert (BasisArtikel.ArtikelTyp macht einen Warenartikel daraus); 6 ist die ausgediente ID, nicht in GetValues.
        public static readonly ArtikelTyp Produktionsimport = new ArtikelTyp(6, Sprachtools.Translate("Produktionsimport"), false);
    }
}
