/*
 * Maps an item list. Its Item, MarkupItem, PerfDescr, MastAgrItems and Remark children land in
 * ItemChoice in document order, and ItemChoiceType names the element at each index. Items keeps
 * only the Item2 entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using WindowsControlLibrary;

namespace WaWi.Belege.GAEB
{
    /// <summary>
    /// Teilliste mit: Sätzen, LV-Positionen, Stundenlohnarbeiten, Zulagepositionen,  NV-Positionen.
    /// </summary>
    public class Itemlist
    {
        [XmlElement("Item", typeof(Item2))]
        [XmlElement("MarkupItem", typeof(MarkupItem))]
        [XmlElement("PerfDescr", typeof(BeschreibungAusführung))]
        [XmlElement("MastAgrItems", typeof(RahmenvertragItem))]
        [XmlElement("Remark", typeof(Remark))]
        [XmlChoiceIdentifier("ItemChoiceType")]
        public object[] ItemChoice { get; set; }

        public ItemChoiceTypes[] ItemChoiceType { get; set; }

        [XmlIgnore]
        public List<Item2> Items
        {
            get
            {
                // Items builds a new list on each get and returns an empty list rather than null
                // when no children were read.
                if (ItemChoice == null) { return new List<Item2>(); }
                return ItemChoice.Where(choice => choice is Item2).Cast<Item2>().ToList();
            }
        }
    }
}
