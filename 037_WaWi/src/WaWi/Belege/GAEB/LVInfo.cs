using System;
using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
    /// <summary>
    /// Header data of the bill of quantities.
    /// </summary>
    public class LVInfo
    {
        [XmlElement("Name")]
        public string Name { get; set; }

        [XmlElement("LblBoQ")]
        public string Bezeichnung { get; set; }

        [XmlElement("CPVCode")]
        public CPVNomenklatur[] CPVCode { get; set; }

        /// <summary>
        /// Unsigned, so a negative change-order number cannot be read and makes deserialisation
        /// fail.
        /// </summary>
        [XmlElement("CONo")]
        public uint Nachtragsnummer { get; set; }

        [XmlElement("COStatus")]
        public string NachtragStatus { get; set; }
        
        [XmlElement("Date")]
        public DateTime Datum { get; set; }

        /// <summary>
        /// Mögliche Inhalte: "outline" - nur Kurztext, "detailed" - nur Langtext, "both" - Kurz- und Langtext
        /// </summary>
        [XmlElement("OutlCompl")]
        public string KurzLangtexte { get; set; }

        /// <summary>
        /// One entry per structure level. Its lengths drive the sections of the ordinal number, in
        /// the way FormatiereOZ splits them.
        /// </summary>
        [XmlElement("BoQBkdn")]
        public GliederungsInfo[] GliederungsInfo { get; set; }

        /// <summary>
        /// muss immer größer als Null sein! Heißt die Anzahl der Einheitspreiskomponenten
        /// </summary>
        [XmlElement("NoUPComps")]
        public int AnzahlEinheitspreisAnteile { get; set; }

        /// <summary>
        /// Only the first AnzahlEinheitspreisAnteile labels are meant to be used. The six slots are
        /// fixed.
        /// </summary>
        [XmlElement("LblUPComp1")]
        public string EPAnteil1 { get; set; }

        [XmlElement("LblUPComp2")]
        public string EPAnteil2 { get; set; }

        [XmlElement("LblUPComp3")]
        public string EPAnteil3 { get; set; }

        [XmlElement("LblUPComp4")]
        public string EPAnteil4 { get; set; }

        [XmlElement("LblUPComp5")]
        public string EPAnteil5 { get; set; }

        [XmlElement("LblUPComp6")]
        public string EPAnteil6 { get; set; }

        [XmlElement("LblTime")]
        public string BezeichnungZeiteinheit { get; set; }
        
        [XmlElement("CtlgAssign")]
        public KatalogZuordnung[] KatalogZuordnung { get; set; }

        /// <summary>
        /// Abweichender Finanztext
        /// Zwecks effektiver Kommunikation mit den jeweils angewendeten Finanz- / Fachprogrammen.
        /// Die Lohnsummen sind entsprechend vom AG mit und ohne Lohngleitklausel anzugeben, um AN und NU die korrekte Anpassung zu ermöglichen. Die Formel für die Angabe "Abweichender Finanztext" im LV (mit LV-Bezügen ohne Summenbildung) lautet:
        /// "LV Code + "/" +  ( LV-Kurztext_GAEBcodiert* ) + "/" + "Lohngruppe" + " " +"Lohngruppe 1" + Tilde + "Lohngruppe 2" + Tilde + usw. + Tilde + "Lohngruppe 11" + Tilde + "Lohngruppe 12" (freigelassene Lohngruppen erhalten '*')
        /// "
        /// Bsp.:1    "B2/GAEB++code+sample+project//4/0....
        /// *Der Kurztext beginnt nach einem Backslash, der Lohngruppenkurztext nach Leerzeichen; vor, innerhalb und nach GAEB-Code-Elementen erscheint ein Plus "GAEB+". Ausnahmen: "\LV\" (ehemals nichtcodierter Bogensturz / zum  "\" im LV-Text s.u.  ==> 3.7), Leerof."+++" und Punkte."..."
        ///
        /// WGNoAGREN* (Lohngruppe 1) WG1
        ///
        /// WGNoAGREN* (Lohngruppe 2) WG2
        ///
        /// WGNoAGREN* (Lohngruppe 3) WG3
        ///
        /// WGNoAGREN* (Lohngruppe 4) WG4
        ///
        /// WGNoAGREN* (Lohngruppe 5) WG5
        ///
        /// WGNoAGREN* (Lohngruppe 6)
        ///
        /// WGNoAGREN* (Lohngruppe 7)
        ///
        /// WGNoAGREN* (Lohngruppe 8)
        ///
        /// WGNoAGREN* (Lohngruppe 9)
        ///
        /// WGNoAGREN* (Lohngruppe 10)
        ///
        /// WGNoAGREN* (Lohngruppe 11)
        /// </summary>
        [XmlElement("Totals")]
        public Totals Totals { get; set; }

        /// <summary>
        /// A single catalogue here, while the catalogue assignments above can hold several.
        /// </summary>
        [XmlElement("Ctlg")]
        public Katalog Katalog { get; set; }

        [XmlElement("CostType")]
        public Kostenart Kostenart { get; set; }

        /// <summary>
        /// Verfahrensbeschreibung zur Mengenermittlung
        /// Erschließt dem AN nachvollziehbar die Ermittlung der Mengeninformation bzw. der Kalkulationsansätze.
        /// </summary>
        [XmlElement("QtyDetermInfo")]
        public MengenermittlungsInfo MengenermittlungsInfo { get; set; }
    }
}
