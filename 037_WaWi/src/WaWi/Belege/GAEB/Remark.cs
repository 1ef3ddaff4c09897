/*
 * Maps a remark: an ID attribute, a Description as a plain Beschreibung, CONo, AlterBidStatus and
 * any CtlgAssign entries. It matches the performance description without the number and label.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Remark
    {
        [XmlAttribute("ID")]
        public string ID { get; set; }

        [XmlElement("Description")]
        public Beschreibung Beschreibung { get; set; }

        [XmlElement("CONo")]
        public uint Nachtragsnummer { get; set; }

        [XmlElement("AlterBidStatus")]
        public string AlterBidStatus { get; set; }

        [XmlElement("CtlgAssign")]
        public KatalogZuordnung[] KatalogZuordnung { get; set; }
    }
}
