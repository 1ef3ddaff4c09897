/*
 * With no XmlElement attributes, XmlSerializer maps each property to an element of the same name.
 */
namespace WaWi.Belege.GAEB
{
	public class BedarfsträgerInfo
	{
		public string Adresse { get; set; }
		public string RequestNo { get; set; }
		public string RequestName { get; set; }
		public Zusatztext[] Zusatztext { get; set; }
	}
}
