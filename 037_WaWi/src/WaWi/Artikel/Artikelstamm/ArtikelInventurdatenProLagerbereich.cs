/*
 * Simple data holder for one row of an article's inventory data. ArtikelInventurdaten.Load fills
 * it with storage labels, dates, type, status, number and summed quantities.
 */
using DatabaseLibrary;

namespace WaWi.Artikel.Artikelstamm
{
    /// <summary>
    /// Stellt alle Inventurdaten pro Lagerbereich dar.
    /// </summary>
    public class ArtikelInventurdatenProLagerbereich
    {
        public WaWi.Artikel.Inventur.StatusTyp Inventurstatus;
        /// <summary>
        /// Stays Normalinventur unless Load assigns the type read from the database.
        /// </summary>
        public WaWi.Artikel.Inventur.Art Inventurart = WaWi.Artikel.Inventur.Art.Normalinventur;
        public ZephirDate DateEnde;
        public ZephirDate DateStart;
        public decimal IstBestand; 
        public decimal SollBestand;
        public int Inventurnummer;
        public string Lager;
        public string LagerNummer;
    }
}
