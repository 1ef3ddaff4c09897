/*
 * Builds the working tables that the stock consistency check compares against the stored warehouse
 * planning. Two helpers fill tmp_verfuegt from purchase documents whose goods are not marked
 * received (bWareErhalten=0), working through position IDs in chunks. They then expand
 * bill-of-material positions two levels deep into component rows and turn negative committed
 * amounts into ordered amounts. On a later run, Make_TmpVerfügt instead matches each committed row
 * to an existing lagerplanung entry and tags that entry. Make_TmpDiffLagerplanung reads
 * tmp_verfuegt and the other tmp tables, so they must be filled first. It sums target values
 * against actual planning values per variant and storage place.
 */
using System.Data;

using DatabaseLibrary;
using System.Windows.Forms;


namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
    public partial class Lagerkonsistenz
    {
        /// <summary>
        /// Fills tmp_verfuegt with committed target amounts for the given position types and
        /// document types, then replaces bill-of-material rows by their components and cleans up.
        /// The order of the steps matters: expansion marks rows with negative RefLagerplanungID
        /// codes that the later steps read and then reset.
        /// </summary>
        private void Make_TmpVerfügt_HELPER(string PosTypen, string BelegTypen)
        {
            // Position IDs are read in windows of stepsize: with step 1000 and maximum 2500 the
            // windows are 1–1000, 1001–2000 and 2001–3000, after which startpos is 3001 and the
            // loop ends. The step must be positive for the loop to advance.
            int startpos = 1;
            int stepsize = this.stepBestellungArtikelPositionenID;
            while (startpos < this.maxBestellungArtikelPositionenID)
            {
                // The remaining amount is (fpMenge − fpAbgerufeneMenge) times the
                // purchase-to-sales factor, or 1 without a factor row, rounded to the configured
                // decimal places. For example, 10 ordered, 4 called off and factor 2.5 gives 15.
                // Rows with a StuecklisteID get RefLagerplanungID −1 to mark them for expansion;
                // all others get 0. HAVING works on the rounded alias, so amounts below 1E-4 in
                // magnitude are dropped, as are rows with neither a variant nor a bill of
                // materials. sqlNurAbgeschlosseneBelege is pasted straight after the type list, so
                // it must be empty or start with its own connector.
                this.dbConn.nonquery(string.Format("INSERT INTO tmp_verfuegt (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,\n" +
                    " fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)\n " +
                    "SELECT eb.BelegID AS BestellungID,bap.BestellungArtikelPositionenID,v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,0 AS fpBestellt_Soll,\n " +
                    "ROUND((bap.fpMenge-bap.fpAbgerufeneMenge)*IFNULL(ek.fpFaktorEkZuVk,1)," + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString() + ") AS fpVerfuegt_Soll,\n " +
                    "0 AS fpLeih_Soll,bap.StuecklisteID AS StklstPosID,\n " +
                    "bap.LagerplatzID,IF(bap.StuecklisteID IS NULL,0,-1) AS RefLagerplanungID,bap.bPositionReservieren AS eTag\n " +
                    "FROM einkaufbeleg eb\n JOIN bestellungartikelpositionen bap ON eb.BelegID=bap.BestellungID\n " +
                    "LEFT JOIN varianten v ON v.VariantenID=bap.ArtikelID\n " +
                    "LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID\n " +
                    "LEFT JOIN tmp_einkauffaktor ek ON bap.EKFaktorID=ek.EKFaktorID\n " +
                    "WHERE bap.ePositionsTyp IN({0}) AND eb.bWareErhalten=0 AND eb.BelegTyp IN({1}){2} AND\n " +
                    "bap.BestellungArtikelPositionenID BETWEEN {3} AND {4}\n " +
                    "HAVING ABS(fpVerfuegt_Soll)>=1E-4 AND (VariantenID IS NOT NULL OR StklstPosID IS NOT NULL)", PosTypen, BelegTypen, sqlNurAbgeschlosseneBelege, startpos, startpos + stepsize - 1));
                // Progress advances once per window, so the progress form's step count has to
                // allow for the number of windows.
                startpos += stepsize;
                LagerKonsistenzForm.PerformStep();
            }
            // WHERE FALSE copies only the column layout, no rows. Together with the TRUNCATE
            // below, a table left from an earlier call is reused empty rather than failing or
            // keeping old rows.
            this.dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_verfuegt2 SELECT * FROM tmp_verfuegt WHERE FALSE");
            this.dbConn.nonquery("TRUNCATE tmp_verfuegt2");
            // First expansion level: each −1 row is joined to its bill-of-material positions. The
            // amount is multiplied by the component quantity, so a parent amount of 3 and a
            // component quantity of 2 give 6. Components with quantity 0, ArtikelID −1 or NULL, or
            // an Art outside PosTypen are skipped. Art 10 names a variant directly, and Art 50
            // reaches it through lieferantenartikelstamm. Art 20 is a nested list: its ArtikelID
            // becomes the StklstPosID and the row is marked −3 for the next level. Every other
            // type is marked −2.
            this.dbConn.nonquery(string.Format("INSERT INTO tmp_verfuegt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)\n" +
                "SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,\n" +
                "v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,\n" +
                "0 AS fpBestellt_Soll,(sp1.fpMenge * tv.fpVerfuegt_Soll) AS fpVerfuegt_Soll,0 AS fpLeih_Soll,\n" +
                "IF(sp1.Art=20,sp1.ArtikelID,sp1.Stklst_PosID) AS StklstPosID,\n" +
                "sp1.LagerplatzID,IF(sp1.Art=20,-3,-2) AS RefLagerplanungID,tv.eTag\n " +
                "FROM tmp_verfuegt tv\n " +
                "JOIN stklst_positionen sp1 ON tv.StklstPosID=sp1.StuecklistenID AND sp1.fpMenge<>0 AND sp1.ArtikelID<>-1 AND sp1.ArtikelID IS NOT NULL AND sp1.Art IN({0})\n " +
                "LEFT JOIN lieferantenartikelstamm lk ON sp1.ArtikelID=lk.LieferantenArtikelstammID AND sp1.Art=50\n " +
                "LEFT JOIN varianten v ON (v.VariantenID=sp1.ArtikelID AND sp1.Art=10)OR(lk.VariantenID=v.VariantenID AND sp1.Art=50)\n " +
                "LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID\n " +
                "WHERE tv.RefLagerplanungID=-1\n " +
                "HAVING (StklstPosID IS NOT NULL OR VariantenID IS NOT NULL)", PosTypen));
            // The components are collected in tmp_verfuegt2 first and only then appended, so no
            // SELECT reads the table it is writing into. The −3 rows must be in tmp_verfuegt
            // before the second level reads them.
            this.dbConn.nonquery("INSERT INTO tmp_verfuegt SELECT * FROM tmp_verfuegt2");
            this.dbConn.nonquery("TRUNCATE tmp_verfuegt2");
            // Second expansion level: each nested list marked −3 is expanded once more with the
            // same quantity multiplication and marked −4. Nothing is expanded beyond this level,
            // so an Art 20 component found here stays a single row.
            this.dbConn.nonquery(string.Format("INSERT INTO tmp_verfuegt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)\n" +
                "SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,\n" +
                "v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,\n" +
                "0 AS fpBestellt_Soll,(sp2.fpMenge * tv.fpVerfuegt_Soll) AS fpVerfuegt_Soll,0 AS fpLeih_Soll,\n" +
                "sp2.Stklst_PosID AS StklstPosID,\n" +
                "sp2.LagerplatzID,-4 AS RefLagerplanungID,tv.eTag\n " +
                "FROM tmp_verfuegt tv\n " +
                "JOIN stklst_positionen sp2 ON tv.StklstPosID=sp2.StuecklistenID AND sp2.fpMenge<>0 AND sp2.ArtikelID<>-1 AND sp2.ArtikelID IS NOT NULL AND sp2.Art IN({0})\n " +
                "LEFT JOIN lieferantenartikelstamm lk ON sp2.ArtikelID=lk.LieferantenArtikelstammID AND sp2.Art=50\n " +
                "LEFT JOIN varianten v ON (v.VariantenID=sp2.ArtikelID AND sp2.Art=10)OR(lk.VariantenID=v.VariantenID AND sp2.Art=50)\n " +
                "LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID\n " +
                "WHERE tv.RefLagerplanungID=-3 AND (sp2.StuecklistenID IS NOT NULL OR v.VariantenID IS NOT NULL)", PosTypen));
            this.dbConn.nonquery("INSERT INTO tmp_verfuegt SELECT * FROM tmp_verfuegt2");
            this.dbConn.nonquery("TRUNCATE tmp_verfuegt2");
            // Parent rows are dropped because their components now stand in for them. A −1 row
            // whose list produced no components is removed as well.
            this.dbConn.nonquery("DELETE FROM tmp_verfuegt WHERE RefLagerplanungID IN(-1,-3)");
            // Clears the −2/−4 markers so that RefLagerplanungID can later hold a matched
            // LagerplanungID, which the non-first run of Make_TmpVerfügt writes into it.
            this.dbConn.nonquery("UPDATE tmp_verfuegt SET RefLagerplanungID=0 WHERE RefLagerplanungID<>0");
            // fpBestellt_Soll is still 0 for every row at this point, so this removes rows whose
            // committed amount is exactly zero.
            this.dbConn.nonquery("DELETE FROM tmp_verfuegt WHERE fpBestellt_Soll=0 AND fpVerfuegt_Soll=0");
            // MySQL evaluates single-table UPDATE assignments left to right, so fpBestellt_Soll
            // takes the old negative amount before fpVerfuegt_Soll is zeroed. For example, −5
            // becomes ordered 5 and committed 0, with eTag cleared. Swapping the two assignments
            // would write 0.
            this.dbConn.nonquery("UPDATE tmp_verfuegt SET fpBestellt_Soll=-fpVerfuegt_Soll,fpVerfuegt_Soll=0,eTag=0 WHERE fpVerfuegt_Soll<0");
        }

        /// <summary>
        /// Same pipeline as Make_TmpVerfügt_HELPER for the other purchase document family. A
        /// variant is resolved only for positions of the reserved type, no purchase-to-sales factor
        /// or rounding is applied, and components resolve to a variant only for Art 80.
        /// </summary>
        private void Make_TmpVerfügt_HELPER_BS(string PosTypen, string BelegTypen)
        {
            int startpos = 1;
            int stepsize = this.stepBestellungArtikelPositionenID;
            while (startpos < this.maxBestellungArtikelPositionenID)
            {
                // Format arguments: {0} position types, {1} document types, {2} the reserved
                // position type used in the variant join, {3} the closed-documents fragment, and
                // {4}/{5} the window bounds. AusgangslagerplatzID is written into the LagerplatzID
                // column. The filter below 1E-4 here applies to the unrounded difference.
                this.dbConn.nonquery(string.Format("INSERT INTO tmp_verfuegt (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,\n" +
                    "fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)\n " +
                    "SELECT eb.BelegID AS BestellungID,bap.BestellungArtikelPositionenID,v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,\n " +
                    " 0 AS fpBestellt_Soll,(bap.fpMenge-bap.fpAbgerufeneMenge) AS fpVerfuegt_Soll,0 AS fpLeih_Soll,bap.StuecklisteID AS StklstPosID,\n " +
                    "bap.AusgangslagerplatzID,IF(bap.StuecklisteID IS NULL,0,-1) AS RefLagerplanungID,bap.bPositionReservieren AS eTag\n " +
                    "FROM einkaufbeleg eb\n JOIN bestellungartikelpositionen bap ON eb.BelegID=bap.BestellungID\n " +
                    "LEFT JOIN varianten v ON (v.VariantenID=bap.ArtikelID AND bap.ePositionsTyp={2})\n " +
                    "LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID\n " +
                    "WHERE bap.ePositionsTyp IN({0}) AND eb.bWareErhalten=0 AND eb.BelegTyp IN({1}){3} AND\n " +
                    "bap.BestellungArtikelPositionenID BETWEEN {4} AND {5}\n " +
                    "HAVING ABS(fpVerfuegt_Soll)>=1E-4 AND (VariantenID IS NOT NULL OR StklstPosID IS NOT NULL)", PosTypen, BelegTypen, ((int)eBestellungPositionenTyp.reserviert).ToString(), sqlNurAbgeschlosseneBelege, startpos, startpos + stepsize - 1));
                startpos += stepsize;
                LagerKonsistenzForm.PerformStep();
            }
            // Same staging table as in the other helper; if it ran first, the table already exists
            // and only needs emptying.
            this.dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_verfuegt2 SELECT * FROM tmp_verfuegt WHERE FALSE");
            this.dbConn.nonquery("TRUNCATE tmp_verfuegt2");
            // First expansion level for this family: only Art 80 components resolve to a variant,
            // and there is no supplier article lookup. The −3/−2 marking follows the same Art 20
            // rule as in the other helper.
            this.dbConn.nonquery(string.Format("INSERT INTO tmp_verfuegt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)\n" +
                "SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,\n" +
                "v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,\n" +
                "0 AS fpBestellt_Soll,(sp1.fpMenge * tv.fpVerfuegt_Soll) AS fpVerfuegt_Soll,0 AS fpLeih_Soll,\n" +
                "IF(sp1.Art=20,sp1.ArtikelID,sp1.Stklst_PosID) AS StklstPosID,\n" +
                "sp1.LagerplatzID,IF(sp1.Art=20,-3,-2) AS RefLagerplanungID,tv.eTag\n " +
                "FROM tmp_verfuegt tv\n " +
                "JOIN stklst_positionen sp1 ON tv.StklstPosID=sp1.StuecklistenID AND sp1.fpMenge<>0 AND sp1.ArtikelID<>-1 AND sp1.ArtikelID IS NOT NULL AND sp1.Art IN({0})\n " +
                "LEFT JOIN varianten v ON (v.VariantenID=sp1.ArtikelID AND sp1.Art=80)\n " +
                "LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID\n " +
                "WHERE tv.RefLagerplanungID=-1\n " +
                "HAVING (StklstPosID IS NOT NULL OR VariantenID IS NOT NULL)", PosTypen));
            this.dbConn.nonquery("INSERT INTO tmp_verfuegt SELECT * FROM tmp_verfuegt2");
            this.dbConn.nonquery("TRUNCATE tmp_verfuegt2");
            // Second level for nested lists marked −3, producing −4 rows with the same Art 80
            // variant rule.
            this.dbConn.nonquery(string.Format("INSERT INTO tmp_verfuegt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)\n" +
                "SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,\n" +
                "v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,\n" +
                "0 AS fpBestellt_Soll,(sp2.fpMenge * tv.fpVerfuegt_Soll) AS fpVerfuegt_Soll,0 AS fpLeih_Soll,\n" +
                "sp2.Stklst_PosID AS StklstPosID,\n" +
                "sp2.LagerplatzID,-4 AS RefLagerplanungID,tv.eTag\n " +
                "FROM tmp_verfuegt tv\n " +
                "JOIN stklst_positionen sp2 ON tv.StklstPosID=sp2.StuecklistenID AND sp2.fpMenge<>0 AND sp2.ArtikelID<>-1 AND sp2.ArtikelID IS NOT NULL AND sp2.Art IN({0})\n " +
                "LEFT JOIN varianten v ON (v.VariantenID=sp2.ArtikelID AND sp2.Art=80)\n " +
                "LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID\n " +
                "WHERE tv.RefLagerplanungID=-3 AND (sp2.StuecklistenID IS NOT NULL OR v.VariantenID IS NOT NULL)", PosTypen));
            this.dbConn.nonquery("INSERT INTO tmp_verfuegt SELECT * FROM tmp_verfuegt2");
            this.dbConn.nonquery("TRUNCATE tmp_verfuegt2");
            // Same cleanup sequence as the other helper: drop expanded parents, reset markers,
            // drop zero rows, and move negative committed amounts into ordered amounts. The last
            // step again relies on left-to-right assignment.
            this.dbConn.nonquery("DELETE FROM tmp_verfuegt WHERE RefLagerplanungID IN(-1,-3)");
            this.dbConn.nonquery("UPDATE tmp_verfuegt SET RefLagerplanungID=0 WHERE RefLagerplanungID<>0");
            this.dbConn.nonquery("DELETE FROM tmp_verfuegt WHERE fpBestellt_Soll=0 AND fpVerfuegt_Soll=0");
            this.dbConn.nonquery("UPDATE tmp_verfuegt SET fpBestellt_Soll=-fpVerfuegt_Soll,fpVerfuegt_Soll=0,eTag=0 WHERE fpVerfuegt_Soll<0");
        }


        /// <summary>
        /// On the first run, fills tmp_verfuegt from both purchase document families and
        /// post-processes it. On a later run, it links the existing rows to stored lagerplanung
        /// entries and tags those entries. Either way it sets tmpVerfügt and advances progress
        /// once.
        /// </summary>
        private void Make_TmpVerfügt(bool FirstRun)
        {
            if (FirstRun)
            {
              
                // Each document type code is the bitwise OR of a purchase document kind and a
                // document category flag. The result is a two-value comma list for the SQL IN
                // clause: delivery advice plus purchase, and return order plus purchase return.
                string BelegTypen = string.Format("{0},{1}", ((int)eEinkaufBelegTyp.LiefAvis | (int)eBelegTyp.bt_Einkauf),
                                                             ((int)eEinkaufBelegTyp.Retourenauftrag | (int)eBelegTyp.bt_EinkaufRetoure));
             
                // Regular purchase documents use the verfügtPosTypen list. The same list also
                // filters the bill-of-material Art values inside the helper.
                Make_TmpVerfügt_HELPER(verfügtPosTypen, BelegTypen);
                BelegTypen = string.Format("{0},{1}", ((int)eEinkaufBelegTyp.LiefAvis | (int)eBelegTyp.bt_EinkaufBS),
                                                      ((int)eEinkaufBelegTyp.Retourenauftrag | (int)eBelegTyp.bt_EinkaufBSRetoure));

                // This family passes only the reserved position type, which the helper uses both
                // as the position filter and as the allowed component Art.
                Make_TmpVerfügt_HELPER_BS(((int)eBestellungPositionenTyp.reserviert).ToString(), BelegTypen);

                // These two run only after both helpers have written into tmp_verfuegt.
                _Bestellt_Verfügt_abgleichen();
                _update_TmpVerfügt("fpObjVerfuegt_Soll", "fpVerfuegt_Soll");
            }
            else
            {
                // Rows without stock management lose their storage place before matching, so they
                // are looked up and later summed without one.
                this.dbConn.nonquery("UPDATE tmp_verfuegt SET LagerplatzID=NULL WHERE bBestandfuehrung=0");
                object obj;
                // COALESCE prefers StklstPosID2 when it is set and falls back to StklstPosID.
                DatabaseLibrary.ZephirDataTable dt = new DatabaseLibrary.ZephirDataTable(dbConn, "SELECT PIdx,VariantenID,LagerplatzID,BestellungID," +
                    "BestellungArtikelPositionenID,COALESCE(StklstPosID2,StklstPosID) AS StklstPosID,fpVerfuegt_Soll FROM tmp_verfuegt");
                while (!dt.EOF)
                {
                    // Only rows with a variant and a positive amount are matched. Rows whose
                    // negative amount the helpers moved into fpBestellt_Soll have 0 here and are
                    // skipped.
                    if (!dt.IsDBNull("VariantenID") && dt.GetDecimal("fpVerfuegt_Soll") > 0)
                    {
                        // Looks for a committed planning entry whose variant, amount, storage
                        // place, document, document position and bill-of-material position all
                        // equal this row. A NULL StklstPosID is compared with IS NULL, because =
                        // NULL never matches in SQL.
                        obj = this.dbConn.getScalar("SELECT LagerplanungID FROM lagerplanung WHERE ePlanungsTyp=" + ((int)eLagerbereichstyp.lbtVerfuegt).ToString() +
                            " AND VariantenID=" + dt.GetInt32("VariantenID").ToString() +
                            " AND fpMenge=" + DatabaseLibrary.DbTools.ValueToDBValue(dt.GetDecimal("fpVerfuegt_Soll")) +
                            this.Format_LagerplatzID(dt.GetValue("LagerplatzID")) +
                            " AND WaWiBelegID=" + dt.GetInt32("BestellungID").ToString() +
                            " AND StklstPosID" + (dt.IsDBNull("StklstPosID") ? " IS NULL" : "=" + dt.GetString("StklstPosID")) +
                            " AND WaWiBelegPosID=" + dt.GetInt32("BestellungArtikelPositionenID").ToString());
                        // On a match, the planning entry is tagged and its ID is stored in
                        // RefLagerplanungID. Without a match, the row keeps the 0 set during the
                        // first run.
                        if (obj != null)
                        {
                            this.dbConn.nonquery("UPDATE lagerplanung SET CheckTag=" + ((int)Lagerkonsistenzcheck.eCheckTag.MengeHat_LagerplanungID).ToString() + " WHERE LagerplanungID=" + obj.ToString());
                            this.dbConn.nonquery("UPDATE tmp_verfuegt SET RefLagerplanungID=" + obj.ToString() + " WHERE PIdx=" + dt.GetInt32("PIdx").ToString());
                        }
                    }
                    dt.Next();
                }
                // Multi-table UPDATE: sets CheckTag2 on every planning entry referenced by a row
                // with a non-zero amount, stock management on, and eTag 0. Rows left at
                // RefLagerplanungID 0 only join a LagerplanungID of 0.
                this.dbConn.nonquery("UPDATE lagerplanung lp,tmp_verfuegt tv\n SET lp.CheckTag2=" + ((int)Lagerkonsistenzcheck.eCheckTag.MengeHat_LagerplanungID).ToString() + "\n" +
                    "WHERE lp.LagerplanungID=tv.RefLagerplanungID AND tv.fpVerfuegt_Soll<>0 AND tv.bBestandfuehrung=1 and tv.eTag=0");
            }
            // Set on both paths once tmp_verfuegt has been filled or matched.
            this.tmpVerfügt = true;
            LagerKonsistenzForm.PerformStep();
        }

        /// <summary>
        /// Rebuilds tmp_diff_lagerplanung with one row per variant and storage place where any
        /// target total differs from its actual planning total.
        /// </summary>
        private void Make_TmpDiffLagerplanung()
        {
            // tmpTable is inserted between DROP/CREATE and TABLE, so when it is not empty it must
            // end with a space.
            this.dbConn.nonquery("DROP " + tmpTable + "TABLE IF EXISTS tmp_diff_lagerplanung");

            // Every UNION ALL branch has the same column layout, with 0 everywhere except its own
            // sum column. The outer SUM per variant and place therefore combines one Soll or Ist
            // figure from each source. Actual values come from lagerplanung by planning type.
            // Target values come from the tmp tables: tmp_reserviert and tmp_inproduktion
            // contribute their fpVerfuegt_Soll column, and tmp_retoure maps its ordered and
            // committed sums to the two return columns. The JOIN drops IDs without a variant.
            // HAVING keeps a group if any pair differs by at least 1E-4: committed target 5
            // against actual 4.5 differs by 0.5, so that row is kept.
            this.dbConn.nonquery("CREATE " + tmpTable + "TABLE tmp_diff_lagerplanung ENGINE=MYISAM (\n" +
            "SELECT a.VariantenID,LagerplatzID,v.aArtikelNummer,v.aBez,\n" +
            "SUM(a.fpBestellt_Soll) AS fpBestellt_Soll,SUM(a.fpBestellt_Ist) AS fpBestellt_Ist,\n" +
            "SUM(a.fpVerfuegt_Soll) AS fpVerfuegt_Soll,SUM(a.fpVerfuegt_Ist) AS fpVerfuegt_Ist,\n" +
            "SUM(a.fpRetoureEK_Soll) AS fpRetoureEK_Soll,SUM(a.fpRetoureEK_Ist) AS fpRetoureEK_Ist,\n" +
            "SUM(a.fpRetoureVK_Soll) AS fpRetoureVK_Soll,SUM(a.fpRetoureVK_Ist) AS fpRetoureVK_Ist,\n" +
            "SUM(a.fpReserviert_Soll) AS fpReserviert_Soll,SUM(a.fpReserviert_Ist) AS fpReserviert_Ist,\n" +
            "SUM(a.fpInProduktion_Soll) AS fpInProduktion_Soll,SUM(a.fpInProduktion_Ist) AS fpInProduktion_Ist,\n" +
            "SUM(a.fpLeih_Soll) AS fpLeih_Soll\n" +
            "FROM\n" +
            "(SELECT VariantenID,LagerplatzID,\n" +
            "0 AS fpBestellt_Soll,SUM(fpMenge) AS fpBestellt_Ist,\n" +
            "0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,\n" +
            "0 AS fpLeih_Soll,\n" +
            "0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,\n" +
            "0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,\n" +
            "0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,\n" + 
            "0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist\n" +
            "FROM lagerplanung\n" +
            "WHERE ePlanungsTyp=" + ((int)eLagerbereichstyp.lbtBestellt).ToString() + "\n" +
            "GROUP BY VariantenID,LagerplatzID\n" +
            "UNION ALL\n" +
            "SELECT VariantenID,LagerplatzID,\n" +
            "0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,\n" +
            "0 AS fpVerfuegt_Soll,SUM(fpMenge) AS fpVerfuegt_Ist,\n" +
            "0 AS fpLeih_Soll,\n" +
            "0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,\n" +
            "0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,\n" +
            "0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,\n" +
            "0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist\n" +
            "FROM lagerplanung\n" +
            "WHERE ePlanungsTyp=" + ((int)eLagerbereichstyp.lbtVerfuegt).ToString() + "\n" +
            "GROUP BY VariantenID,LagerplatzID\n" +
            "UNION ALL\n" +
            "SELECT VariantenID,LagerplatzID,\n" +
            "0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,\n" +
            "0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,\n" +
            "0 AS fpLeih_Soll,\n" +
            "0 AS fpReserviert_Soll,SUM(fpMenge) AS fpReserviert_Ist,\n" +
            "0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,\n" +
            "0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,\n" +
            "0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist\n" +
            "FROM lagerplanung\n" +
            "WHERE ePlanungsTyp=" + ((int)eLagerbereichstyp.lbtReserviert).ToString() + "\n" +
            "GROUP BY VariantenID,LagerplatzID\n" +
            "UNION ALL\n" +
            "SELECT VariantenID,LagerplatzID,\n" +
            "0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,\n" +
            "0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,\n" +
            "0 AS fpLeih_Soll,\n" +
            "0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,\n" +
            "0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,\n" +
            "0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,\n" +
            "0 AS fpInProduktion_Soll,SUM(fpMenge) AS fpInProduktion_Ist\n" +
            "FROM lagerplanung\n" +
            "WHERE ePlanungsTyp=" + ((int)eLagerbereichstyp.lbtInProduktion).ToString() + "\n" +
            "GROUP BY VariantenID,LagerplatzID\n" +
            "UNION ALL\n" +
            "SELECT VariantenID,LagerplatzID,\n" +
            "0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,\n" +
            "0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,\n" +
            "0 AS fpLeih_Soll,\n" +
            "0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,\n" +
            "0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,\n" +
            "0 AS fpRetoureVK_Soll,SUM(fpMenge) AS fpRetoureVK_Ist,\n" +
            "0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist\n" +
            "FROM lagerplanung\n" +
            "WHERE ePlanungsTyp=" + ((int)eLagerbereichstyp.lbtRetourenEK).ToString() + "\n" +
            "GROUP BY VariantenID,LagerplatzID\n" +
            "UNION ALL\n" +
            "SELECT VariantenID,LagerplatzID,\n" +
            "0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,\n" +
            "0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,\n" +
            "0 AS fpLeih_Soll,\n" +
            "0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,\n" +
            "0 AS fpRetoureEK_Soll,SUM(fpMenge) AS fpRetoureEK_Ist,\n" +
            "0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,\n" +
            "0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist\n" +
            "FROM lagerplanung\n" +
            "WHERE ePlanungsTyp=" + ((int)eLagerbereichstyp.lbtRetourenVK).ToString() + "\n" +
            "GROUP BY VariantenID,LagerplatzID\n" +

            "UNION ALL\n" +
            "SELECT VariantenID,LagerplatzID,\n" +
            "SUM(fpBestellt_Soll) AS fpBestellt_Soll,0 AS fpBestellt_Ist,\n" +
            "0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,\n" +
            "0 AS fpLeih_Soll,\n" +
            "0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,\n" +
            "0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,\n" +
            "0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,\n" +
            "0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist\n" +
            "FROM tmp_bestellt\n" +
            "GROUP BY VariantenID,LagerplatzID\n" +
            "UNION ALL\n" +
            "SELECT VariantenID,LagerplatzID,\n" +
            "0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,\n" +
            "SUM(fpVerfuegt_Soll) AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,\n" +
            "0 AS fpLeih_Soll,\n" +
            "0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,\n" +
            "0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,\n" +
            "0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,\n" +
            "0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist\n" +
            "FROM tmp_verfuegt\n" +
            "GROUP BY VariantenID,LagerplatzID\n" +
            "UNION ALL\n" +
            "SELECT VariantenID,LagerplatzID,\n" +
            "0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,\n" +
            "0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,\n" +
            "0 AS fpLeih_Soll,\n" +
            "SUM(fpVerfuegt_Soll) AS fpReserviert_Soll,0 AS fpReserviert_Ist,\n" +
            "0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,\n" +
            "0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,\n" +
            "0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist\n" +
            "FROM tmp_reserviert\n" +
            "GROUP BY VariantenID,LagerplatzID\n" +
            "UNION ALL\n" +
            "SELECT VariantenID,LagerplatzID,\n" +
            "0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,\n" +
            "0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,\n" +
            "0 AS fpLeih_Soll,\n" +
            "0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,\n" +
            "0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,\n" +
            "0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,\n" +
            "SUM(fpVerfuegt_Soll) AS fpInProduktion_Soll,0 AS fpInProduktion_Ist\n" +
            "FROM tmp_inproduktion\n" +
            "GROUP BY VariantenID,LagerplatzID\n" +
            "UNION ALL\n" +
            "SELECT VariantenID,LagerplatzID,\n" +
            "0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,\n" +
            "0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,\n" +
            "0 AS fpLeih_Soll,\n" +
            "0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,\n" +
            "SUM(fpBestellt_Soll) AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,\n" +
            "SUM(fpVerfuegt_Soll) AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,\n" +
            "0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist\n" +
            "FROM tmp_retoure\n" +
            "GROUP BY VariantenID,LagerplatzID\n" +
            ") a\n" +
            "JOIN varianten v ON v.VariantenID=a.VariantenID\n" +
            "GROUP BY a.VariantenID,a.LagerplatzID\n" +
            "HAVING (ABS(fpBestellt_Soll-fpBestellt_Ist-fpLeih_Soll)>=1E-4)OR\n" +
            "(ABS(fpVerfuegt_Soll-fpVerfuegt_Ist)>=1E-4)OR\n" +
            "(ABS(fpRetoureEK_Soll-fpRetoureEK_Ist)>=1E-4)OR\n" +
            "(ABS(fpRetoureVK_Soll-fpRetoureVK_Ist)>=1E-4)OR\n" +
            "(ABS(fpReserviert_Soll-fpReserviert_Ist)>=1E-4)OR\n" +
            "(ABS(fpInProduktion_Soll-fpInProduktion_Ist)>=1E-4))");
            // Advances progress once after the whole table is built.
            LagerKonsistenzForm.PerformStep();
        }
    }//end class
}
