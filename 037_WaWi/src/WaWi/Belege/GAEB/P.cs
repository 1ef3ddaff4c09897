/*
 * Models the HTML-like markup that GAEB uses inside text fields: paragraphs, spans, divs, lists,
 * tables and images. Each is mapped element by element for XmlSerializer, and attributes such as
 * style are kept as raw strings. Mixed content in div and li goes into an object array, with a
 * parallel HTMLChoiceType array telling which element each entry was. The text of paragraph spans
 * is what GAEBXMLData2_84 joins into plain description text.
 */
using System;

using System.Collections.Generic;

using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
	public class P
	{
		[XmlAttribute(AttributeName = "style")]
		public string Style { get; set; }
		/// <summary>
		/// Each span child becomes one list entry, in document order.
		/// </summary>
		[XmlElement("span")]
		public List<Span> Spans { get; set; }
	}

	public class Span
	{
		[XmlAttribute(AttributeName = "style")]
		public string Style { get; set; }
		/// <summary>
		/// Receives the text content of the span; child elements of a span are not mapped.
		/// </summary>
		[XmlText]
		public string Text { get; set; }
	}

	public class Div
	{
		[XmlIgnore]
		public HTMLChoiceType[] ItemTypes;

		/// <summary>
		/// A br maps to a string of its text content, while ItemTypes marks it as br;
		/// HTMLChoiceType needs members named span and br.
		/// </summary>
		[XmlChoiceIdentifier("ItemTypes")]
		[XmlElement(Type = typeof(Span), ElementName = "span")]
		[XmlElement(Type = typeof(string), ElementName = "br")]
		public object[] DivChoices { get; set; }
	}

	public class OL
	{
		[XmlAttribute(AttributeName = "class")]
		public string Class { get; set; }
		[XmlAttribute(AttributeName = "style")]
		public string Style { get; set; }
		/// <summary>
		/// Kept as text, so a start number is neither checked nor parsed.
		/// </summary>
		[XmlAttribute(AttributeName = "start")]
		public string Start { get; set; }
		[XmlElement(Type = typeof(LI), ElementName = "li")]
		public LI[] ListItems { get; set; }
	}

	public class UL
	{
		[XmlAttribute(AttributeName = "class")]
		public string Class { get; set; }
		[XmlAttribute(AttributeName = "style")]
		public string Style { get; set; }
		[XmlElement(Type = typeof(LI), ElementName = "li")]
		public LI[] ListItems { get; set; }
	}

	public class LI
	{
		[XmlIgnore]
		public HTMLChoiceType[] ItemTypes;

		/// <summary>
		/// HTMLChoiceType members must be named after these six elements for the serializer to
		/// match them, and LIChoiceTypes[i] pairs with ItemTypes[i].
		/// </summary>
		[XmlChoiceIdentifier("ItemTypes")]
		[XmlElement(Type = typeof(P), ElementName = "p")]
		[XmlElement(Type = typeof(Div), ElementName = "div")]
		[XmlElement(Type = typeof(Span), ElementName = "span")]
		[XmlElement(Type = typeof(UL), ElementName = "ul")]
		[XmlElement(Type = typeof(OL), ElementName = "ol")]
		[XmlElement(Type = typeof(string), ElementName = "br")]
		public object[] LIChoiceTypes;
	}

	public class Table2
	{
		/// <summary>
		/// Each tr element becomes one row entry.
		/// </summary>
		[XmlElement("tr")]
		public TableRow[] TableRows { get; set; }
		[XmlAttribute(AttributeName = "class")]
		public string Class { get; set; }
		[XmlAttribute(AttributeName = "style")]
		public string Style { get; set; }
		[XmlAttribute(AttributeName = "align")]
		public string Align { get; set; }
		[XmlAttribute(AttributeName = "border")]
		public string Border { get; set; }
		[XmlAttribute(AttributeName = "cellpadding")]
		public string Cellpadding { get; set; }
		[XmlAttribute(AttributeName = "frame")]
		public string Frame { get; set; }
		[XmlAttribute(AttributeName = "height")]
		public string Height { get; set; }
		[XmlAttribute(AttributeName = "width")]
		public string Width { get; set; }
		[XmlAttribute(AttributeName = "org")]
		public string Origin { get; set; }
	}

	/// <summary>
	/// th and td hold the text of each cell of the row, one entry per cell.
	/// </summary>
	public class TableRow
	{
		/// <summary>
		/// th and td are collected into separate arrays, so the order of header and data cells
		/// within one row is lost.
		/// </summary>
		[XmlElement("th")]
		public string[] TableHeight { get; set; }
		[XmlElement("td")]
		public string[] TableD { get; set; }
		[XmlAttribute(AttributeName = "class")]
		public string Class { get; set; }
		[XmlAttribute(AttributeName = "style")]
		public string Style { get; set; }
		[XmlAttribute(AttributeName = "align")]
		public string Align { get; set; }
		[XmlAttribute(AttributeName = "valign")]
		public string VerticalAlign { get; set; }
	}

	public class Image
	{
		/// <summary>
		/// Receives the text content of the image element as one string, which is not decoded here.
		/// </summary>
		[XmlText]
		public string Value { get; set; }
		[XmlAttribute(AttributeName = "align")]
		public string Align { get; set; }
		[XmlAttribute(AttributeName = "border")]
		public string Border { get; set; }
		[XmlAttribute(AttributeName = "hspace")]
		public string HSpace { get; set; }
		[XmlAttribute(AttributeName = "vspace")]
		public string VSpace { get; set; }
		[XmlAttribute(AttributeName = "width")]
		public string Width { get; set; }
		[XmlAttribute(AttributeName = "Type")]
		public string Type { get; set; }
		[XmlAttribute(AttributeName = "Name")]
		public string Name { get; set; }
		/// <summary>
		/// The Encoding attribute is stored in this property.
		/// </summary>
		[XmlAttribute(AttributeName = "Encoding")]
		public string MyProperty { get; set; }
	}
}
