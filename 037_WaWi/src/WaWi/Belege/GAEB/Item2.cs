/*
 * Maps one item between XML and objects through XmlSerializer: its number parts, flags,
 * quantities, unit prices, texts, product data and cost approaches. Each yes/no element is held as
 * the raw string and paired with an XmlIgnore bool that reads it, so only the strings round-trip.
 * Three XmlChoiceIdentifier pairs hold elements that share one slot, with an enum field recording
 * which element name was read or will be written. Numeric elements are value types, so an absent
 * element reads as 0 and cannot be told apart from an explicit 0.
 */
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class Item2
    {
        /// <summary>
        /// Group and serial number are uint, so a negative or non-numeric value in the XML makes
        /// deserialization fail.
        /// </summary>
        [XmlElement("ALNGroupNo")]
        public uint GruppennummerOZ { get; set; }
        [XmlElement("ALNSerNo")]
        public uint LaufendeNummerOZ { get; set; }
        [XmlElement("Accepted")]
        public string Beauftragt { get; set; }
        [XmlElement("Provis")]
        public string Bedarfsposition { get; set; }
        /// <summary>
        /// True only when ProvisAccpt is non-empty and, lower-cased, equals "yes"; "YES" gives
        /// true, while null, empty, "no" or any other text gives false.
        /// </summary>
        [XmlIgnore()]
        public bool IsBedarfspositionBeauftragt
        {
            get
            {
                return !string.IsNullOrEmpty(IsBedarfspositionBeauftragtXML)
                       && IsBedarfspositionBeauftragtXML.ToLower() == "yes";
            }
        }
        [XmlElement("ProvisAccpt")]
        public string IsBedarfspositionBeauftragtXML { get; set; }
        /// <summary>
        /// Reads LumpSumItem by the same rule; being read-only and XmlIgnore it is never written,
        /// so setting IsPauschalpositionXML is the only way to change it.
        /// </summary>
        [XmlIgnore()]
        public bool IsPauschalposition
        {
            get
            {
                return !string.IsNullOrEmpty(IsPauschalpositionXML)
                       && IsPauschalpositionXML.ToLower() == "yes";
            }
        }
        [XmlElement("LumpSumItem")]
        public string IsPauschalpositionXML { get; set; }
        [XmlIgnore()]
        public bool IsPositionEntfällt
        {
            get
            {
                return !string.IsNullOrEmpty(IsPositionEntfälltXML)
                       && IsPositionEntfälltXML.ToLower() == "yes";
            }
        }
        [XmlElement("NotAppl")]
        public string IsPositionEntfälltXML { get; set; }
        [XmlIgnore()]
        public bool IsPositionNichtAngeboten
        {
            get
            {
                return !string.IsNullOrEmpty(IsPositionNichtAngebotenXML)
                       && IsPositionNichtAngebotenXML.ToLower() == "yes";
            }
        }
        [XmlElement("NotOffered")]
        public string IsPositionNichtAngebotenXML { get; set; }
        /// <summary>
        /// HourIt is a nested element here, while MarkupItem maps the same element name to a yes/no
        /// string.
        /// </summary>
        [XmlElement("HourIt")]
        public StundenlohnarbeitItem StundenlohnarbeitItem { get; set; }
        [XmlIgnore()]
        public bool IsSchwerpunktposition
        {
            get
            {
                return !string.IsNullOrEmpty(IsSchwerpunktpositionXML)
                       && IsSchwerpunktpositionXML.ToLower() == "yes";
            }
        }
        [XmlElement("KeyIt")]
        public string IsSchwerpunktpositionXML { get; set; }
        [XmlIgnore()]
        public bool IsEPAufgliederung
        {
            get
            {
                return !string.IsNullOrEmpty(IsEPAufgliederungXML)
                       && IsEPAufgliederungXML.ToLower() == "yes";
            }
        }
        [XmlElement("UPBkdn")]
        public string IsEPAufgliederungXML { get; set; }
        [XmlIgnore()]
        public bool IsZuBeschlagen
        {
            get
            {
                return !string.IsNullOrEmpty(IsZuBeschlagenXML)
                       && IsZuBeschlagenXML.ToLower() == "yes";
            }
        }
        [XmlElement("MarkupIt")]
        public string IsZuBeschlagenXML { get; set; }
        /// <summary>
        /// CONo as uint: a missing number and 0 look the same after reading, and 0 is written back
        /// on output.
        /// </summary>
        [XmlElement("CONo")]
        public uint Nachtragsnummer { get; set; }
        [XmlElement("COStatus")]
        public string NachtragStatus { get; set; }
        /// <summary>
        /// Unlike the other flags this tests for "ref": RefDescr "Ref" gives true, while any other
        /// value, "yes" included, gives false.
        /// </summary>
        [XmlIgnore()]
        public bool IsBezugsbeschreibung
        {
            get
            {
                return !string.IsNullOrEmpty(IsBezugsOderWiederholungsbeschreibung)
                       && IsBezugsOderWiederholungsbeschreibung.ToLower() == "ref";
            }
        }
        [XmlElement("RefDescr")]
        public string IsBezugsOderWiederholungsbeschreibung { get; set; }
        /// <summary>
        /// RefRNo and RefPerfNo both map to Positionsverweis, so only ItemRefChoiceType tells them
        /// apart; before serializing, set it to the element wanted, since the enum value picks the
        /// element name written.
        /// </summary>
        [XmlChoiceIdentifier("ItemRefChoiceType")]
        [XmlElement("RefRNo", typeof(Positionsverweis))]
        [XmlElement("RefPerfNo", typeof(Positionsverweis))]
        public object ItemRefChoice { get; set; }
        /// <summary>
        /// A non-nullable enum, so it keeps its default value when neither RefRNo nor RefPerfNo is
        /// present, while ItemRefChoice stays null.
        /// </summary>
        public ItemRefChoiceTypes ItemRefChoiceType;
        [XmlElement("HoldOutType")]
        public string VorhalteleistungsArt { get; set; }
        [XmlElement("UseDur")]
        public decimal Einsatzdauer { get; set; }
        [XmlElement("UseDurLblTime")]
        public string ZeiteinheitBezeichnung { get; set; }
        [XmlElement("RefBaseItem")]
        public VerweisBezugsposition VerbindungGrundeinsatzposition { get; set; }
        /// <summary>
        /// Qty and the PredQty/BillQty choice below are separate elements, so an item can carry a
        /// quantity and one of the two alternative quantities at once.
        /// </summary>
        [XmlElement("Qty")]
        public decimal Menge { get; set; }
        /// <summary>
        /// PredQty and BillQty both arrive as a boxed decimal, so the runtime type cannot show
        /// which was read; ItemQtyChoiceType records it.
        /// </summary>
        [XmlChoiceIdentifier("ItemQtyChoiceType")]
        [XmlElement("PredQty", typeof(decimal))]
        [XmlElement("BillQty", typeof(decimal))]
        public object ItemQtyChoice { get; set; }
        public ItemQtyChoiceTypes ItemQtyChoiceType;
        [XmlElement("QU")]
        public string Mengeneinheit { get; set; }
        [XmlElement("CtlgAssign")]
        public KatalogZuordnung[] KatalogZuordnung { get; set; }
        /// <summary>
        /// UP, UP110 and UPComp1 to UPComp6 are independent elements; nothing here derives one
        /// price from another or checks that the components add up to UP.
        /// </summary>
        [XmlElement("UP")]
        public decimal Einheitspreis { get; set; }
        [XmlElement("UP110")]
        public decimal Einheitspreis110 { get; set; }
        [XmlElement("UPComp1")]
        public decimal Einheitspreis1 { get; set; }
        [XmlElement("UPComp2")]
        public decimal Einheitspreis2 { get; set; }
        [XmlElement("UPComp3")]
        public decimal Einheitspreis3 { get; set; }
        [XmlElement("UPComp4")]
        public decimal Einheitspreis4 { get; set; }
        [XmlElement("UPComp5")]
        public decimal Einheitspreis5 { get; set; }
        [XmlElement("UPComp6")]
        public decimal Einheitspreis6 { get; set; }
        [XmlElement("DiscountPcnt")]
        public decimal ProzentualerNachlass { get; set; }
        /// <summary>
        /// The from, average and to values for unit price and wage share are taken as given; no
        /// order such as UPFrom not above UPAvg is enforced.
        /// </summary>
        [XmlElement("UPFrom")]
        public decimal VonEinheitspreis { get; set; }
        [XmlElement("UPAvg")]
        public decimal MittelEinheitspreis { get; set; }
        [XmlElement("UPTo")]
        public decimal BisEinheitspreis { get; set; }
        [XmlElement("UPWgFrom")]
        public decimal VonLohnanteil { get; set; }
        [XmlElement("UPWgAvg")]
        public decimal MittelLohnanteil { get; set; }
        [XmlElement("UPWgTo")]
        public decimal BisLohnanteil { get; set; }
        /// <summary>
        /// IT is read as stored and is not recomputed from Menge, Einheitspreis and
        /// ProzentualerNachlass.
        /// </summary>
        [XmlElement("IT")]
        public decimal GesamtbetragMitNachlass { get; set; }
        [XmlElement("VAT")]
        public decimal Mehrwertsteuer { get; set; }
        [XmlElement("PriceInfo")]
        public string PreisInfo { get; set; }
        [XmlElement("TimeQu")]
        public decimal Zeitansatz { get; set; }
        [XmlElement("Description")]
        public Beschreibung Beschreibung { get; set; }
        [XmlElement("BidComm")]
        public MLText[] BieterKommentar { get; set; }
        [XmlIgnore()]
        public bool IsLeitbeschreibung
        {
            get
            {
                return !string.IsNullOrEmpty(IsLeitbeschreibungXML)
                       && IsLeitbeschreibungXML.ToLower() == "yes";
            }
        }
        [XmlElement("SumDescr")]
        public string IsLeitbeschreibungXML { get; set; }
        [XmlElement("Product")]
        public Produkt Produkt { get; set; }
        [XmlIgnore()]
        public bool IsNebenangebotZugelassen
        {
            get
            {
                return !string.IsNullOrEmpty(IsNebenangebotZugelassenXML)
                       && IsNebenangebotZugelassenXML.ToLower() == "yes";
            }
        }
        [XmlElement("AlterBidPerm")]
        public string IsNebenangebotZugelassenXML { get; set; }
        /// <summary>
        /// Each CostApproach element yields one Kostenansatz, in document order.
        /// </summary>
        [XmlElement("CostApproach")]
        public Kostenansatz[] Kostenansätze { get; set; }
        [XmlElement("CheckNote")]
        public string[] Prüfvermerk { get; set; }
        /// <summary>
        /// BidUpDownReq arrives as a string and BidUpDownPct as a decimal, so check
        /// ItemBidChoiceType or the runtime type of ItemBidChoice before casting.
        /// </summary>
        [XmlChoiceIdentifier("ItemBidChoiceType")]
        [XmlElement("BidUpDownReq", typeof(string))]
        [XmlElement("BidUpDownPct", typeof(decimal))]
        public object ItemBidChoice { get; set; }
        public ItemBidChoiceTypes ItemBidChoiceType;
        /// <summary>
        /// ID, RNoPart and RNoIndex are attributes of the item element, not child elements.
        /// </summary>
        [XmlAttribute("ID")]
        public string ID { get; set; }
        [XmlAttribute("RNoPart")]
        public string TeilOZ { get; set; }
        [XmlAttribute("RNoIndex")]
        public string RNoIndex { get; set; }
    }
}
