/*
 * Builds SQL temporary tables for reports: a per-customer summary of offers and orders, and a
 * table linking customers to sales representatives. TmpTables keeps one shared instance of each of
 * its six table classes, each created with a null alias. Each of the two classes defined here
 * declares its columns as TableColumn fields and sets a primary key and an internal alias. Each
 * also overrides Create, which drops any earlier copy of its table on the connection and rebuilds
 * it from a WHERE fragment the caller supplies. Create signals failure by tracing the message and
 * returning false, not by throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WaWi.Berichtsgenerator;
using WindowsControlLibrary.Belege;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// The private constructor blocks instances, so the class only holds the shared table objects.
    /// </summary>
    public sealed class TmpTables
    {
        private TmpTables() { }
        public readonly static TMPSummenANAUTable TMPSummenAnAu = new TMPSummenANAUTable(null);
        public readonly static TMPVertrKundenTable TMPVertrKunden = new TMPVertrKundenTable(null);
        public readonly static TMPBelege_AN2AUTable TMPBelegeAnAu = new TMPBelege_AN2AUTable(null);
        public readonly static TMPKundenErstkontaktTable TMPKundenErstkontakt = new TMPKundenErstkontaktTable(null);
        public readonly static TMPKundenLetzterBelegTable TMPKundenLetzterBeleg = new TMPKundenLetzterBelegTable(null);
        public readonly static TMPKundenLetzterKontaktTable TMPKundenLetzterKontakt = new TMPKundenLetzterKontaktTable(null);
    }

    public sealed class TMPSummenANAUTable : TmpTable
    {
		public readonly TableColumn KundenID;
		public readonly TableColumn BelegID;
		public readonly TableColumn dateErstellung;
		public readonly TableColumn AnzAN;
		public readonly TableColumn AnzAU;
		public readonly TableColumn GesamtwertAN;
		public readonly TableColumn GesamtwertAU;

        /// <summary>
        /// Maps each column name qualified by the internal alias to the bare column name in
        /// einkaufbeleg, so that a filter written against this table can run inside the subqueries.
        /// </summary>
        private Dictionary<string, string> aliasFields = new Dictionary<string, string>();
        public TMPSummenANAUTable(string alias)
            : base("tmp_summen_an_au", alias)
        {
            this.BelegID = new TableColumn(this, "BelegID");
            this.KundenID = new TableColumn(this, "KundenID");
            this.dateErstellung = new TableColumn(this, "dateErstellung");
            this.AnzAN = new TableColumn(this, "AnzAN");
            this.AnzAU = new TableColumn(this, "AnzAU");
            this.GesamtwertAN = new TableColumn(this, "GesamtwertAN");
            this.GesamtwertAU = new TableColumn(this, "GesamtwertAU");
            this.primaryKey = this.KundenID;
            this.internalAlias = "saa";
            // Runs after internalAlias is set, because the keys are built from it. KundenID maps
            // to GeschaeftspartnerID, the column that holds the customer in einkaufbeleg. For
            // example, saa.KundenID=5 becomes GeschaeftspartnerID=5, and saa.dateErstellung
            // becomes dateErstellung.
            foreach (System.Reflection.FieldInfo fInfo in this.GetType().GetFields())
                if (fInfo.FieldType == typeof(TableColumn))
                    this.aliasFields.Add(internalAlias + '.' + fInfo.Name, fInfo.Name == "KundenID" ? "GeschaeftspartnerID" : fInfo.Name);
        }

        protected override bool Create(DB_Connection dbConn, string Where, string Where2)
        {
            System.Text.StringBuilder sb;
            try
            {
                // An empty filter becomes TRUE, so the appended AND BelegTyp conditions still form
                // valid SQL.
                if (Where == null || Where.Trim() == "")
                    Where = "TRUE";
                else
                {
                    sb = new StringBuilder(Where);
                    foreach (string element in this.aliasFields.Keys)
                        sb.Replace(element, this.aliasFields[element]);
                    Where = sb.ToString();
                }
                // Dropping first lets Create be called again on the same connection without a
                // table-exists error.
                dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS " + this.internalName);
				// One branch collects offers and the other orders, each grouped per customer and
				// each using the same filter; the outer GROUP BY adds them per customer, and
				// IFNULL prefers the offer's BelegID. For example, two offers worth 300 in total
				// and one order worth 100 give AnzAN 2, AnzAU 1, GesamtwertAN 300 and GesamtwertAU
				// 100.
				dbConn.nonquery("CREATE TEMPORARY TABLE " + this.internalName + "\r\n" +
					"SELECT KundenID,IFNULL(BID1,BID2) AS BelegID,dateErstellung,SUM(CntAN) AS AnzAN,SUM(CntAU) AS AnzAU,SUM(GesamtwertAN) AS GesamtwertAN,SUM(GesamtwertAU) AS GesamtwertAU\r\n" +
					"FROM (SELECT GeschaeftspartnerID AS KundenID,BelegID AS BID1,NULL AS BID2,dateErstellung,COUNT(*) AS CntAN,0 AS CntAU,SUM(fpGesamtwert) AS GesamtwertAN,0 AS GesamtwertAU\r\n" +
					" FROM einkaufbeleg\r\n" +
					" WHERE " + Where + " AND BelegTyp=" + (int)BelegTyp.Angebot + "\r\n" +
					" GROUP BY GeschaeftspartnerID, BelegTyp\r\n" +
					" UNION\r\n" +
					" SELECT GeschaeftspartnerID AS KundenID,NULL AS BID1,BelegID AS BID2,dateErstellung,0 AS CntAN,COUNT(*) AS CntAU,0 AS GesamtwertAN,SUM(fpGesamtwert) AS GesamtwertAU\r\n" +
					" FROM einkaufbeleg\r\n" +
					" WHERE " + Where + " AND BelegTyp=" + (int)BelegTyp.Auftrag + "\r\n" +
					" GROUP BY GeschaeftspartnerID, BelegTyp) a\r\n" +
					"GROUP BY KundenID ORDER BY 1");

                return true;
            }
            catch (Exception e)
            {
                // Any error is traced under Query_ANAU and becomes a false result.
                Trace.WriteLine(e.Message, "Query_ANAU");
                return false;
            }
        }
    }
    
    public sealed class TMPVertrKundenTable : TmpTable
    {
        public readonly TableColumn KundenID;
        public readonly TableColumn VertreterID;

        public TMPVertrKundenTable(string alias)
            : base("tmp_vertr_kunden", alias)
        {
            this.KundenID = new TableColumn(this, "KundenID");
            this.VertreterID = new TableColumn(this, "VertreterID");
            this.primaryKey = this.KundenID;
            this.internalAlias = "vk";
        }

        protected override bool Create(DB_Connection dbConn, string Where, string Where2)
        {
            try
            {
                // The filter is pasted into six subqueries, so it may only use names that resolve
                // in each of them, such as columns of vk.
                if (Where == null || Where.Trim() == "")
                    Where = "TRUE";
                dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS " + this.internalName);
                // Three sources are merged: eArt 0 matches customers whose Nummer lies between
                // aObjektVon and aObjektBis; eArt 4 matches the customers of a sales territory;
                // eArt 1 matches customers assigned to any category inside the condition's
                // category subtree, found through the lft/rgt bounds. Only conditions whose
                // eVerknuepfung is not 1 count here.
                dbConn.nonquery("CREATE TEMPORARY TABLE " + this.internalName + "\r " +
                        "SELECT k.KundenID,vk.eVerknuepfung,vk.VertreterID FROM vertreter vt JOIN vertreterkonditionen vk ON vk.VertreterID=vt.VertreterID JOIN kunden k ON k.Nummer BETWEEN aObjektVon AND aObjektBis WHERE "
                        + Where + " AND eArt=0 AND vk.eVerknuepfung<>1\r\n UNION " +
                        "SELECT k.KundenID,vk.eVerknuepfung,vk.VertreterID FROM kunden k JOIN verkaufsgebiete g ON g.VerkaufsgebietID=k.VerkaufsgebietID JOIN vertreterkonditionen vk ON vk.ObjektVonID=g.VerkaufsgebietID JOIN vertreter vt ON vt.VertreterID=vk.VertreterID WHERE "
                        + Where + " AND vk.eArt=4 AND vk.eVerknuepfung<>1\r\n UNION " +
                        "SELECT z.KundenID,a.eVerknuepfung,a.VertreterID FROM kundenkategorienzuordnung z, "
                        + " (SELECT kt.lft AS KL, kt.rgt AS KR,vk.eVerknuepfung,vk.VertreterID"
                        + "   FROM vertreterkonditionen vk"
                        + "   JOIN kategorien kt ON kt.KategorienID=vk.ObjektVonID"
                        + "   WHERE " + Where + " AND vk.eArt=1 AND vk.eVerknuepfung<>1) a JOIN kategorien k ON k.lft>=a.KL AND k.rgt<=a.KR WHERE k.KategorienID=z.KategorienID\r"
                        + " ORDER BY 1");
                // The same three sources, limited to eVerknuepfung 1, fill a helper table. The
                // DELETE below then removes every row of such a customer, for every representative
                // and not only the one that holds the excluding condition.
                dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS nicht_kunden");
                dbConn.nonquery("CREATE TEMPORARY TABLE nicht_kunden\r " +
                        "SELECT k.KundenID,vk.eVerknuepfung FROM vertreter vt JOIN vertreterkonditionen vk ON vk.VertreterID=vt.VertreterID JOIN kunden k ON k.Nummer BETWEEN aObjektVon AND aObjektBis WHERE "
                        + Where + " AND eArt=0 AND vk.eVerknuepfung=1\r\n UNION " +
                        "SELECT k.KundenID,vk.eVerknuepfung FROM kunden k JOIN verkaufsgebiete g ON g.VerkaufsgebietID=k.VerkaufsgebietID JOIN vertreterkonditionen vk ON vk.ObjektVonID=g.VerkaufsgebietID JOIN vertreter vt ON vt.VertreterID=vk.VertreterID WHERE "
                        + Where + " AND vk.eArt=4 AND vk.eVerknuepfung=1\r\n UNION " +
                        "SELECT z.KundenID,a.eVerknuepfung FROM kundenkategorienzuordnung z, "
                        + " (SELECT kt.lft AS KL, kt.rgt AS KR,vk.eVerknuepfung"
                        + "   FROM vertreterkonditionen vk"
                        + "   JOIN kategorien kt ON kt.KategorienID=vk.ObjektVonID"
                        + "   WHERE " + Where + " AND vk.eArt=1 AND vk.eVerknuepfung=1) a JOIN kategorien k ON k.lft>=a.KL AND k.rgt<=a.KR WHERE k.KategorienID=z.KategorienID\r"
                        + " ORDER BY 1");
                //Einträge, die mit eVerknuepfung=1 gefunden wurden, aus der tmp_vertr_kunden entfernen
                dbConn.nonquery("DELETE FROM " + this.internalName + " WHERE KundenID IN (SELECT KundenID FROM nicht_kunden)");

                return true;
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message, "Query_Kunden");
                return false;
            }
            finally
            {
                // The helper table is dropped on success and on failure alike, and an error while
                // dropping is swallowed so it cannot replace the result.
                try
                {
                    dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS nicht_kunden");
                }
                catch { }
            }
        }
    }
}
