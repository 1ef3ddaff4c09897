/*
 * Holds the bank details of an address; each value, including IBAN and BIC, is kept as the raw
 * element text without checks.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Bank
    {
		[XmlElement("LblBank")]
		public string Name { get; set; }
		[XmlElement("BRNo")]
		public string Bankleitzahl { get; set; }
		[XmlElement("AcctNo")]
		public string Kontonummer { get; set; }
		[XmlElement("BIC")]
		public string BIC { get; set; }
		[XmlElement("IBAN")]
		public string IBAN { get; set; }

	}
}
