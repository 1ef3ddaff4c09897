/*
 * Holds the construction-site block of a GAEB file: its address, site ID, site name and additional
 * texts.
 */
using System.Xml.Serialization;
namespace WaWi.Belege.GAEB
{
	public class AusführungsortInfo
	{

		[XmlElement("Address")]
		public Adresse Adresse { get; set; }
		[XmlElement("CnstSiteIDNo")]
		public string ID { get; set; }
		[XmlElement("CnstSiteName")]
		public string Name { get; set; }
		[XmlElement("AddText")]
		public Zusatztext[] Zusatztext { get; set; }
	}

}
