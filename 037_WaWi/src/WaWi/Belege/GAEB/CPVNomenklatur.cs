/*
 * Pairs a CPVNo value with its text, each read from its own element.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class CPVNomenklatur
    {
        [XmlElement("CPVNo")]
        public string Schlüsselnummer { get; set; }
        [XmlElement("CPVText")]
        public string Text { get; set; }
    }
}
