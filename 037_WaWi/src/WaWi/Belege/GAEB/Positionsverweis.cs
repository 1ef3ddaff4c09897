/*
 * Holds the IDRef attribute of a reference element, that is, the ID of the part it points to.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
	public class Positionsverweis
	{
		[XmlAttribute(AttributeName = "IDRef")]
		public string Ref { get; set; }
	}
}
