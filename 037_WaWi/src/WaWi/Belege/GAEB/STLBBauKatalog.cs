/*
 * Maps catalogue name, version date, work category, an integer group identifier and cost group;
 * VersDate must parse as an XML date-time and Group as an integer.
 */
using System;
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class STLBBauKatalog
    {
        [XmlElement("CtlgName")]
        public string Name { get; set; }
        [XmlElement("VersDate")]
        public DateTime VersionsDatum { get; set; }
        [XmlElement("WCtg")]
        public string Leistungsbereich { get; set; }
        [XmlElement("Group")]
        public int GruppenIdentifikator { get; set; }
        [XmlElement("CostGrp")]
        public string Kostengruppe { get; set; }
    }
}
