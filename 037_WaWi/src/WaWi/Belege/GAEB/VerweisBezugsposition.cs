/*
 * Holds only an IDRef attribute pointing at the ID of a referenced item.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class VerweisBezugsposition
    {
        [XmlAttribute("IDRef")]
        public string ID { get; set; }
    }
}
