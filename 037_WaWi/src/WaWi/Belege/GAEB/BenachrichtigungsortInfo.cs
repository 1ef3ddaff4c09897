/*
 * Holds the notification-site block of a GAEB file: its address, ID, name and additional texts.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
	public class BenachrichtigungsortInfo
	{

		[XmlElement("Address")]
		public Adresse Adresse { get; set; }
		[XmlElement("NotifSiteIDNo")]
		public string ID { get; set; }
		[XmlElement("NotifSiteName")]
		public string Name { get; set; }
		[XmlElement("AddText")]
		public Zusatztext[] Zusatztext { get; set; }
	}
}
