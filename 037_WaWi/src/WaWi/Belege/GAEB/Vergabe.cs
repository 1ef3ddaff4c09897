/*
 * Maps the award block: the exchange phase DP, owner, requesters, bidder, construction and
 * notification sites, additional texts, individual agreement, award info, wage change and the BoQ
 * itself as a Leistungsverzeichnis. Requester and AddText may repeat and become arrays; each other
 * child element maps to one object.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Vergabe
    {
        [XmlElement("DP")]
        public string Austauschphase { get; set; }

        [XmlElement("OWN")]
        public AuftraggeberInfo AuftraggeberInfo { get; set; }

        [XmlElement("Requester")]
        public BedarfsträgerInfo[] BedarfsträgerInfos { get; set; }

        /// <summary>
        /// CTR maps to one BieterInfo object, not to an array.
        /// </summary>
        [XmlElement("CTR")]
        public BieterInfo BieterInfos { get; set; }

        /// <summary>
        /// Allgemeine Ausführungsort-Information.
        /// </summary>
        [XmlElement("CnstSite")]
        public AusführungsortInfo AusführungsortInfos { get; set; }

        [XmlElement("NotifSite")]
        public BenachrichtigungsortInfo BenachrichtigungsortInfos { get; set; }

        [XmlElement("AddText")]
        public Zusatztext[] Zusatztext { get; set; }

        [XmlElement("IndivAgrInfo")]
        public EinzelauftragInfo EinzelauftragInfo { get; set; }

        [XmlElement("AwardInfo")]
        public VergabeInfo VergabeInfo { get; set; }

        [XmlElement("WgChange")]
        public Lohnänderung Lohnänderung { get; set; }

        [XmlElement("BoQ")]
        public Leistungsverzeichnis Leistungsverzeichnis { get; set; }
    }
}
