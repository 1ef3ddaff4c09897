/*
 * Groups an address, any number of additional texts and the product's articles, each repeated
 * element filling one array entry.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Produkt
    {
        [XmlElement("Address")]
        public Adresse Address { get; set; }
        [XmlElement("AddText")]
        public Zusatztext[] AddText { get; set; }
        [XmlElement("Article")]
        public Artikel[] Artikel { get; set; }
    }
}
