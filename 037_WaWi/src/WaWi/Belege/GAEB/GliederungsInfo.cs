/*
 * Maps one BoQBkdn breakdown level: type, label, length and alignment are kept as strings, and
 * IsNumerisch is true only when the Num element reads "yes" in any letter case. A missing or
 * different value gives false.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class GliederungsInfo
    {
        [XmlElement("Type")]
        public string TeilschlüsselEbene { get; set; }

        [XmlElement("LblBoQBkdn")]
        public string BezeichnungLVStufe { get; set; }

        [XmlElement("Length")]
        public string TeilschlüsselLänge { get; set; }

        [XmlIgnore]
        public bool IsNumerisch
        {
            get { return !string.IsNullOrEmpty(IsNumerischXML) && IsNumerischXML.ToLower() == "yes"; }
        }

        [XmlElement("Num")]
        public string IsNumerischXML { get; set; }

        [XmlElement("Alignment")]
        public string Alignment { get; set; }
    }
}
