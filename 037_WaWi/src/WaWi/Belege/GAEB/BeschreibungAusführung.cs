/*
 * Extends the description element with repeated CtlgAssign catalogue assignments held as an array.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class BeschreibungAusführung : Beschreibung
    {
        [XmlElement("CtlgAssign")]
        public KatalogZuordnung[] KatalogZuordnung { get; set; }
    }
}
