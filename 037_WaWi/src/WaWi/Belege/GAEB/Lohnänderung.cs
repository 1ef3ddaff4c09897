/*
 * Holds a wage-change clause: the reference wage label, a price reduction, a change rate and
 * references to a bill of quantities, lots, lot groups or items.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
	public class Lohnänderung
	{
		[XmlIgnore]
		public RefTypeChoices[] RefType;

		[XmlElement("LblRefWage")]
		public string MaßgebenderLohnBezeichnung { get; set; }
		[XmlElement("RedPriceComp")]
		public decimal Preisminderung { get; set; }
		/// <summary>
		/// RefLotNo, RefLotGrNo and RefItem all yield Positionsverweis, so only RefType tells which
		/// element an entry came from.
		/// </summary>
		[XmlChoiceIdentifier("RefType")]
		[XmlElement("RefBoQ", typeof(LeistungsverzeichnisVerweis))]
		[XmlElement("RefLotNo", typeof(Positionsverweis))]
		[XmlElement("RefLotGrNo", typeof(Positionsverweis))]
		[XmlElement("RefItem", typeof(Positionsverweis))]
		public object[] RefChoices { get; set; }
		[XmlElement("WgChangeRate")]
		public decimal Lohnänderungsfaktor { get; set; }
	}



	public class LeistungsverzeichnisVerweis
	{
		[XmlAttribute("IDRef")]
		public string RefID { get; set; }
	}
}
