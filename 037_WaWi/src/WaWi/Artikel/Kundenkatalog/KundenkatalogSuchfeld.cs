/*
 * Defines a fixed set of search fields for the customer catalog as EnumWrapper instances, each
 * with a numeric ID and a translated display text. The IDs run from 0 to 9 but skip 3. GetByID and
 * GetValues pass this type to the base class lookups and cast the result back to this type.
 */
using WindowsControlLibrary.Base;

using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Kundenkatalog
{
    public class KundenkatalogSuchfeld : EnumWrapper
    {
        /// <summary>
        /// The constructor is private, so the static fields below are the only instances.
        /// </summary>
        private KundenkatalogSuchfeld(int id, string bez)
            : base(id, bez)
        {
        }

        /// <summary>
        /// Static readonly fields are initialized once, so each display text is translated into the
        /// language that is active when this type is first used.
        /// </summary>
        public static readonly KundenkatalogSuchfeld Alle = new KundenkatalogSuchfeld(0, Sprachtools.Translate("Alle Felder"));
        public static readonly KundenkatalogSuchfeld KundenartikelNr = new KundenkatalogSuchfeld(1, Sprachtools.Translate("Hersteller Art.-Nr."));
        public static readonly KundenkatalogSuchfeld Bezeichnung1und2 = new KundenkatalogSuchfeld(2, Sprachtools.Translate("Bezeichnung"));
        public static readonly KundenkatalogSuchfeld KundenNr = new KundenkatalogSuchfeld(4, Sprachtools.Translate("Kundennummer"));
        public static readonly KundenkatalogSuchfeld KundenBezeichnung = new KundenkatalogSuchfeld(5, Sprachtools.Translate("Kunde"));
        // Varianten
        public static readonly KundenkatalogSuchfeld ArtikelNr = new KundenkatalogSuchfeld(6, Sprachtools.Translate("Art.-Nummer"));
        public static readonly KundenkatalogSuchfeld ArtikelBezeichnung = new KundenkatalogSuchfeld(7, Sprachtools.Translate("Art.-Bezeichnung"));
        public static readonly KundenkatalogSuchfeld ArtikelMatchcode = new KundenkatalogSuchfeld(8, Sprachtools.Translate("Matchcode"));
        public static readonly KundenkatalogSuchfeld ArtikelZN = new KundenkatalogSuchfeld(9, Sprachtools.Translate("Zeichnungsnummer"));

        /// <summary>
        /// The caller passes a stored numeric ID, such as 6 for the article number field, and the
        /// base class lookup for this type returns the matching instance.
        /// </summary>
        public static KundenkatalogSuchfeld GetByID(int val)
        {
            return (KundenkatalogSuchfeld)EnumWrapper.GetByID(typeof(KundenkatalogSuchfeld), val);
        }

        public static KundenkatalogSuchfeld[] GetValues()
        {
            return (KundenkatalogSuchfeld[])EnumWrapper.GetValues(typeof(KundenkatalogSuchfeld));
        }
    }
}
