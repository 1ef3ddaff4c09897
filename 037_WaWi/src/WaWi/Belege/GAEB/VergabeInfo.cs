/*
 * Holds the award data of a GAEB file: the bill-of-quantities ID, currency, bid and opening dates,
 * execution period, and contract, acceptance and warranty details. It also holds guarantee
 * percentages, change orders, maintenance and framework-agreement data, cash discounts and
 * catalogue assignments.
 */
using System;

using System.Xml.Serialization;
namespace WaWi.Belege.GAEB
{
    public class VergabeInfo
    {
		[XmlElement("BoQID")]
		public string ID { get; set; }
		[XmlElement("Cat")]
		public string Cat { get; set; }
		[XmlElement("SpecialType")]
		public string SpecialType { get; set; }
		[XmlElement("Cur")]
		public string WährungKurz { get; set; }
		[XmlElement("CurLbl")]
		public string WährungLang { get; set; }
		/// <summary>
		/// Value-type members stay at their defaults when their element is absent:
		/// DateTime.MinValue for dates, and zero for decimals and uints.
		/// </summary>
		[XmlElement("BidDate")]
		public DateTime BidDate { get; set; }
		[XmlElement("OpenDate")]
		public DateTime OpenDate { get; set; }
		[XmlElement("OpenTime")]
		public DateTime OpenTime { get; set; }
		[XmlElement("EvalEnd")]
		public DateTime EvalEnd { get; set; }
		[XmlElement("SubmLoc")]
		public string Abgabeort { get; set; }
		[XmlElement("CnstStart")]
		public DateTime AusführungszeitStart { get; set; }
		[XmlElement("CnstEnd")]
		public DateTime AusführungszeitEnde { get; set; }
		[XmlElement("ContrNo")]
		public string Auftragsnummer { get; set; }
		[XmlElement("ContrDate")]
		public DateTime Auftragsdatum { get; set; }
		[XmlElement("AcceptType")]
		public string AbnahmeArt { get; set; }
		/// <summary>
		/// Kept as text, unlike the other dates, so its format is not checked.
		/// </summary>
		[XmlElement("AcceptDate")]
		public string AbnahmeDatum { get; set; }
		[XmlElement("WarrDur")]
		public uint Gewährleistungsdauer { get; set; }
		[XmlElement("WarrUnit")]
		public string GewährleistungEinheit { get; set; }
		[XmlElement("WarrEnd")]
		public DateTime GewährleistungEnde { get; set; }
		[XmlElement("PerformPcnt")]
		public decimal Ausführungsbürgschaft { get; set; }
		[XmlElement("WarrantPcnt")]
		public decimal Gewährleistungsbürgschaft { get; set; }

		/// <summary>
		/// Each COInfo element adds one entry, one per change order.
		/// </summary>
		[XmlElement("COInfo")]
		public NachtragsInfo[] NachtragsInfo { get; set; }
		[XmlElement("MaintInfo")]
		public InstandhaltungsInfo InstandhaltungsInfo { get; set; }
		[XmlElement("MastAgrInfo")]
		public RahmenvertragsInfo RahmenvertragsInfo { get; set; }

		/// <summary>
		/// The element name CashDiscount must match the file exactly, or the discounts are never
		/// read.
		/// </summary>
		[XmlElement("CashDiscount")]
		public Skonto[] Skonto { get; set; }
		/// <summary>
		/// Each CtlgAssign element adds one catalogue assignment.
		/// </summary>
		[XmlElement("CtlgAssign")]
		public KatalogZuordnung[] KatalogZuordnung { get; set; }
	}
}
