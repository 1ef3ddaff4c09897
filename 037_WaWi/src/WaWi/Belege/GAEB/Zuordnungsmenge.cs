/*
 * Holds a quantity together with its Type attribute; Menge is written as a child element under its
 * property name.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Zuordnungsmenge
    {
        [XmlAttribute("Type")]
        public string Typ { get; set; }

        public decimal Menge { get; set; }
    }
}
