/*
 * Maps a catalogue definition: the CtlgID, CtlgType, CtlgName and CtlgAssignType child elements
 * become the strings ID, Typ, Name and Zuordnungstyp.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Katalog
    {
        [XmlElement("CtlgID")]
        public string ID { get; set; }

        [XmlElement("CtlgType")]
        public string Typ { get; set; }

        [XmlElement("CtlgName")]
        public string Name { get; set; }

        [XmlElement("CtlgAssignType")]
        public string Zuordnungstyp { get; set; }
    }
}
