/*
 * Maps a markup item between XML and objects. Yes/no elements are kept as strings and read through
 * bool properties that are true only for "yes" in any letter case. The rest are plain strings,
 * numbers and nested references taken from the XML as they stand.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class MarkupItem
    {
        [XmlElement("Provis")]
        public string Bedarfsprovision { get; set; }
        /// <summary>
        /// Null or empty ProvisAccpt gives false, as does any text other than "yes"; "Yes" gives
        /// true.
        /// </summary>
        [XmlIgnore()]
        public bool IsKennzeichenBedarfsprovisionBeauftragt
        {
            get
            {
                return !string.IsNullOrEmpty(IsKennzeichenBedarfsprovisionBeauftragtXML)
                       && IsKennzeichenBedarfsprovisionBeauftragtXML.ToLower() == "yes";
            }
        }
        [XmlElement("ProvisAccpt")]
        public string IsKennzeichenBedarfsprovisionBeauftragtXML { get; set; }
        [XmlIgnore()]
        public bool EnfälltKennzeichen
        {
            get
            {
                return !string.IsNullOrEmpty(EnfälltKennzeichenXML)
                       && EnfälltKennzeichenXML.ToLower() == "yes";
            }
        }
        [XmlElement("NotAppl")]
        public string EnfälltKennzeichenXML { get; set; }
        /// <summary>
        /// Has no XmlIgnore, but as a get-only bool it is skipped by XmlSerializer, so only
        /// KennzeichenStundenlohnarbeitenXML is read and written.
        /// </summary>
        public bool KennzeichenStundenlohnarbeiten
        {
            get { return !string.IsNullOrEmpty(KennzeichenStundenlohnarbeitenXML) && KennzeichenStundenlohnarbeitenXML.ToLower() == "yes"; }
        }
        /// <summary>
        /// HourIt is a yes/no string here, while Item2 maps the same element name to a nested
        /// StundenlohnarbeitItem.
        /// </summary>
        [XmlElement("HourIt")]
        public string KennzeichenStundenlohnarbeitenXML { get; set; }
        [XmlIgnore()]
        public bool SchwerpunktpositionKennzeichen
        {
            get { return !string.IsNullOrEmpty(SchwerpunktpositionKennzeichenXML) && SchwerpunktpositionKennzeichenXML.ToLower() == "yes"; }
        }
        [XmlElement("KeyIt")]
        public string SchwerpunktpositionKennzeichenXML { get; set; }
        [XmlElement("CONo")]
        public uint Nachtragsnummer { get; set; }
        [XmlElement("COStatus")]
        public string NachtragStatus { get; set; }
        /// <summary>
        /// RefDescr stays a raw string here, with no bool reader and no "ref" test as in Item2.
        /// </summary>
        [XmlElement("RefDescr")]
        public string KennzeichenBezugsbeschreibung { get; set; }
        /// <summary>
        /// RefRNo and RefPerfNo are two separate properties here, both VerweisBezugsposition,
        /// rather than one choice slot as in Item2.
        /// </summary>
        [XmlElement("RefRNo")]
        public VerweisBezugsposition VerweisBezugsposition { get; set; }
        [XmlElement("RefPerfNo")]
        public VerweisBezugsposition VerweisAusführungsbeschreibung { get; set; }
        [XmlElement("MarkupType")]
        public string Zuschlagsart { get; set; }
        [XmlElement("MarkupSubQty")]
        public TeilmengenZuschläge ZuschlagTeilmengen { get; set; }
        /// <summary>
        /// ITMarkup, Markup, DiscountPcnt and IT are independent decimals; none is computed from
        /// the others, and absent ones read as 0.
        /// </summary>
        [XmlElement("ITMarkup")]
        public decimal SummeGesamtbeträge { get; set; }
        [XmlElement("Markup")]
        public decimal Zuschlagsprozentsatz { get; set; }
        [XmlElement("DiscountPcnt")]
        public decimal ProzentualerNachlass { get; set; }
        [XmlElement("IT")]
        public decimal GesamtbetragMitNachlass { get; set; }
        [XmlElement("Description")]
        public string Textorganisation { get; set; }
        [XmlElement("CtlgAssign")]
        public KatalogZuordnung[] KatalogZuordnung { get; set; }
        [XmlElement("AlterBidStatus")]
        public string Nebenangebotstatus { get; set; }
        [XmlElement("CheckNote")]
        public string Prüfvermerk { get; set; }
    }
}
