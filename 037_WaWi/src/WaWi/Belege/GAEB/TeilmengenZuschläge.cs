/*
 * Holds a referenced item and a sub-quantity, both as raw strings with no parsing.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class TeilmengenZuschläge
    {
        [XmlElement("RefItem")]
        public string RefItem { get; set; }
        [XmlElement("SubQty")]
        public string SubQty { get; set; }
    }
}
