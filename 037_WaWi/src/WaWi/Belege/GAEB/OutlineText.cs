/*
 * Wraps a short text with an OutlTSA flag that is true only when the element text equals "yes" in
 * any letter case.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class OutlineText
    {
        [XmlIgnore()]
        public bool IsOutlTSA
        {
            get { return !string.IsNullOrEmpty(OutlTSAXML) && OutlTSAXML.ToLower() == "yes"; }
        }
        [XmlElement("OutlTSA")]
        public string OutlTSAXML { get; set; }
        [XmlElement("OutlTxt")]
        public Kurztext Kurztext { get; set; }
    }
}
