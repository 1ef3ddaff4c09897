/*
 * Maps a GAEB XML address onto properties for XmlSerializer, where each XmlElement name is the
 * element matched in the file and code works with the German property names. ILN and CtlgAssign
 * elements may appear in any mix and order; they are gathered into one array, with a parallel
 * array recording which element each entry came from.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
	public class Adresse
	{
		[XmlElement("Name1")]
		public string Name1 { get; set; }
		[XmlElement("Name2")]
		public string Name2 { get; set; }
		[XmlElement("Name3")]
		public string Name3 { get; set; }
		[XmlElement("Name4")]
		public string Name4 { get; set; }
		[XmlElement("Street")]
		public string Straße { get; set; }
		[XmlElement("PCode")]
		public string PLZ { get; set; }
		[XmlElement("City")]
		public string Stadt { get; set; }
		[XmlElement("Country")]
		public string Land { get; set; }
		[XmlElement("Contact")]
		public string Ansprechpartner { get; set; }
		[XmlElement("Phone")]
		public string Telefonnummer { get; set; }
		[XmlElement("Fax")]
		public string Faxnummer { get; set; }
		[XmlElement("Email")]
		public string EmailAdresse { get; set; }
		[XmlElement("VATID")]
		public string UmsatzsteuerID { get; set; }
		[XmlElement("Bank")]
		public Bank Bank { get; set; }

		/// <summary>
		/// ItemTypes[i] names the element of AdressChoices[i], so both arrays must keep the same
		/// length and order.
		/// </summary>
		[XmlChoiceIdentifier("ItemTypes")]
		[XmlElement("CtlgAssign", typeof(KatalogZuordnung))]
		[XmlElement("ILN", typeof(string))]
		public object[] AdressChoices { get; set; }

		/// <summary>
		/// The member names must equal the element names ILN and CtlgAssign, since the serializer
		/// matches them by name.
		/// </summary>
		public enum AdressChoiceTypes
		{
			ILN,
			CtlgAssign
		}

		public AdressChoiceTypes[] ItemTypes;
	}
}
