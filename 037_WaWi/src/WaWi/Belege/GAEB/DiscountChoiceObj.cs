/*
 * Holds one discount, either DiscountAmt or DiscountPcnt; both are decimal, so only
 * TotalsTmpChoiceType tells them apart.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class DiscountChoiceObj
    {
        [XmlElement("DiscountAmt", typeof(decimal))]
        [XmlElement("DiscountPcnt", typeof(decimal))]
        [XmlChoiceIdentifier("TotalsTmpChoiceType")]
        public object DiscountChoice { get; set; }

        public TotalsTmpChoiceTypes TotalsTmpChoiceType;
    }
}
