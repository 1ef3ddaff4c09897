/*
 * Enum-like ZeichnungsNrVerw values with ids 0 to 2 and the same three labels as ChargenNrVerw.
 * The labels are translated when the static fields initialise, and GetByID and GetValues cast the
 * EnumWrapper lookups keyed by this type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm
{
    public class ZeichnungsNrVerw : EnumWrapper
    {
        private ZeichnungsNrVerw(int id, string bez) : base(id, bez) { }

        public static ZeichnungsNrVerw GetByID(int val) { return (ZeichnungsNrVerw)EnumWrapper.GetByID(typeof(ZeichnungsNrVerw), val); }
        public static ZeichnungsNrVerw[] GetValues() { return (ZeichnungsNrVerw[])EnumWrapper.GetValues(typeof(ZeichnungsNrVerw)); }

        public static readonly ZeichnungsNrVerw Keine = new ZeichnungsNrVerw(0, Sprachtools.Translate("Keine"));
        public static readonly ZeichnungsNrVerw Verkauf = new ZeichnungsNrVerw(1, Sprachtools.Translate("Verkauf"));
        public static readonly ZeichnungsNrVerw LagerPlusVerkauf = new ZeichnungsNrVerw(2, Sprachtools.Translate("Lager+Verkauf"));
    }
}
