/*
 * Defines rich-text containers for XmlSerializer. Each class keeps its child elements in one
 * object array in document order, with a parallel ItemTypes enum array naming the element of each
 * entry. The classes differ in which HTML-like elements they accept, and MLText and MLTextKurz
 * also carry style and textWidth attributes. Zusatztext pairs a short MLText with a detailed
 * FText.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
	public class Zusatztext
	{
        [XmlElement("OutlineAddText")]
        public MLText OutlineAddText { get; set; }

        [XmlElement("DetailAddText")]
        public FText DetailAddText { get; set; }   
    }

    public class FText
    {
        /// <summary>
        /// This array needs one entry per element of OutlineTextChoices at the same index, and it
        /// must be set before writing.
        /// </summary>
        [XmlIgnore]
        public HTMLChoiceType[] ItemTypes;

        [XmlChoiceIdentifier("ItemTypes")]
        [XmlElement("br", typeof(string), DataType = "string")]
        [XmlElement("div", typeof(Div))]
        [XmlElement("p", typeof(P))]
        [XmlElement("span", typeof(Span))]
        public object[] OutlineTextChoices { get; set; }
    }

    public class FTextTC
    {
        [XmlIgnore]
        public HTMLChoiceType[] ItemTypes;

        /// <summary>
        /// br and page both map to string, so only ItemTypes tells them apart.
        /// </summary>
        [XmlChoiceIdentifier("ItemTypes")]
        [XmlElement("br", typeof(string), DataType = "string")]
        [XmlElement("div", typeof(Div))]
        [XmlElement("Image", typeof(Image))]
        [XmlElement("page", typeof(string), DataType = "string")]
        [XmlElement("p", typeof(P))]
        [XmlElement("span", typeof(Span))]
        [XmlElement("table", typeof(Table2[]))]
        [XmlElement("TextComplement", typeof(Textergänzung))]
        [XmlElement("ul", typeof(UL[]))]
        [XmlElement("ol", typeof(OL[]))]
        public object[] OutlineTextChoices { get; set; }
    }

    /// <summary>
    /// As in FText, ItemTypes has XmlIgnore here, so the serializer uses it only to name the
    /// choice elements.
    /// </summary>
    public class MLText
    {
        [XmlIgnore]
        public HTMLChoiceType[] ItemTypes;

        [System.Xml.Serialization.XmlAttribute("style")]
        public string Style { get; set; }

        /// <summary>
        /// TextWidth is an int, so an absent textWidth attribute reads as 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("textWidth")]
        public int TextWidth { get; set; }

        [XmlChoiceIdentifier("ItemTypes")]
        [XmlElement("br", typeof(string), DataType = "string")]
        [XmlElement("div", typeof(Div))]
        [XmlElement("Image", typeof(Image))]
        [XmlElement("page", typeof(string), DataType = "string")]
        [XmlElement("p", typeof(P))]
        [XmlElement("span", typeof(Span))]
        [XmlElement("table", typeof(Table2))]
        [XmlElement("ul", typeof(UL))]
        [XmlElement("ol", typeof(OL))]
        public object[] DetailTextChoices { get; set; }
    }

    public class MLTextKurz
    {
        [XmlIgnore]
        public HTMLChoiceType[] ItemTypes;

        [System.Xml.Serialization.XmlAttribute("style")]
        public string Style { get; set; }

        [System.Xml.Serialization.XmlAttribute("textWidth")]
        public int TextWidth { get; set; }

        /// <summary>
        /// MLTextKurz accepts only br and span children, the smallest set of the four classes.
        /// </summary>
        [XmlChoiceIdentifier("ItemTypes")]
        [XmlElement("br", typeof(string), DataType = "string")]
        [XmlElement("span", typeof(Span))]
        public object[] DetailTextChoices { get; set; }
    }
}
