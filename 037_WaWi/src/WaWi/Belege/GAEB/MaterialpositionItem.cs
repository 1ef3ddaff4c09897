/*
 * Maps a material item: ID, RNoPart and RNoIndex attributes, the predicted total, a description,
 * an up or down bid percentage and catalogue assignments, with absent decimal elements reading as
 * 0.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class MaterialpositionItem
    {
        [XmlAttribute("ID")]
        public string ID { get; set; }
        [XmlAttribute("RNoPart")]
        public string TeilOZ { get; set; }
        [XmlAttribute("RNoIndex")]
        public string TeilOZIndex { get; set; }
        [XmlElement("PredIT")]
        public decimal VorraussichtlicherGesamtbetrag { get; set; }
        [XmlElement("Description")]
        public Beschreibung Beschreibung { get; set; }
        [XmlElement("BidUpDownPct")]
        public decimal Auf_Abgebot { get; set; }
        [XmlElement("CtlgAssign")]
        public KatalogZuordnung[] KatalogZuordnung { get; set; }
    }
}
