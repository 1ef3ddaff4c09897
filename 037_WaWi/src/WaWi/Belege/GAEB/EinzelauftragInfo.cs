/*
 * Holds the contact persons of a single order as plain text and the site location as MLText.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class EinzelauftragInfo
    {
		[XmlElement("InfoPerson")]
		public string InfoPerson { get; set; }
		[XmlElement("AttestPerson")]
		public string AttestPerson { get; set; }
		[XmlElement("CnstSiteLoc")]
		public MLText CnstSiteLoc { get; set; }
	}
}
