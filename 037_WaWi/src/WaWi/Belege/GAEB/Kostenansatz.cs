/*
 * Maps one cost approach: a Key attribute plus quantity, unit, performance and value elements,
 * with the numeric elements reading as 0 when absent.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Kostenansatz
    {
        [XmlAttribute("Key")]
        public string Key { get; set; }
        [XmlElement("CostApproachQty")]
        public decimal Menge { get; set; }
        [XmlElement("CostApproachQU")]
        public string Mengeneinheit { get; set; }
        [XmlElement("Performance")]
        public decimal Leistung { get; set; }
        [XmlElement("Value")]
        public decimal WertLV { get; set; }
    }
}
