/*
 * Enum-like ChargenNrVerw values with ids 0 to 2 and translated labels. GetByID and GetValues only
 * cast the results of the EnumWrapper lookups keyed by this type, so an id resolves the way the
 * base resolves it.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm
{
    public class ChargenNrVerw : EnumWrapper
    {
        private ChargenNrVerw(int id, string bez) : base(id, bez) { }

        public static ChargenNrVerw GetByID(int val) { return (ChargenNrVerw)EnumWrapper.GetByID(typeof(ChargenNrVerw), val); }
        public static ChargenNrVerw[] GetValues() { return (ChargenNrVerw[])EnumWrapper.GetValues(typeof(ChargenNrVerw)); }

        public static readonly ChargenNrVerw Keine = new ChargenNrVerw(0, Sprachtools.Translate("Keine"));
        public static readonly ChargenNrVerw Verkauf = new ChargenNrVerw(1, Sprachtools.Translate("Verkauf"));
        public static readonly ChargenNrVerw LagerPlusVerkauf = new ChargenNrVerw(2, Sprachtools.Translate("Lager+Verkauf"));
    }
}
