/*
 * Defines a closed set of fields that an article search can target, each with a numeric ID and a
 * German display label, on top of EnumWrapper. The private constructor limits the values to the
 * static instances declared here. GetByID and GetValues delegate to EnumWrapper with this type and
 * cast the result back, so callers get typed values.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary;

namespace ArtikelModul.Suche
{
    public class ArtikelSuchfelder : EnumWrapper
    {
        /// <summary>
        /// ID 0 selects searching across all fields instead of a single one.
        /// </summary>
        public static readonly ArtikelSuchfelder AlleFelder = new ArtikelSuchfelder(0, "Alle Felder");
        public static readonly ArtikelSuchfelder ArtikelNummer = new ArtikelSuchfelder(1, "Artikelnummer");
        public static readonly ArtikelSuchfelder ArtikelNummer2 = new ArtikelSuchfelder(2, "Artikelnummer 2");
        public static readonly ArtikelSuchfelder Bezeichnung = new ArtikelSuchfelder(3, "Bezeichnung");
        public static readonly ArtikelSuchfelder Bezeichnung2 = new ArtikelSuchfelder(4, "Bezeichnung 2");
        public static readonly ArtikelSuchfelder HerstellerNummer = new ArtikelSuchfelder(5, "Hersteller Art.-Nr.");
        public static readonly ArtikelSuchfelder Hersteller = new ArtikelSuchfelder(6, "Hersteller");
        public static readonly ArtikelSuchfelder VariantenNummer = new ArtikelSuchfelder(7, "Varianten-Suffix");
        public static readonly ArtikelSuchfelder Zeichnungsnummer = new ArtikelSuchfelder(8, "Zeichnungsnummer");
        public static readonly ArtikelSuchfelder Matchcode = new ArtikelSuchfelder(9, "Matchcode");
        public static readonly ArtikelSuchfelder BarCode = new ArtikelSuchfelder(10, "Barcode");
        public static readonly ArtikelSuchfelder Lieferant = new ArtikelSuchfelder(11, "Lieferant");
        public static readonly ArtikelSuchfelder KundenartikelNr = new ArtikelSuchfelder(12, "Kundenartikel-Nr.");

        private ArtikelSuchfelder(int id, String bez)
            : base(id, bez)
        {

        }

        /// <summary>
        /// The lookup is done by EnumWrapper for this type, and the result is cast back to
        /// ArtikelSuchfelder.
        /// </summary>
        public static ArtikelSuchfelder GetByID(int val)
        {
            return (ArtikelSuchfelder)EnumWrapper.GetByID(typeof(ArtikelSuchfelder), val);
        }

        public static ArtikelSuchfelder[] GetValues()
        {
            return (ArtikelSuchfelder[])EnumWrapper.GetValues(typeof(ArtikelSuchfelder));
        }
    }
}
