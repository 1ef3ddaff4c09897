/*
 * Models a description element for XmlSerializer with two single-value choices: STLChoice carries
 * an STLBBau element, and TextChoice carries either a CompleteText or an OutlineText element.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Beschreibung
    {
        /// <summary>
        /// On reading, the serializer fills this field to record which element STLChoice came from;
        /// on writing, it reads the field to pick the element name.
        /// </summary>
        [XmlIgnore]
        public STLChoiceTypes STLChoiceType;

        [XmlIgnore]
        public TextChoiceTypes TextChoiceType;

        /// <summary>
        /// interne Beschreibungsreferenz (aus PerfDescrID und Nummer gebildet)
        /// z. B. BID="I1.0.1"
        /// </summary>
        [XmlAttribute("ID")]
        public string ID { get; set; }

        [XmlChoiceIdentifier("STLChoiceType")]
        [XmlElement("STLBBau", typeof(STLBBau))]
        public object STLChoice { get; set; }

        [XmlChoiceIdentifier("TextChoiceType")]
        [XmlElement("CompleteText", typeof(CompleteText))]
        [XmlElement("OutlineText", typeof(OutlineText))]
        public object TextChoice { get; set; }

        [XmlElement("WICNo")]
        public string Katalognummer { get; set; }

        [XmlElement("SubmissionComment")]
        public MLText SubmissionComment { get; set; }
    }
}
