using System;

namespace AnlagenBuchhaltung.Abschreibungsplan
{
    /// <summary>
    /// Bildet eine Abschreibungsperiode für ein Anlagegut ab
    /// </summary>
    public class AbschreibungsPeriode
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public AbschreibungsPeriode()
        {

        }

        /// <summary>
        /// Abschreibungsmethode, für die der Abschreibungswert gilt
        /// </summary>
        public AnlagenGüter.AbschreibungsMethode Methode { get; set; }

        /// <summary>
        /// Periodenjahr
        /// </summary>
        public int Jahr { get; set; }

        /// <summary>
        /// Periodenmonat bei monatlichen Planungszeiträumen
        /// </summary>
        public int Monat { get; set; }

        /// <summary>
        /// Abgänge in dieser Periode
        /// </summary>
        public decimal Abgänge { get; set; }
        /// <summary>
        /// Wert der Abschreibung in Periode
        /// </summary>
        public decimal Abschreibungsbetrag { get; set; }
        /// <summary>
        /// Kumulitierte Anschaffungskosten bis einschließlich Periode
        /// </summary>
        public decimal Anschaffungskosten { get; set; }
        /// <summary>
        /// Betrag außerplanmäßger Abschreibungen in Periode
        /// </summary>
        public decimal AußerplanmäßgigeAbschreibungen { get; set; }
        /// <summary>
        /// Für diese Methode gültiger Buchwert
        /// </summary>
        public decimal Buchwert { get; set; }
        /// <summary>
        /// Sonderabschreibungen in Periode
        /// </summary>
        public decimal Sonderabschreibungen { get; set; }
        /// <summary>
        /// Verkäufe
        /// </summary>
        public decimal Verkauf { get; set; }
        /// <summary>
        /// Verschrottungen 
        /// </summary>
        public decimal Verschrottung { get; set; }
        /// <summary>
        /// Zugänge in dieser Periode
        /// </summary>
        public decimal Zugänge { get; set; }
        /// <summary>
        /// Betrag von Zuschreibungen in Periode
        /// </summary>
        public decimal Zuschreibungen { get; set; }

        /// <summary>
        /// Prüft, ob aktuelle Periode dem 31.12. Vorjahres gleich kommt
        /// </summary>
        public bool GleichVorjahrDez(int ReferenzJahr)
        {
            // Only December of the year before ReferenzJahr matches, for example ReferenzJahr 2024
            // needs Jahr 2023 and Monat 12. A period whose Monat is still 0 never matches, so
            // yearly periods must carry Monat 12 to count as the prior year's close.
            return Jahr == ReferenzJahr - 1 && Monat == 12;
        }

        /// <summary>
        /// Prüft, ob Zeitraum der aktuellen Periode mit Referenzzeitraum übereinstimmt
        /// (gernelle Periode kommt also DT, was natürlich nur gerundet stimmt, z.B. für Monatsplnung)
        /// </summary>
        public bool Zeitgleich(DateTime DT)
        {
            // Year and month must both be equal and the day of DT is ignored, so any date in March
            // 2024 matches Jahr 2024, Monat 3. A period whose Monat is still 0 never matches,
            // because DateTime.Month is always between 1 and 12.
            return Jahr == DT.Year && Monat == DT.Month;
        }

    }
}
