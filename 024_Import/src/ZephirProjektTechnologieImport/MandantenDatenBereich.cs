using System;
using System.Collections.Generic;
using System.Collections;

namespace Import.ZephirProjektTechnologieImport
{
    /// <summary>
    /// Summary description for MandantenDatenBereich.
    /// </summary>
    public class MandantenDatenBereich
    {
        private DateTime datumvon;
        private DateTime datumbis;
        private System.Collections.Generic.List<string> mandanten;
        private System.Collections.Generic.List<string> daten;
        public System.Collections.ArrayList ausgeschlosseneTechnologien;
        private bool mandantenignorieren;
        private bool datenignorieren;
        private int mandantvon;
        private int mandantbis;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public MandantenDatenBereich()
        {
            mandanten = new System.Collections.Generic.List<string>();
            daten = new System.Collections.Generic.List<string>();
            ausgeschlosseneTechnologien = new System.Collections.ArrayList();
            mandantenignorieren = false;
            datenignorieren = false;


            // The default range 1 to 1 lets only client 1 through until a range is set.
            mandantvon = 1;
            mandantbis = 1;
        }
        /// <summary>
        /// Difiniertt den Mandantenbereich in dem Zephirdaten importiert werden.
        /// </summary>
        /// <param name="mandantVon">untere Mandantennummer</param>
        /// <param name="mandantBis">obere Mandantennummer</param>
        public void MandantenBereichFestlegen(string mandantVon, string mandantBis)
        {
            // Convert.ToInt32 throws on non-numeric text and gives 0 for null.
            int von = Convert.ToInt32(mandantVon);
            int bis = Convert.ToInt32(mandantBis);
            // The bounds are swapped so that a reversed input still gives a valid range; for
            // example 50, 10 becomes 10 to 50.
            if (von > bis)
            {
                TauscheMandanten(ref von, ref bis);
            }
            this.mandantvon = von;
            this.mandantbis = bis;
        }
        /// <summary>
        /// Difiniertt den Mandantenbereich in dem Zephirdaten importiert werden.
        /// </summary>
        /// <param name="mandantVon">untere Mandantennummer</param>
        /// <param name="mandantBis">obere Mandantennummer</param>
        public void MandantenBereichFestlegen(int mandantVon, int mandantBis)
        {
            if (mandantVon > mandantBis)
            {
                TauscheMandanten(ref mandantVon, ref mandantBis);
            }
            this.mandantvon = mandantVon;
            this.mandantbis = mandantBis;
        }

        /// <summary>
        /// Definiert den Datenbereich in dem Zephirdaten importiert werden
        /// </summary>
        /// <param name="datumVon">Das zeitlich untere Datum.</param>
        /// <param name="datumBis">Das zeitlich obere Datum.</param>
        public void DatenBereichFestlegen(DateTime datumVon, DateTime datumBis)
        {
            if (datumVon > datumBis)
            {
                TauscheDatum(ref datumVon, ref datumBis);
            }
            this.datumvon = datumVon;
            this.datumbis = datumBis;
        }
        
        /// <summary>
        /// Returns ob der angegebene Mandant vom Import ausgeschlossen wird.
        /// </summary>
        /// <param name="mandantenNummer">Die Nummer des Mandanten der geprüft wird.</param>
        /// <returns>wahr wenn ausgeschlossen</returns>
        public bool IstMandantAusgeschlossen(string mandantenNummer)
        {
            if (mandantenignorieren == false)
            {
                // This string comparison throws when the text is not a number. The exclusion list
                // is compared by exact text, so "05" does not match "5".
                if ((Convert.ToInt32(mandantenNummer) < mandantvon) || (Convert.ToInt32(mandantenNummer) > mandantbis))
                {
                    return true;
                }
                foreach (string mandant in mandanten)
                {
                    if (mandantenNummer == mandant)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns ob der angegebene Mandant vom Import ausgeschlossen wird.
        /// </summary>
        /// <param name="mandantenNummer">Die Nummer des Mandanten der geprüft wird.</param>
        /// <returns>wahr wenn ausgeschlossen</returns>
        public bool IstMandantAusgeschlossen(int mandantenNummer)
        {
            if (mandantenignorieren == false)
            {
                if ((mandantenNummer < mandantvon) || (mandantenNummer > mandantbis))
                {
                    return true;
                }
                foreach (string mandant in mandanten)
                {
                    if (mandantenNummer == Convert.ToInt32(mandant))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns ob das angegebene Datum vom Import ausgeschlosssen wird.
        /// </summary>
        /// <param name="datum">Prüft den Lebenslauf der aktuellen Technologie.</param>
        /// <returns>wahr wenn ausgeschlossen</returns>
        public bool IstDatumAusgeschlossen(DateTime datum)
        {
            if (datenignorieren == false)
            {
                // Both bounds are inclusive, so the limit dates themselves pass the range check.
                if (datum < datumvon || datum > datumbis)
                {
                    return true;
                }
                
                foreach (string d in daten)
                {
                    // Dates in the list are compared in the short date format of the current
                    // culture, so the list must use that format.
                    if (datum.ToShortDateString() == d)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns ob das angegebene Datum vom Import ausgeschlosssen wird.
        /// </summary>
        /// <param name="datum">Prüft den Lebenslauf der aktuellen Technologie als String.</param>
        /// <returns>wahr wenn ausgeschlossen</returns>
        public bool IstDatumAusgeschlossen(string datum)
        {
            // Strings of nine characters or fewer are never excluded. Longer strings must be in a
            // format DateTime.Parse accepts, or this throws.
            if (datenignorieren == false && datum.Length > 9)
            {
                DateTime techDatum = DateTime.Parse(datum);
                if (techDatum < datumvon || techDatum > datumbis)
                {
                    return true;
                }
                foreach (string d in daten)
                {
                    if (datum == d)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns ob die angegebene Technologie vom Import ausgeschlossen wird.
        /// </summary>
        /// <param name="techNummer">nummmer der zu prüfenden Technologie.</param>
        /// <returns>Returns wahr wenn ausgeschlossen</returns>
        public bool IstTechnologieNummerAusgeschlossen(string techNummer)
        {
            // The technology exclusion turns off with DatenIgnorieren, the same flag that turns
            // off the date range.
            if (datenignorieren == false)
            {
                foreach (string t in ausgeschlosseneTechnologien)
                {
                    if (techNummer == t)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Tauscht die Mandanten Bereichsgrenzen.
        /// </summary>
        /// <param name="mandantVon">untere Bereichsgrenze.</param>
        /// <param name="mandantBis">obere Bereichsgrenze.</param>
        private void TauscheMandanten(ref int mandantVon, ref int mandantBis)
        {
            int dummy = mandantVon;
            mandantVon = mandantBis;
            mandantBis = dummy;
        }
        /// <summary>
        /// Tauscht die Datums Bereichsgrenzen.
        /// </summary>
        /// <param name="datumVon">untere Bereichsgrenze</param>
        /// <param name="datumBis">obere Bereichsgrenze.</param>
        private void TauscheDatum(ref DateTime datumVon, ref DateTime datumBis)
        {
            DateTime dummy = datumVon;
            datumVon = datumBis;
            datumBis = dummy;
        }
        /// <summary>
        /// Legt die ausgeschlossenen Mandanten fest.
        /// </summary>
        public System.Collections.Generic.List<string> Mandanten
        {
            get
            {
                return mandanten;
            }
            set
            {
                // Clearing first also empties the old list for any caller that still holds it;
                // after that the new list is used by reference.
                if (!ReferenceEquals(mandanten, value))
                {
                    mandanten.Clear();
                }
                mandanten = value;
            }
        }
        /// <summary>
        /// Legt die ausgeschlossenen Daten fest.
        /// </summary>
        public System.Collections.Generic.List<string> Daten
        {
            get
            {
                return daten;
            }
            set
            {
                // As with Mandanten, the old list is emptied before the new one replaces it.
                if (!ReferenceEquals(daten, value))
                {
                    daten.Clear();
                }
                daten = value;
            }
        }
        /// <summary>
        /// Returns ob der Bereich für die Mandanten ignoriert wird.
        /// </summary>
        public bool MandantenIgnorieren
        {
            get
            {
                return mandantenignorieren;
            }
            set
            {
                mandantenignorieren = value;
            }
        }

        /// <summary>
        /// Returns ob der Bereich für die Daten ignoriert wird.
        /// </summary>
        public bool DatenIgnorieren
        {
            get
            {
                return datenignorieren;
            }
            set
            {
                datenignorieren = value;
            }
        }

        /// <summary>
        /// Returns gewünschte Technologien.
        /// </summary>
        public ArrayList AusgeschlosseneTechnologien
        {
            get
            {
                return ausgeschlosseneTechnologien;
            }
            set
            {
                ausgeschlosseneTechnologien = value;
            }
        }
        public int MandantVon
        {
            get
            {
                return mandantvon;
            }
        }
        public int MandantBis
        {
            get
            {
                return mandantbis;
            }
        }

        public DateTime DatumVon
        {
            get
            {
                return datumvon;
            }
        }
        public DateTime DatumBis
        {
            get
            {
                return datumbis;
            }
        }
    }
}
