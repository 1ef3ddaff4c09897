/*
 * Holds only the IDRef attribute naming the ID of the element it refers to.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Losverweis
    {
        [XmlAttribute("IDRef")]
        public string ID { get; set; }
    }
}
