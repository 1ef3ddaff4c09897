using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using WindowsControlLibrary;

namespace WaWi.Belege.GAEB
{
    /// <summary>
    /// Kategorie mit eigenen Gruppen und Einzelpositionen
    /// alle Texte, Vordersätze, LV-Positionen, Stundenlohnarbeiten, Materiallisten, Vergabeeinheiten usw., die Bestandteil des Leistungsverzeichnisses sind
    /// Teilliste mit: Sätzen, Leistungsbeschreibungen, LV-Gruppen, LV-Positionen, Stundenlohnarbeiten, Zulagepositionen und weiteren LV-Elementen
    /// allgemeine Überschrift für den Hauptteil, ggf. entspricht sie der Bezeichnung der obersten Ebene
    /// Langtext darf nicht verwendet werden. Falls in diesem Feld doch Informationen enthalten sind, sollten keine Nachrichten mit diesen Daten an GAEB Online geschickt werden, da die Weiterverarbeitung der Daten in der GAEB Online-Plattform nun einmal aufgrund der DTD nicht möglich ist.
    /// </summary>
    public class LVHauptteil
    {
        /// <summary>
        /// LvChoiceType has to run parallel to LvChoices, with the same length and order, so that
        /// serializing works.
        /// </summary>
        [XmlChoiceIdentifier("LvChoiceType")]
        [XmlElement("BoQCtgy", typeof(LVKategorie))]
        [XmlElement("PerfDescr", typeof(Ausführungsbeschreibung))]
        [XmlElement("Remark", typeof(Remark))]
        public object[] LvChoices { get; set; }

        /// <summary>
        /// Item list of the main part.
        /// </summary>
        [XmlElement("Itemlist", typeof(Itemlist))]
        public Itemlist Itemlist { get; set; }

        [XmlIgnore]
        public List<LVKategorie> Kategorien
        {
            // Returns null, not an empty list, when there are no choices. This is unlike
            // Itemlist.Items, so callers need a null check.
            get
            {
                if (LvChoices != null && LvChoices.Length > 0)
                {
                    // Remarks and performance descriptions are filtered out. The categories keep
                    // their original order.
                    return LvChoices.Where(choice => choice is LVKategorie).Cast<LVKategorie>().ToList();
                }

                return null;
            }
        }

        public LvChoiceTypes[] LvChoiceType;
    }
}
