/*
 * Maps the file info header. The Version element is stored as text in VersionXML and exposed as a
 * System.Version through the ignored Version property.
 */
using System;
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{

    public class Info
    {
        /// <summary>
        /// Version in Textform. Deshalb kann nicht direkt die Klasse Version verwendet werden
        /// </summary>
        [XmlIgnore]
        public Version Version
        {
            get
            {
                // The text is parsed on every get. A null value, a non-numeric part or a single
                // number without a dot makes the Version constructor throw.
                return new Version(VersionXML);
            }
            set
            {
                VersionXML = value.ToString();
            }
        }

        [XmlElement("Version")]
        public string VersionXML { get; set; }

        [XmlElement("VersDate")]
        public DateTime VersionsDatum { get; set; }

        [XmlElement("Date")]
        public DateTime Erstellungsdatum { get; set; }

        [XmlElement("Time")]
        public DateTime Erstellungszeit { get; set; }

        [XmlElement("ProgSystem")]
        public string ProgrammSystem { get; set; }

        [XmlElement("ProgName")]
        public string ProgrammName { get; set; }

        [XmlElement("Certific")]
        public string Zertifikat { get; set; }
    }
}
