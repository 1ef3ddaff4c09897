using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    /// <summary>
    /// Cost type with a key, a short description, a unit and a surcharge.
    /// </summary>
    public class Kostenart
    {
        /// <summary>
        ///  K Kostenart
        ///- Kurzversion der Tabelle zur Erfassung der Zeit-Lohnarbeiten in Deutschland
        ///- Komplette Tabelle zur Erfassung der Zeit-Lohnarbeiten in Deutschland
        ///- Kurzversion der Tabelle zur Erfassung der Zeit-Lohnarbeiten in Österreich
        ///- Komplette Tabelle zur Erfassung der Dienst- und Zeit-Lohnarbeiten in Österreich
        /// </summary>
        [XmlAttribute("Key")]
        public string Value { get; set; }

        public MLTextKurz Beschreibung { get; set; }

        public string Einheit { get; set; }

        /// <summary>
        /// A missing element is read as 0.
        /// </summary>
        public decimal Zuschlag { get; set; }
    }
}
