/*
 * Holds the framework-agreement block of an award: labels, number, start and either a duration or
 * an end date, contract values, a value code and the address of the awarding agency. The raw
 * BidUpDown text is also exposed as a yes/no flag.
 */
using System;
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
	public class RahmenvertragsInfo
	{
		public RahmenvertragChoiceTypes[] RahmenvertragType;

		[XmlIgnore]
		public bool IsAufAbgebot
		{
			get
			{
				// Only "yes" in any letter case counts, so "Yes" gives true while null, empty,
				// "no" or "true" give false.
				return !String.IsNullOrEmpty(IsAufAbgebotXML) && IsAufAbgebotXML.ToLower() == "yes";
			}
		}

		[XmlElement("BidUpDown")]
		public string IsAufAbgebotXML { get; set; }
		[XmlElement("MastAgrLbl")]
		public MLText BauleistungBezeichnung { get; set; }
		[XmlElement("MastAgrNo")]
		public string Maßnahmennummer { get; set; }
		[XmlElement("Descrip")]
		public FText Beschreibung { get; set; }
		[XmlElement("MastAgrBeg")]
		public DateTime Rahmenvertragsbeginn { get; set; }
		/// <summary>
		/// A duration is read as uint and an end date as DateTime, and RahmenvertragType records
		/// which one each entry is.
		/// </summary>
		[XmlChoiceIdentifier("RahmenvertragType")]
		[XmlElement("MastAgrDur", typeof(uint))]
		[XmlElement("MastAgrEnd", typeof(DateTime))]
		public object[] RahmenvertragChoice { get; set; }
		/// <summary>
		/// Without an XmlElement attribute, this reads an element named Vertragsabschlussdatum.
		/// </summary>
		public DateTime Vertragsabschlussdatum { get; set; }
		[XmlElement("MastAgrVers")]
		public string Vertragsversion { get; set; }
		[XmlElement("TotContrVal")]
		public decimal AuftragsGesamtwert { get; set; }
		[XmlElement("MinContrVal")]
		public decimal VertragsMindestwert { get; set; }
		[XmlElement("MonContrAwd")]
		public decimal AuftragsMindestzuschlag { get; set; }
		[XmlElement("MaxContrVal")]
		public decimal AuftragsMaximalwert { get; set; }
		[XmlElement("ContrValCode")]
		public Auftragswertschlüssel Auftragswertschlüssel { get; set; }
		[XmlElement("AwardAgencyAdr")]
		public Adresse VergabestelleAdresse { get; set; }
		[XmlElement("CostRepsonsible")]
		public MLText Bedarfsträger { get; set; }
	}



	public class Auftragswertschlüssel
	{
		[XmlElement("Percent")]
		public decimal Prozent { get; set; }
		[XmlElement("Number")]
		public string Number { get; set; }
	}
}
