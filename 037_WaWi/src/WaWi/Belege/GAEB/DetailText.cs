/*
 * Maps a detail text whose body is an ordered mix of Text, TextComplement and attachment elements.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class DetailText
    {
        [XmlAttribute("style")]
        public string AttributStyle { get; set; }
        [XmlElement("Style")]
        public string Style { get; set; }
        /// <summary>
        /// Entry i of DetailTextChoiceType names the element behind object i, so the two arrays
        /// must stay the same length.
        /// </summary>
        [XmlChoiceIdentifier("DetailTextChoiceType")]
        [XmlElement("Text", typeof(FText))]
        [XmlElement("TextComplement", typeof(Textergänzung[]))]
        [XmlElement("attachment", typeof(string[]))]
        public object[] DetailTextChoice { get; set; }
        public DetailTextChoiceTypes[] DetailTextChoiceType;
    }
}
