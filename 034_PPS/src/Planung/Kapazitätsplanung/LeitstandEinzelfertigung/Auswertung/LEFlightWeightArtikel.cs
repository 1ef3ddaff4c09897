/*
 * Loads a small set of article fields for a list of variant IDs into a sorted list that the caller
 * supplies, keyed by variant ID. The fields are unit, manual purchase price, description, number,
 * sales-to-PPS factor and PPS unit, read from the varianten and basisartikel tables. The IDs go
 * into IN lists, which are sent as several queries in batches. Entries already in the list are
 * left unchanged.
 */
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using System.Collections.Generic;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung
{
    public class LEFlightWeightArtikel
    {
        public int VariantenID;
        public string Einheit;
        public decimal EKP;
        public string Bezeichnung;
        public string Nummer;
        public decimal FaktorVKzuPPS;        
        public int PPSeinheitID;

        /// <summary>
        /// The constructor is private, so instances come only from LadeLightWeightArtikel.
        /// </summary>
        private LEFlightWeightArtikel()
        {
        }

        public static void LadeLightWeightArtikel(IList<int> variantenIDs, SortedList<int, LEFlightWeightArtikel> lwArtikelListe)
        {
            // With no IDs, no query is sent, so an empty IN () is never built.
            if (variantenIDs.Count == 0)
                return;
            string sql = "SELECT DISTINCT v.variantenid, " +
                         "       v.fpekpmanuell, " +
                         "       v.abez, " +
                         "       v.aartikelnummer, " +
                         "       b.avkeinheit, " +
                         "       b.fpFaktorVKzuPPS, " +
                         "       b.ppseinheitid " +
                         "FROM varianten v " +
                         "JOIN basisartikel b ON b.basisartikelID=v.basisartikelID " +
                         "WHERE v.variantenID IN (";            
            LEFlightWeightArtikel item ;
            string inStr = "";
            for (int i = 0; i < variantenIDs.Count; i++)
            {
                // Each ID gets a leading comma, and Substring(1) strips the first one before the
                // query is built.
                inStr += "," + variantenIDs[i];
                // In C# (-1)%500 is -1, so the first query runs at i=1, then at i=501, 1001 and so
                // on, plus once at the last index. With 1200 IDs the batches hold 2, 500, 500 and
                // 198 IDs.
                if ((i - 1) % 500 == 0 || i == variantenIDs.Count - 1)
                {
                    using (var result = User.Current.Datenbankverbindung.getResultReaderEx(sql + inStr.Substring(1) + ")"))
                    {
                        while (result.Read())
                        {
                            // Variants already in the list, whether from the caller or an earlier
                            // batch, are skipped rather than overwritten.
                            if (!lwArtikelListe.TryGetValue(result.GetInt32("variantenid"), out item))
                            {
                                item = new LEFlightWeightArtikel();
                                item.VariantenID = result.GetInt32("variantenid");
                                item.Einheit = result.GetString("avkeinheit");
                                item.EKP = result.GetDecimal("fpekpmanuell");
                                item.Bezeichnung = result.GetString("abez");
                                item.Nummer = result.GetString("aartikelnummer");                                
                                item.FaktorVKzuPPS = result.GetDecimal("fpFaktorVKzuPPS");
                                item.PPSeinheitID = result.GetInt32("ppseinheitid");
                                // A stored factor of zero or below is replaced by 1.
                                if (item.FaktorVKzuPPS <= 0)
                                    item.FaktorVKzuPPS = 1;  
                                lwArtikelListe.Add(result.GetInt32("variantenid"),item);
                            }
                        }                        
                    }
                    // The string is cleared so that the next batch holds only new IDs.
                    inStr = "";
                }
            }     
        }
    }
}
