/*
 * Maps a performance description element: the ID comes from an attribute, and the other properties
 * come from the child elements PerfNo, PerfLbl, Description, CONo and AlterBidStatus, plus any
 * number of CtlgAssign entries.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Ausführungsbeschreibung
    {
        [XmlAttribute]
        public string ID { get; set; }

        [XmlElement("PerfNo")]
        public uint Nummer { get; set; }

        [XmlElement("PerfLbl")]
        public string Bezeichnung { get; set; }

        [XmlElement("Description")]
        public BeschreibungAusführung Beschreibung { get; set; }

        [XmlElement("CONo")]
        public uint Nachtragsnummer { get; set; }

        [XmlElement("AlterBidStatus")]
        public string AlterBidStatus { get; set; }
        
        [XmlElement("CtlgAssign")]
        public KatalogZuordnung[] KatalogZuordnung { get; set; }
    }
}
