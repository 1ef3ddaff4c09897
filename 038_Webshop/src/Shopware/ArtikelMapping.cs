/*
 * Pairs the webshop's article details with the variants that ExportGenerator.Prepare selects,
 * matching them by order number. Generate clears and refills three results: VariantenID to webshop
 * articleID, variants with no webshop counterpart, and webshop articles left unmatched. Regular
 * variants match by their article number, customer articles by their number from
 * kundenartikelstamm.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DatabaseLibrary;

namespace Webshop.Shopware
{
    public class ArtikelMapping
    {
        private DB_Connection dbConnWebShop;
        private DB_Connection dbConn;
        /// <summary>
        /// Once a webshop row is matched it is removed, so each webshop article maps to at most one
        /// variant.
        /// </summary>
        internal Dictionary<int, int> dictMapping = new Dictionary<int, int>();
        internal List<int> newArts = new List<int>();
        internal List<int> oldArts = new List<int>();

        public ArtikelMapping(DB_Connection DbConnWebShop)
        {
            dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
            dbConnWebShop = DbConnWebShop;
        }

        public void Generate()
        {
            newArts.Clear();
            oldArts.Clear();
            dictMapping.Clear();

            ZephirDataTable webshop = new ZephirDataTable(dbConnWebShop, "SELECT articleID,ordernumber FROM s_articles_details");
			string tmpTable = ExportGenerator.Prepare(dbConn);
			// The UNION reads the temporary table twice, which a MySQL temporary table cannot
			// serve in one query, so the copy with suffix 2 feeds the second branch.
			dbConn.nonquery($"CREATE TEMPORARY TABLE {tmpTable}2 SELECT * FROM {tmpTable}");

			ZephirDataTable waWi = new ZephirDataTable(dbConn, @"SELECT v.VariantenID,v.aArtikelNummer AS ArtNr_OrderNr,v.aBez
 FROM varianten v
 JOIN " + tmpTable + @" t ON v.VariantenID=t.VariantenID
 WHERE t.Kundenartikel=0
UNION ALL
SELECT v.VariantenID,ka.aNummer AS ArtNr_OrderNr,v.aBez
 FROM kundenartikelstamm ka
 JOIN varianten v ON ka.VariantenID=v.VariantenID
 JOIN " + tmpTable + @"2 t ON v.VariantenID=t.VariantenID
 WHERE t.Kundenartikel=1");
			dbConn.nonquery($"DROP TEMPORARY TABLE {tmpTable}2");

			waWi.First();
            while (!waWi.EOF)
            {
                if (webshop.Locate("ordernumber", waWi.GetString("ArtNr_OrderNr")))
                {
                    // A later match for the same VariantenID replaces the earlier one.
                    dictMapping[waWi.GetInt32("VariantenID")] = webshop.GetInt32("articleID");
                    // Removing the matched webshop row also keeps it out of oldArts.
                    webshop.RemoveRow();
                    waWi.RemoveRow();
                }
                else
                {
                    newArts.Add(waWi.GetInt32("VariantenID"));
                    waWi.Next();
                }
            }
            webshop.First();
            while (!webshop.EOF)
            {
                // Only webshop rows that no variant claimed are still here.
                oldArts.Add(webshop.GetInt32("articleID"));
                webshop.Next();
            }
        }

    }
}
