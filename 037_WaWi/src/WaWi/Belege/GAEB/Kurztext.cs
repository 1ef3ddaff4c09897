/*
 * Holds a short text as an ordered mix of TextOutlTxt and TextComplement elements, where
 * KurztextChoiceType entry i names the element behind KurztextChoice entry i.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Kurztext
    {
        [XmlAttribute("style")]
        public string Style { get; set; }
        [XmlChoiceIdentifier("KurztextChoiceType")]
        [XmlElement("TextOutlTxt", typeof(MLText))]
        [XmlElement("TextComplement", typeof(Textergänzung))]
        public object[] KurztextChoice { get; set; }
        public KurztextChoiceTypes[] KurztextChoiceType;
    }
}
