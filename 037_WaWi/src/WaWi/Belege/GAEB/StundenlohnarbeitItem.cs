/*
 * Maps an hour-work item: a MarkupIt flag, quantity and predicted quantity, unit, unit price,
 * total, description and catalogue assignments.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class StundenlohnarbeitItem
    {
        /// <summary>
        /// True only when MarkupIt equals "yes" in any letter case; null, empty or "no" give false.
        /// </summary>
        [XmlIgnore()]
        public bool IsZuBezuschlagen
        {
            get { return !string.IsNullOrEmpty(IsZuBezuschlagenXML) && IsZuBezuschlagenXML.ToLower() == "yes"; }
        }
        [XmlElement("MarkupIt")]
        public string IsZuBezuschlagenXML { get; set; }
        [XmlElement("Qty")]
        public decimal Menge { get; set; }
        [XmlElement("PredQty")]
        public decimal VorraussichtlicheMenge { get; set; }
        [XmlElement("QU")]
        public string Mengeneinheit { get; set; }
        /// <summary>
        /// UP and IT are read as given; IT is not recomputed as Menge times Einheitspreis.
        /// </summary>
        [XmlElement("UP")]
        public decimal Einheitspreis { get; set; }
        [XmlElement("IT")]
        public decimal GesamtbetragMitNachlass { get; set; }
        [XmlElement("Description")]
        public Beschreibung Beschreibung { get; set; }
        [XmlElement("CtlgAssign")]
        public KatalogZuordnung[] KatalogZuordnung { get; set; }
    }
}
