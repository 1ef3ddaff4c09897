/*
 * Holds one cash discount: a percentage plus either a number of days or a fixed date, with
 * SkontoType telling which one is present.
 */
using System;
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
	public class Skonto
	{
		[XmlChoiceIdentifier("SkontoType")]
		[XmlElement("CashDiscDays", typeof(DiscountTage))]
		[XmlElement("CashDiscDate", typeof(DateTime))]
		public object SkontoChoice { get; set; }
		public SkontoChoiceTypes SkontoType;
		public decimal Prozent { get; set; }
	}

    public class DiscountTage
    {
		[XmlAttribute(AttributeName = "TypeOfDays")]
		public string TypeOfDays { get; set; }
		/// <summary>
		/// Read from the Days attribute; a negative or non-numeric value makes deserialization
		/// fail.
		/// </summary>
		[XmlAttribute(AttributeName = "Days")]
		public uint AnzahlTage { get; set; }
	}
}
