/*
 * Maps a text complement: identifying attributes kept as strings, a caption, a value element that
 * is either ComplBodyDec or ComplBodyInt, a text body, a tail and catalogue assignments.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Textergänzung
    {
        [XmlAttribute("ID")]
        public string ID { get; set; }
        [XmlAttribute("MarkLbl")]
        public string MarkLbl { get; set; }
        [XmlAttribute("Kind")]
        public string Kind { get; set; }
        /// <summary>
        /// Empty is kept as the raw attribute string; nothing here turns it into a bool.
        /// </summary>
        [XmlAttribute("Empty")]
        public string Empty { get; set; }
        [XmlAttribute("ArtChrIdent")]
        public string ArtChrIdent { get; set; }
        [XmlElement("ComplCaption")]
        public MLText TextergänzungAnfang { get; set; }
        /// <summary>
        /// TextergänzungChoiceType records whether ComplBodyDec or ComplBodyInt was read; when
        /// neither is present, TextComplementChoice stays null.
        /// </summary>
        [XmlChoiceIdentifier("TextergänzungChoiceType")]
        [XmlElement("ComplBodyDec", typeof(ComplBodyDec))]
        [XmlElement("ComplBodyInt", typeof(ComplBodyInt))]
        public object TextComplementChoice { get; set; }
        public TextergänzungChoiceTypes TextergänzungChoiceType;
        [XmlElement("ComplBody")]
        public MLText TextergänzungHauptteil { get; set; }
        [XmlElement("ComplTail")]
        public MLText TextergänzungSchluss { get; set; }
        /// <summary>
        /// A public field mapped to repeated CtlgAssign elements.
        /// </summary>
        [XmlElement("CtlgAssign")]
        public KatalogZuordnung[] KatalogZuordnung;
    }
}
