using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    /// <summary>
    /// Leistungsverzeichnis
    /// Gesamtes Leistungsverzeichnis inkl. Preise und Mengen
    /// </summary>
    public class Leistungsverzeichnis
    {
        /// <summary>
        /// Angabe einer Identifikation für das BoQ
        /// (BoQ-Identifikation)
        /// </summary>
        [XmlAttribute("ID")]
        public string ID { get; set; }

        /// <summary>
        /// Header of the bill of quantities with its structure, price components and totals.
        /// </summary>
        [XmlElement("BoQInfo")]
        public LVInfo LVInfo { get; set; }

        /// <summary>
        /// alle Texte, Vordersätze, LV-Positionen, Stundenlohnarbeiten, Materiallisten, Vergabeeinheiten usw., die Bestandteil des Leistungsverzeichnisses sind
        /// Teilliste mit: Sätzen, Leistungsbeschreibungen, LV-Gruppen, LV-Positionen, Stundenlohnarbeiten, Zulagepositionen und weiteren LV-Elementen
        /// allgemeine Überschrift für den Hauptteil, ggf. entspricht sie der Bezeichnung der obersten Ebene
        /// Langtext darf nicht verwendet werden. Falls in diesem Feld doch Informationen enthalten sind, sollten keine Nachrichten mit diesen Daten an GAEB Online geschickt werden, da die Weiterverarbeitung der Daten in der GAEB Online-Plattform nun einmal aufgrund der DTD nicht möglich ist.
        /// </summary>
        [XmlElement("BoQBody")]
        public LVHauptteil Hauptteil { get; set; }

        /// <summary>
        /// LV Gruppe mit ggf. Vergabelosen, ggf. Stundenlohnarbeiten etc.
        /// </summary>
        [XmlElement("LotGrp")]
        public Losgruppe[] Losgruppen { get; set; }
    }
}
