/*
 * Maps a lot group: an ID attribute, the group number, a reference to another group by IDRef, its
 * totals and catalogue assignments.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Losgruppe
    {
        [XmlAttribute("ID")]
        public string ID { get; set; }
        [XmlElement("LotGrNo")]
        public string LosgruppenNummer { get; set; }
        [XmlElement("RefGrNo")]
        public Losverweis Losverweis { get; set; }
        [XmlElement("Totals")]
        public Totals LosgruppenSumme { get; set; }
        [XmlElement("CtlgAssign")]
        public KatalogZuordnung[] KatalogZuordnung { get; set; }
    }
}
