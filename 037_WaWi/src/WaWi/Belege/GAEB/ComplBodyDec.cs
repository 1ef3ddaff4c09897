/*
 * Carries a decimal read from the Value attribute of its element.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class ComplBodyDec
    {
        [XmlAttribute("Value")]
        public decimal Value { get; set; }
    }
}
