using System.Xml.Serialization;

namespace WaWi.Belege.GAEB
{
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
    public class Totals
    {
        /// <summary>
        /// A missing element is read as 0, and 0 is written back on export.
        /// </summary>
        [XmlElement("Total")]
        public decimal Summe { get; set; }

        [XmlElement("VAT")]
        public decimal Umsatzsteuer { get; set; }

        /// <summary>
        /// Chooses the element name for TotalChoice. It has to match the runtime type, with a
        /// decimal for TotAfterDisc and a DiscountChoiceObj for Discount.
        /// </summary>
        public DiscountChoiceTypes TotalsType;

        /// <summary>
        /// Holds either a discount or a total after discount, never both.
        /// </summary>
        [XmlChoiceIdentifier("TotalsType")]
        [XmlElement("Discount", typeof(DiscountChoiceObj))]
        [XmlElement("TotAfterDisc", typeof(decimal))]
        public object TotalChoice { get; set; }

        /// <summary>
        /// Nettosumme zu zahlender Betrag (nach Abzug eventueller Wagniszuschläge)
        /// </summary>
        [XmlElement("TotalNet")]
        public decimal Nettosumme { get; set; }

        [XmlElement("TotalNetUpComp")]
        public decimal EinheitspreisanteileNetto { get; set; }

        /// <summary>
        /// Rate and amount are independent values; neither is computed from the other.
        /// </summary>
        [XmlElement("VATPart")]
        public decimal Umsatzsteuersatz { get; set; }

        [XmlElement("VATAmount")]
        public decimal Umsatzsteuerbetrag { get; set; }
        
        /// <summary>
        /// Mit Berücksichtigung von Nachlässen und Umsatzsteuer
        /// </summary>
        [XmlElement("TotalGross")]
        public decimal Gesamtsumme { get; set; }
    }
}
