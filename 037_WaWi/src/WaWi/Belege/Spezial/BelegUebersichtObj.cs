/*
 * Plain data holder for one overview row: delivery date, document number, price, remaining goods,
 * and article and customer texts, with no behavior.
 */
using System;

namespace WaWi.Belege.Spezial
{
	public class BelegUebersichtObj
    {
        public DateTime Liefertermin = DateTime.MinValue;
        public int Kw = 0;
        /// <summary>
        /// BelegNr is the only field without an initializer, so it starts as null while the other
        /// strings start empty.
        /// </summary>
        public string BelegNr;
        public decimal Preis = 0.0m;
        public decimal Warenrest = 0.0m;
        public string ArtikelBez = "";
        public string ArtikelNr = "";
        public string KundenBez = "";
        public string KundeNr = "";
        
        public BelegUebersichtObj()
        {
        }
    }
}
