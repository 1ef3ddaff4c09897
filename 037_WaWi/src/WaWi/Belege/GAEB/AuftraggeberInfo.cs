/*
 * Holds the client block of a GAEB file: an address, identifying numbers, country details and any
 * number of additional texts, each read through the given element name.
 */
using System.Xml.Serialization;
namespace WaWi.Belege.GAEB
{
	public class AuftraggeberInfo
	{

		[XmlElement("Address")]
		public Adresse Adresse { get; set; }
		[XmlElement("DPNo")]
		public string DVNummer { get; set; }
		[XmlElement("AwardNo")]
		public string Vergabenummer { get; set; }
		[XmlElement("AcctRecNo")]
		public string DebitorNummer { get; set; }
		[XmlElement("CntryType")]
		public string LandTyp { get; set; }
		[XmlElement("CntryName")]
		public string Land { get; set; }
		[XmlElement("AddText")]
		public Zusatztext[] Zusatztext { get; set; }
	}

}
