/*
 * Maps project information: name, IDs, description, currency code and label, additional texts,
 * unit-price decimal places and catalogue assignments. Both permission flags follow one pattern.
 * The XML element is stored as text in an ...XML property, and an ignored, read-only bool property
 * is true only when that text is "yes" in any letter case.
 */
using System;
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class ProjektInfo
    {
        [XmlElement("NamePrj")]
        public string Bezeichnung { get; set; }

        [XmlElement("PrjID")]
        public string ProjektID { get; set; }

        [XmlElement("LblPrj")]
        public string ProjektLabel { get; set; }

        [XmlElement("Descrip")]
        public string Beschreibung { get; set; }

        [XmlElement("Cur")]
        public string WährungKurz { get; set; }

        [XmlElement("CurLbl")]
        public string WährungLang { get; set; }

        /// <summary>
        /// To change the permission, set IsBieterKommentarZugelassenXML. A missing element, or text
        /// such as "no" or "true", gives false.
        /// </summary>
        [XmlIgnore]
        public bool IsBieterKommentarZugelassen
        {
            get { return !string.IsNullOrEmpty(IsBieterKommentarZugelassenXML) && IsBieterKommentarZugelassenXML.ToLower() == "yes"; }
        }

        [XmlElement("BidCommPerm")]
        public string IsBieterKommentarZugelassenXML { get; set; }

        [XmlIgnore]
        public bool IsNebenangebotZugelassen
        {
            get { return !string.IsNullOrEmpty(IsNebenangebotZugelassenXML) && IsNebenangebotZugelassenXML.ToLower() == "yes"; }
        }

        [XmlElement("AlterBidPerm")]
        public string IsNebenangebotZugelassenXML { get; set; }

        [XmlElement("AddText")]
        public Zusatztext[] AddText { get; set; }

        /// <summary>
        /// Einheitspreis-Dezimalstellen
        /// </summary>
        [XmlElement("UPFracDig")]
        public int UPFracDig { get; set; }

        [XmlElement("CtlgAssign")]
        public KatalogZuordnung[] KatalogZuordnung { get; set; }
    }
}
