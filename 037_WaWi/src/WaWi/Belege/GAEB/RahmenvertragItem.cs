/*
 * Holds an ordered mix of hour, material and markup items in one object array.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class RahmenvertragItem
    {
        /// <summary>
        /// MarkupItemOWN and MarkupItemCTR both map to Zuschlagsposition, so only the matching
        /// entry of RahmenvertragItemChoiceType tells them apart.
        /// </summary>
        [XmlChoiceIdentifier("RahmenvertragItemChoiceType")]
        [XmlElement("HourItem", typeof(StundenlohnarbeitItem))]
        [XmlElement("MaterialItem", typeof(MaterialpositionItem))]
        [XmlElement("MarkupItemOWN", typeof(Zuschlagsposition))]
        [XmlElement("MarkupItemCTR", typeof(Zuschlagsposition))]
        public object[] RahmenvertragItemChoice { get; set; }
        public RahmenvertragItemChoiceTypes[] RahmenvertragItemChoiceType;
    }
}
