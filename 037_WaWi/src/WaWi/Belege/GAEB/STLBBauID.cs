/*
 * Maps three integer identifiers and an OutlTextPart flag; the flag is true only for "yes" in any
 * letter case, and a non-integer identifier fails deserialization.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class STLBBauID
    {
        [XmlElement("ArtChrIdent")]
        public int BeschreibungsmerkmalID { get; set; }
        [XmlElement("ArtChIdx")]
        public int BeschreibungsmerkmalIndex { get; set; }
        [XmlElement("ChVIdent")]
        public int AusprägungID { get; set; }
        [XmlIgnore()]
        public bool IsOutlTextPart
        {
            get
            {
                return !string.IsNullOrEmpty(OutlTextPartXML)
                       && OutlTextPartXML.ToLower() == "yes";
            }
        }
        [XmlElement("OutlTextPart")]
        public string OutlTextPartXML { get; set; }
    }
}
