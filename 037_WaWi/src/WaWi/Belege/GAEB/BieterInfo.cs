/*
 * Holds the bidder block of a GAEB file: an address, identifying numbers, country, sector,
 * preference and service type, all kept as raw text, plus membership data read from InsAs and
 * additional texts. Unlike the client block, it carries a creditor number from AcctsPayNo and a
 * bidder number.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class BieterInfo
    {
		[XmlElement("Address")]
		public Adresse Adresse { get; set; }
		[XmlElement("DPNo")]
		public string DVNummer { get; set; }
		[XmlElement("AwardNo")]
		public string Vergabenummer { get; set; }
		[XmlElement("AcctsPayNo")]
		public string KreditorNummer { get; set; }
		[XmlElement("BidderNo")]
		public string BieterNummer { get; set; }
		[XmlElement("CntryType")]
		public string LandTyp { get; set; }
		[XmlElement("CntryName")]
		public string Land { get; set; }
		[XmlElement("SectorType")]
		public string Branche { get; set; }
		[XmlElement("PrefBidType")]
		public string BevorzugterBewerber { get; set; }
		[XmlElement("SCType")]
		public string Leistungsart { get; set; }
		[XmlElement("InsAs")]
		public BerufsgenossenschaftInfo BerufsgenossenschaftInfo { get; set; }
		[XmlElement("AddText")]
		public Zusatztext[] Zusatztext { get; set; }
    }
}
