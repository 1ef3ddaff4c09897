/*
 * Holds one article of a product as XmlSerializer maps it: brand, article number, quantity and
 * unit, an outline text, and any number of AddText elements, each filling one array entry.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Artikel
    {
        [XmlElement("Brand")]
        public string Markenname { get; set; }
        [XmlElement("ArtNo")]
        public string Artikelnummer { get; set; }
        [XmlElement("Qty")]
        public decimal Menge { get; set; }
        [XmlElement("QU")]
        public string Mengeneinheit { get; set; }
        [XmlElement("ArtOutline")]
        public MLText ArtikelBeschreibung { get; set; }
        [XmlElement("AddText")]
        public Zusatztext[] Zusatztext { get; set; }
    }
}
