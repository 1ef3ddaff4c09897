/*
 * Carries an integer from the Value attribute; a non-integer value fails deserialization.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class ComplBodyInt
    {
        [XmlAttribute("Value")]
        public int Value { get; set; }
    }
}
