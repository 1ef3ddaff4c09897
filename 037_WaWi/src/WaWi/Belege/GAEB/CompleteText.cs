/*
 * Groups a detail text and an outline text with two yes/no flags; each flag is kept as the raw
 * element string and read through a bool that is true only when that string equals "yes" in any
 * letter case.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class CompleteText
    {
        [XmlIgnore()]
        public bool IsComplTSA
        {
            get { return !string.IsNullOrEmpty(ComplTSAXML) && ComplTSAXML.ToLower() == "yes"; }
        }
        [XmlElement("ComplTSA")]
        public string ComplTSAXML { get; set; }
        [XmlIgnore()]
        public bool IsComplTSB
        {
            get { return !string.IsNullOrEmpty(ComplTSBXML) && ComplTSBXML.ToLower() == "yes"; }
        }
        [XmlElement("ComplTSB")]
        public string ComplTSBXML { get; set; }
        [XmlElement("DetailTxt")]
        public DetailText DetailTxt { get; set; }
        [XmlElement("OutlineText")]
        public OutlineText OutlineText { get; set; }
    }
}
