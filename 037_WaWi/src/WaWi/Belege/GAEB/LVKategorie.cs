/*
 * Maps one category and gives access to its body. BoQBody may hold nested categories, which makes
 * the categories a tree of LVKategorie, and an item list. The Has properties test for non-empty
 * content with a null check at each level, while SubKategorien and Itemlist just return what
 * BoQBody holds, so callers test first and read second.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    public class LVKategorie
    {
        [XmlAttribute("ID")]
        public string ID { get; set; }
        [XmlAttribute("RNoPart")]
        public string TeilOZ { get; set; }
        [XmlElement("LblTx")]
        public MLText BezeichnungLVBereich { get; set; }
        [XmlElement("CPVCode")]
        public string[] CPVCode { get; set; }
        [XmlElement("CONo")]
        public string CONo { get; set; }
        [XmlElement("COStatus")]
        public string COStatus { get; set; }
        [XmlElement("ALNBGroupNo")]
        public string ALNBGroupNo { get; set; }
        [XmlElement("ALNBSerNo")]
        public string ALNBSerNo { get; set; }
        [XmlElement("Accepted")]
        public string Accepted { get; set; }
        [XmlElement("NotApplBoQ")]
        public string NotApplBoQ { get; set; }
        [XmlElement("CtlgAssign")]
        public KatalogZuordnung[] KatalogZuordnung { get; set; }
        [XmlElement("BoQBody")]
        public LVHauptteil BoQBody { get; set; }
        [XmlElement("Totals")]
        public Totals Totals { get; set; }
        [XmlElement("AlterBidStatus")]
        public string AlterBidStatus { get; set; }
        /// <summary>
        /// False for a missing body, a null list or an empty list; check it before reading
        /// SubKategorien.
        /// </summary>
        [XmlIgnore()]
        public bool HasSubKategorien
        {
            get { return BoQBody != null && BoQBody.Kategorien != null && BoQBody.Kategorien.Count > 0; }
        }
        /// <summary>
        /// Reads BoQBody without a null check, so it throws when BoQBody is null and may return
        /// null or an empty list otherwise.
        /// </summary>
        [XmlIgnore()]
        public List<LVKategorie> SubKategorien
        {
            get { return BoQBody.Kategorien; }
        }
        /// <summary>
        /// Needs body, item list and its Items all non-null and Items holding at least one entry.
        /// </summary>
        public bool HasItemlist
        {
            get { return BoQBody != null && BoQBody.Itemlist != null && BoQBody.Itemlist.Items != null && BoQBody.Itemlist.Items.Count > 0; }
        }
        /// <summary>
        /// Like SubKategorien it dereferences BoQBody directly; call HasItemlist first.
        /// </summary>
        public Itemlist Itemlist { get { return BoQBody.Itemlist; } }
    }
}
