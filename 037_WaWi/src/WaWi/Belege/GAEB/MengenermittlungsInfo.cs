using System;
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    /// <summary>
    /// Verfahrensbeschreibung zur Mengenermittlung
    /// Erschließt dem AN nachvollziehbar die Ermittlung der Mengeninformation bzw. der Kalkulationsansätze.
    /// </summary>
    public class MengenermittlungsInfo
    {
        [XmlAttribute("ID")]
        public string ID { get; set; }

        /// <summary>
        /// z. B. Ausmaß auf Grundlage des Ausführungsplans/Wand- u. Deckenaufmaß auf der Grundlage von Bodenaufmaß
        /// </summary>
        [XmlElement("MethodDescription")]
        public string Verfahrensbeschreibung { get; set; }

        /// <summary>
        /// gekürzte Info zur ausgeschriebenen Leistung
        /// </summary>
        [XmlElement("OrdDescr")]
        public string AuftragsBeschreibung { get; set; }

        /// <summary>
        /// z. B. Neubau - Bürokomplex 37 GA 55 Euro/m² (dEh: auch in der Fassung 3.2 noch obligatorisch; ist alternativ ein Verweis auf das Allgemeine Bauwerksdatenmodell bzw. Building Object Model (BOM) möglich?)
        /// </summary>
        [XmlElement("ProjDescr")]
        public string ProjektBeschreibung { get; set; }

        /// <summary>
        /// Not nullable: if the element is missing, the value is DateTime.MinValue, and that value
        /// is written again when exporting.
        /// </summary>
        [XmlElement("ServiceProvisionStartDate")]
        public DateTime ServiceProvisionStartDate { get; set; }

        /// <summary>
        /// Same as the start date: if missing, the value is DateTime.MinValue and is written again
        /// on export.
        /// </summary>
        [XmlElement("ServiceProvisionEndDate")]
        public DateTime ServiceProvisionEndDate { get; set; }

        /// <summary>
        /// Ersteller der Leistungsbeschreibung = Auftraggeber
        /// </summary>
        [XmlElement("Creator")]
        public Adresse Creator { get; set; }

        /// <summary>
        /// "eigentlicher" Bearbeiter der Leistungsbeschreibung, i.d.R. Planer
        /// </summary>
        [XmlElement("Profiler")]
        public Adresse Profiler { get; set; }

        /// <summary>
        /// Each repeated element becomes one array entry; the array is null if there are none.
        /// </summary>
        [XmlElement("CtlgAssign")]
        public KatalogZuordnung[] KatalogZuordnung { get; set; }
    }
}
