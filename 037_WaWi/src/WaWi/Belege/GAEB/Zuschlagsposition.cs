/*
 * Maps a markup position: ID, RNoPart and RNoIndex attributes, any number of referenced items, a
 * markup percentage, a description and catalogue assignments.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Zuschlagsposition
    {
        [XmlAttribute("ID")]
        public string ID { get; set; }
        [XmlAttribute("RNoPart")]
        public string TeilOZ { get; set; }
        [XmlAttribute("RNoIndex")]
        public string TeilOZIndex { get; set; }
        [XmlElement("RefItem")]
        public Positionsverweis[] Positionsverweis { get; set; }
        /// <summary>
        /// Markup reads as 0 when absent, and nothing here applies it to the referenced items.
        /// </summary>
        [XmlElement("Markup")]
        public decimal Zuschlagsprozentsatz { get; set; }
        [XmlElement("Description")]
        public Beschreibung Beschreibung { get; set; }
        [XmlElement("CtlgAssign")]
        public KatalogZuordnung[] KatalogZuordnung { get; set; }
    }
}
