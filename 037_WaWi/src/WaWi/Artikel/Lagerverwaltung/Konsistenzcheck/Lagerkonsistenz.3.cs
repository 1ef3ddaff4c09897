/*
 * Collects the open quantities of purchase-side order positions into the temporary table
 * tmp_retoure and links them to matching lagerplanung entries. Both this step and the tmp_verfuegt
 * step spread a row's quantity over the storage locations of the position's objects.
 * Make_TmpRetoureVK fills tmp_retoure with two INSERT ... SELECT statements and hands the result
 * to _update_TmpRetoure for the location split. It then looks up a lagerplanung entry for every
 * row and tags the entries it finds with CheckTag and CheckTag2. _update_TmpVerfügt runs the same
 * split on tmp_verfuegt in two passes, one for rows without and one for rows with StklstPosID. All
 * steps share dbConn and the temporary tables tmp_einkauffaktor, tmp_verfuegt and tmp_retoure, and
 * the splits edit ZephirDataTable buffers that are written back only by the final Update call.
 */
using DatabaseLibrary;
using WindowsControlLibrary.ZephirEinrichtung;
namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
    public partial class Lagerkonsistenz
    {
        /// <summary>
        /// With NurInserts false, Make_TmpTable first sets up tmp_retoure; with true, the new rows
        /// are added to whatever tmp_retoure already holds. After the inserts the rows are split by
        /// location, their locations are adjusted, they are matched against lagerplanung, and the
        /// form's progress bar moves one step.
        /// </summary>
        private void Make_TmpRetoureVK(bool NurInserts)
        {
            if (!NurInserts)
            {
                Make_TmpTable("tmp_retoure");
            }

            string pos70;
            string sql;
            // Both inserts use the shared verfügtPosTypen list extended by type 70, and
            // string.Format puts it into the IN({0}) slot.
            pos70 = verfügtPosTypen + "," + 70.ToString();
            // First insert, one row per position in its own document: fpVerfuegt_Soll =
            // ROUND((fpMenge - fpAbgerufeneMenge) * factor, NKS), with factor 1 when no
            // tmp_einkauffaktor row matches. For example, 10 ordered, 4 called off and factor 2.5
            // give 15. The OR in the variant join yields a row for the position article and for
            // each sp1 or sp2 article. The last WHERE test drops the sp1 article whenever an sp2
            // row exists. The location is taken from sp2 first, then sp1, then the position, and
            // HAVING discards quantities below 1E-4.
            sql = "INSERT INTO tmp_retoure (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,\n" + "fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,ePlanungTyp)\n" + "SELECT eb.BelegID,bap.BestellungArtikelPositionenID,v.VariantenID,ba.bBestandfuehrung,0,\n" + "ROUND((bap.fpMenge-bap.fpAbgerufeneMenge)*IFNULL(ek.fpFaktorEkZuVk,1)," + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString() + ") AS fpVerfuegt_Soll,\n" + "0,sp1.Stklst_PosID,sp2.Stklst_PosID,COALESCE(sp2.LagerplatzID,sp1.LagerplatzID,bap.LagerplatzID),6\n" + " FROM bestellungartikelpositionen bap\n" + " JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID\n" + " LEFT JOIN stklst_positionen sp1 ON sp1.StuecklistenID=bap.StuecklisteID AND sp1.StuecklistenID=99999999\n" + " LEFT JOIN stklst_positionen sp2 ON sp2.StuecklistenID=sp1.ArtikelID AND sp1.Art=20\n" + " JOIN varianten v ON v.VariantenID=bap.ArtikelID OR v.VariantenID=sp1.ArtikelID OR v.VariantenID=sp2.ArtikelID\n" + " JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID\n" + " LEFT JOIN tmp_einkauffaktor ek ON bap.EKFaktorID=ek.EKFaktorID\n" + " WHERE bap.ePositionsTyp IN({0}) AND bap.fpMenge>0 AND\n" + " eb.BelegTyp IN({1},{2})" + sqlNurAbgeschlosseneBelege + " AND\n" + " (v.VariantenID<>sp1.ArtikelID OR sp2.ArtikelID IS NULL)\n" + " HAVING ABS(fpVerfuegt_Soll)>=1E-4";

            // The two numbers after the type list fill the BelegTyp IN slots.
            // sqlNurAbgeschlosseneBelege is pasted directly after that list and before " AND", so
            // it must be valid SQL continuation text.
            dbConn.nonquery(string.Format(sql, pos70, -2147483639, 9));
            // Second insert, same shape, but the quantity comes from each einkaufartikelpositionen
            // row linked to the position. The document is that row's BelegID and ePlanungTyp is
            // -6, so every linked row adds its own open quantity.
            sql = "INSERT INTO tmp_retoure (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,\n" + "fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,ePlanungTyp)\n" + "SELECT eb.BelegID,bap.BestellungArtikelPositionenID,v.VariantenID,ba.bBestandfuehrung,0,\n" + "ROUND((eap.fpMenge-eap.fpAbgerufeneMenge)*IFNULL(ek.fpFaktorEkZuVk,1)," + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString() + ") AS fpVerfuegt_Soll,\n" + "0,sp1.Stklst_PosID,sp2.Stklst_PosID,COALESCE(sp2.LagerplatzID,sp1.LagerplatzID,bap.LagerplatzID),-6\n" + "FROM bestellungartikelpositionen bap\n" + "JOIN einkaufartikelpositionen eap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\n" + "JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID\n" + "LEFT JOIN stklst_positionen sp1 ON sp1.StuecklistenID=bap.StuecklisteID AND sp1.StuecklistenID=99999999\n" + "LEFT JOIN stklst_positionen sp2 ON sp2.StuecklistenID=sp1.ArtikelID AND sp1.Art=20\n" + "JOIN varianten v ON v.VariantenID=bap.ArtikelID OR v.VariantenID=sp1.ArtikelID OR v.VariantenID=sp2.ArtikelID\n" + "JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID\n" + "LEFT JOIN tmp_einkauffaktor ek ON bap.EKFaktorID=ek.EKFaktorID\n" + "WHERE bap.ePositionsTyp IN({0}) AND bap.fpMenge>0 AND\n" + "eb.BelegTyp IN({1},{2})" + sqlNurAbgeschlosseneBelege + " AND\n" + "(v.VariantenID<>sp1.ArtikelID OR sp2.ArtikelID IS NULL)\n" + "HAVING ABS(fpVerfuegt_Soll)>=1E-4";

            dbConn.nonquery(string.Format(sql, pos70, -2147483639, 9));

            // The split runs before the location nulling below, so rows of non-stock-managed
            // articles are split too and only lose their location afterwards.
            this._update_TmpRetoure("fpObjVerfuegt_Soll", "fpVerfuegt_Soll");
            // Rows of articles without stock management keep no location, so the lagerplanung
            // lookup below receives a null LagerplatzID for them.
            dbConn.nonquery("UPDATE tmp_retoure SET LagerplatzID=NULL WHERE bBestandfuehrung=0");
            ZephirDataTable zephirDataTable;
            // Read-only snapshot that already includes the rows created by the split; matches are
            // written back with SQL keyed by PIdx, not through this buffer.
            zephirDataTable = new ZephirDataTable(dbConn, "SELECT * FROM tmp_retoure");
            object lagerplanungID;
            while (!zephirDataTable.EOF)
            {
                if (!zephirDataTable.IsDBNull("VariantenID"))
                {
                    // Matches on planning type 6, variant, exact quantity, location, document and
                    // position. The planning type stays 6 for rows from both inserts. Because the
                    // quantity must be equal, a split row holding 6 of 10 only finds an entry of
                    // exactly 6.
                    lagerplanungID = dbConn.getScalar("SELECT LagerplanungID FROM lagerplanung WHERE ePlanungsTyp=" + 6 + " AND VariantenID=" + zephirDataTable.GetInt32("VariantenID").ToString() + " AND fpMenge=" + DbTools.ValueToDBValue(zephirDataTable.GetDecimal("fpVerfuegt_Soll")) + Format_LagerplatzID(zephirDataTable.GetValue("LagerplatzID")) + " AND WaWiBelegID=" + zephirDataTable.GetInt32("BestellungID").ToString() + " AND WaWiBelegPosID=" + zephirDataTable.GetInt32("BestellungArtikelPositionenID").ToString());
                    // When the scalar query returns null, the row gets no RefLagerplanungID and no
                    // planning entry is tagged.
                    if (lagerplanungID != null)
                    {
                        // Tags the planning entry as found by this check before the row stores the
                        // reference to it.
                        dbConn.nonquery("UPDATE lagerplanung SET CheckTag=6 WHERE LagerplanungID=" + lagerplanungID.ToString());
                        dbConn.nonquery("UPDATE tmp_retoure SET RefLagerplanungID=" + lagerplanungID.ToString() + " WHERE PIdx=" + zephirDataTable.GetInt32("PIdx").ToString());
                    }
                }
                zephirDataTable.Next();
            }

            // Second tag, set in one multi-table UPDATE, only for referenced entries whose row has
            // a non-zero quantity and a stock-managed article.
            dbConn.nonquery("UPDATE lagerplanung lp,tmp_retoure tr\n SET lp.CheckTag2=6\n WHERE lp.LagerplanungID=tr.RefLagerplanungID AND tr.fpVerfuegt_Soll<>0 AND tr.bBestandfuehrung=1");

            LagerKonsistenzForm.PerformStep();
        }

        /// <summary>
        /// Axz is the alias of the summed object quantity in the location queries, and Bxz is the
        /// tmp_verfuegt column that holds the target quantity. Only "fpVerfuegt_Soll" and
        /// "fpBestellt_Soll" add quantity columns to copies; any other value leaves both out.
        /// Quantity covered by objects at another location moves to a copied row at that location,
        /// and the rest stays on the original row. Rows that have StklstPosID2 are read by neither
        /// pass.
        /// </summary>
        private void _update_TmpVerfügt(string Axz, string Bxz)
        {
            ZephirDataTable zephirDataTable;
            ZephirDataTable zephirDataTable2;
            string sql;
            int lagerplatzID;
            decimal sollMenge;
            decimal summe;
            int lagerplatzID2;
            decimal objMenge;
            // For each object location, positive quantities are summed under the Axz alias and
            // negative ones, negated, under fpObjVerfuegt_Leih. Objects that already have an
            // einkaufartikelobjekt row are excluded by the LEFT JOIN ... IS NULL test.
            sql = "SELECT bao.LagerplatzID,bap.fpMenge,SUM(IF(bao.fpMenge>0,bao.fpMenge,0)) AS {0},-SUM(IF(bao.fpMenge<0,bao.fpMenge,0)) AS fpObjVerfuegt_Leih\n" + " FROM bestellungartikelpositionen bap\n" + " JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID\n" + " JOIN bestellungartikelobjekt bao ON bap.BestellungArtikelPositionenID=bao.BestellungArtikelPositionenID\n" + " LEFT JOIN einkaufartikelobjekt eao ON bao.BestellungArtikelObjektID=eao.BestellungArtikelObjektID\n" + " WHERE bap.BestellungArtikelPositionenID={1} AND eao.EinkaufArtikelObjektID IS NULL\n" + " GROUP BY bao.LagerplatzID";
            // Editable buffer over the rows without StklstPosID, keyed by PIdx. Changes made
            // through the indexer and DeleteRow reach the table with the Update call after the
            // loop.
            zephirDataTable = new ZephirDataTable(dbConn, "tmp_verfuegt", "SELECT * FROM tmp_verfuegt WHERE StklstPosID IS NULL", null, new string[]
    {
            "PIdx"
    });
            while (!zephirDataTable.EOF)
            {
                // One location query per row; zephirDataTable2 then serves as a work list, and
                // each location is removed from it once handled.
                zephirDataTable2 = new ZephirDataTable(dbConn, string.Format(sql, Axz, zephirDataTable.GetInt32("BestellungArtikelPositionenID")));
                if (zephirDataTable2.RowCount > 0)
                {
                    zephirDataTable2.First();
                    sollMenge = zephirDataTable.GetDecimal(Bxz);

                    // Rows with a zero or negative target quantity are left unchanged.
                    if (sollMenge > decimal.Zero)
                    {
                        lagerplatzID = zephirDataTable.GetNullsafeInt("LagerplatzID");
                        summe = default(decimal);

                        zephirDataTable2.First();
                        while (!zephirDataTable2.EOF)
                        {
                            objMenge = zephirDataTable2.GetDecimal(Axz);

                            lagerplatzID2 = zephirDataTable2.GetNullsafeInt("LagerplatzID");
                            // The object location differs from the row's, so this group's quantity
                            // has to leave the row.
                            if (lagerplatzID2 != lagerplatzID)
                            {
                                // When only one group is left and it covers exactly the target,
                                // the row itself moves there instead of being copied. For example,
                                // target 10 with all 10 objects at location B.
                                if (zephirDataTable2.RowCount == 1 && objMenge == sollMenge)
                                {
                                    zephirDataTable["LagerplatzID"] = zephirDataTable2.GetNullsafeInt("LagerplatzID");
                                }
                                else
                                {
                                    // The parameter list names the columns written to the copy.
                                    // LagerplatzID gets the group's location, the target column
                                    // gets objMenge and the other quantity column gets 0; PIdx is
                                    // not among the listed columns.
                                    ParameterArray parameter;
                                    parameter = new ParameterArray(new Parameter[]
            {
                                    new Parameter("BestellungID"),
                                    new Parameter("BestellungArtikelPositionenID"),
                                    new Parameter("VariantenID"),
                                    new Parameter("fpLeih_Soll"),
                                    new Parameter("StklstPosID"),
                                    new Parameter("StklstPosID2"),
                                    new Parameter("bBestandfuehrung"),
                                    new Parameter("LagerplatzID",zephirDataTable2.GetValue("LagerplatzID")),
                                    new Parameter("RefLagerplanungID"),
                                    new Parameter("eTag")
            });
                                    if (Bxz == "fpVerfuegt_Soll")
                                    {
                                        parameter.Add(new Parameter(Bxz, objMenge));
                                        parameter.Add(new Parameter("fpBestellt_Soll", 0));
                                    }
                                    else if (Bxz == "fpBestellt_Soll")
                                    {
                                        parameter.Add(new Parameter("fpVerfuegt_Soll", 0));
                                        parameter.Add(new Parameter(Bxz, objMenge));
                                    }

                                    // The row is staged in tmp_verfuegt2 and copied back, because
                                    // MySQL cannot refer to one temporary table twice in a single
                                    // INSERT ... SELECT. The TRUNCATE leaves only the current row
                                    // in the staging table.
                                    dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_verfuegt2 SELECT * FROM tmp_verfuegt WHERE FALSE");
                                    dbConn.nonquery("TRUNCATE tmp_verfuegt2");
                                    dbConn.InsertSelect("tmp_verfuegt2", "tmp_verfuegt", "PIdx=" + zephirDataTable.GetString("PIdx"), parameter.ToArray());
                                    dbConn.InsertSelect("tmp_verfuegt", "tmp_verfuegt2", null, parameter.ToArray());

                                    // The original keeps what the copy did not take; target 10
                                    // with 6 objects at B leaves 4.
                                    zephirDataTable[Bxz] = zephirDataTable.GetDecimal(Bxz) - objMenge;
                                }
                                // summe totals all quantity moved away so far, whether by moving
                                // the row or by copying.
                                summe += objMenge;
                                // Removing the handled group lowers RowCount, which the
                                // single-group tests rely on. The rewind below revisits an
                                // own-location group that was passed while other groups remained.
                                zephirDataTable2.RemoveRow();
                                if (zephirDataTable2.EOF && zephirDataTable2.RowCount > 0) // back to an own-location row passed over earlier
                                    zephirDataTable2.First();
                            }
                            else
                            {
                                // The own-location group is settled only when it is the last group
                                // left, so every other location has been subtracted first.
                                if (zephirDataTable2.RowCount == 1)
                                {
                                    // For example, target 10 with groups A (own) 4 and B 6. B is
                                    // copied with 6 and the original drops to 4; A is then last,
                                    // and restMenge = 10 - 6 = 4. If nothing was moved, restMenge
                                    // equals the target and no write is made.
                                    if (summe < sollMenge)
                                    {
                                        decimal restMenge;
                                        restMenge = sollMenge - summe;
                                        if (restMenge != sollMenge)
                                        {
                                            zephirDataTable[Bxz] = restMenge;
                                        }
                                    }
                                    else
                                    {
                                        // The whole target went to other locations, so the
                                        // original row is dropped from the buffer.
                                        zephirDataTable.DeleteRow();
                                    }
                                    zephirDataTable2.RemoveRow();
                                }
                                // Skips the own-location group while other groups still remain in
                                // the work list.
                                zephirDataTable2.Next();
                            }//!if (lagerplatzID2 != lagerplatzID)
                        }//!while (!zephirDataTable2.EOF)
                    }//!if (sollMenge > decimal.Zero)

                    // Both paths advance the outer cursor exactly once; the continue only skips
                    // the Next below.
                    if (zephirDataTable2.RowCount == 0)
                    {
                        zephirDataTable.Next();
                        continue;
                    }
                }//!if (zephirDataTable2.RowCount > 0)
                zephirDataTable.Next();
            }//!while (!zephirDataTable.EOF)
            zephirDataTable.Update();

            // Location query for stklst rows. Quantities are object quantities times the
            // position's open quantity, grouped per stklst position and object location. A missing
            // object location falls back to the stklst location, then to the default warehouse
            // passed as {3}. Only stock-managed components with an open quantity of at least 1E-4
            // are included.
            sql = "SELECT COALESCE(so1.LagerplatzID,sp1.LagerplatzID,{3}) AS LagerplatzID,(bap.fpMenge-bap.fpAbgerufeneMenge)*sp1.fpMenge,\n" + "SUM(IF(so1.fpMenge*(bap.fpMenge-bap.fpAbgerufeneMenge)>0,so1.fpMenge*(bap.fpMenge-bap.fpAbgerufeneMenge),0)) AS {0},\n" + "-SUM(IF(so1.fpMenge*(bap.fpMenge-bap.fpAbgerufeneMenge)<0,so1.fpMenge*(bap.fpMenge-bap.fpAbgerufeneMenge),0)) AS fpObjVerfuegt_Leih\n" + " FROM bestellungartikelpositionen bap\n" + " JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID\n" + " JOIN stklst_positionen sp1 ON bap.StuecklisteID=sp1.StuecklistenID AND sp1.Stklst_PosID={2}\n" + " LEFT JOIN stklst_posobj so1 ON sp1.Stklst_PosID=so1.StklstPosID\n" + " JOIN varianten v ON sp1.ArtikelID=v.VariantenID\n" + " JOIN basisartikel b ON v.BasisArtikelID=b.BasisArtikelID\n" + " WHERE bap.BestellungArtikelPositionenID={1} AND b.bBestandfuehrung=1 AND StuecklisteID IS NOT NULL AND\n" + " ABS(bap.fpMenge-bap.fpAbgerufeneMenge)>=1E-4\n" + " GROUP BY sp1.Stklst_PosID,so1.LagerplatzID";
            // The default warehouse ID serves both as the query fallback and as the location of
            // rows without one, so both sides of the comparison use the same value.
            lagerplatzID = LagerEinrichtung.GetEinrichtung().Standardlager.ID;
            // Second pass: only rows that have StklstPosID but no StklstPosID2.
            zephirDataTable = new ZephirDataTable(dbConn, "tmp_verfuegt", "SELECT * FROM tmp_verfuegt WHERE StklstPosID IS NOT NULL AND StklstPosID2 IS NULL", null, new string[]
    {
            "PIdx"
    });
            while (!zephirDataTable.EOF)
            {
                zephirDataTable2 = new ZephirDataTable(dbConn, string.Format(sql, new object[]
    {
            Axz,
            zephirDataTable.GetInt32("BestellungArtikelPositionenID"),
            zephirDataTable.GetString("StklstPosID"),
            lagerplatzID
    }));
                if (zephirDataTable2.RowCount > 0)
                {
                    zephirDataTable2.First();
                    sollMenge = zephirDataTable.GetDecimal(Bxz);
                    // A row without a location counts as being at the default warehouse.
                    lagerplatzID2 = (zephirDataTable.IsDBNull("LagerplatzID") ? lagerplatzID : zephirDataTable.GetInt32("LagerplatzID"));
                    // Unlike the first pass, there is no test for a positive target quantity
                    // before the groups are processed.
                    summe = default(decimal);

                    zephirDataTable2.First();
                    while (!zephirDataTable2.EOF)
                    {
                        objMenge = zephirDataTable2.GetDecimal(Axz);
                        if (zephirDataTable2.GetNullsafeInt("LagerplatzID") != lagerplatzID2)
                        {
                            // Here summe rises before the single-group test, so that test compares
                            // the total moved so far, not just this group.
                            summe += objMenge;
                            // The last group, with the total moved equal to the target, passes its
                            // quantity and location to the row itself instead of a copy being
                            // made.
                            if (zephirDataTable2.RowCount == 1 && sollMenge == summe)
                            {
                                zephirDataTable[Bxz] = objMenge;
                                zephirDataTable["LagerplatzID"] = zephirDataTable2.GetNullsafeInt("LagerplatzID");
                            }
                            else
                            {
                                ParameterArray parameter;

                                // The copy gets the same column list as in the first pass: the
                                // group's location in LagerplatzID and objMenge in the Bxz column.
                                parameter = new ParameterArray(new Parameter[]
                                {
                                new Parameter("BestellungID"),
                                new Parameter("BestellungArtikelPositionenID"),
                                new Parameter("VariantenID"),
                                new Parameter("fpLeih_Soll"),
                                new Parameter("StklstPosID"),
                                new Parameter("StklstPosID2"),
                                new Parameter("bBestandfuehrung"),
                                new Parameter("LagerplatzID",zephirDataTable2.GetValue("LagerplatzID")),
                                new Parameter("RefLagerplanungID"),
                                new Parameter("eTag")
                                });
                                if (Bxz == "fpVerfuegt_Soll")
                                {
                                    parameter.Add(new Parameter(Bxz, objMenge));
                                    parameter.Add(new Parameter("fpBestellt_Soll", 0));
                                }
                                else if (Bxz == "fpBestellt_Soll")
                                {
                                    parameter.Add(new Parameter("fpVerfuegt_Soll", 0));
                                    parameter.Add(new Parameter(Bxz, objMenge));
                                }
                                dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_verfuegt2 SELECT * FROM tmp_verfuegt WHERE FALSE");
                                dbConn.nonquery("TRUNCATE tmp_verfuegt2");
                                dbConn.InsertSelect("tmp_verfuegt2", "tmp_verfuegt", "PIdx=" + zephirDataTable.GetString("PIdx"), parameter.ToArray());
                                // As in the first pass, the original row is reduced by the
                                // quantity given to the copy.
                                dbConn.InsertSelect("tmp_verfuegt", "tmp_verfuegt2", null, parameter.ToArray());
                                zephirDataTable[Bxz] = zephirDataTable.GetDecimal(Bxz) - objMenge;
                            }
                            zephirDataTable2.RemoveRow();
                            if (zephirDataTable2.EOF && zephirDataTable2.RowCount > 0) // back to an own-location row passed over earlier
                                zephirDataTable2.First();
                        }
                        else
                        {
                            // As in the first pass, the own-location group is settled last. For
                            // example, target 8 with groups default (own) 5 and C 3: C is copied
                            // with 3, the original drops to 5, then restMenge = 8 - 3 = 5.
                            if (zephirDataTable2.RowCount == 1)
                            {
                                if (summe < sollMenge)
                                {
                                    decimal restMenge;

                                    restMenge = sollMenge - summe;
                                    if (restMenge != sollMenge)
                                    {
                                        zephirDataTable[Bxz] = restMenge;
                                    }
                                }
                                else
                                {
                                    // All of the target went to other locations, so the original
                                    // row is removed.
                                    zephirDataTable.DeleteRow();
                                }//!if (summe < sollMenge)

                                zephirDataTable2.RemoveRow();
                            }//!if (zephirDataTable2.RowCount == 1)
                            zephirDataTable2.Next();
                        }//!if (zephirDataTable2.GetNullsafeInt("LagerplatzID") != lagerplatzID2)
                    }//!while (!zephirDataTable2.EOF)

                    if (zephirDataTable2.RowCount == 0)
                    {
                        zephirDataTable.Next();
                        continue;
                    }//!if (zephirDataTable2.RowCount == 0)
                }//!if (zephirDataTable2.RowCount > 0)
                zephirDataTable.Next();
            }//!while (!zephirDataTable.EOF)

            // Writes the changes of the second pass back to tmp_verfuegt.
            zephirDataTable.Update();
        }

        /// <summary>
        /// Runs the first-pass split of _update_TmpVerfügt on tmp_retoure. Only rows with a
        /// non-zero Bxz whose BestellungID equals the position's own order are read. Rows whose
        /// document differs from that order keep the quantity and location they were inserted with.
        /// </summary>
        private void _update_TmpRetoure(string Axz, string Bxz)
        {
            ZephirDataTable zephirDataTable;
            ZephirDataTable zephirDataTable2;
            string sql;

            // Sums, per location, the positive quantities of the position's objects that are not
            // yet linked to an einkaufartikelobjekt row. HAVING drops groups below 1E-4, so zero
            // groups never cause a split.
            sql = "SELECT bao.LagerplatzID,bap.fpMenge,SUM(IF(bao.fpMenge>0,bao.fpMenge,0)) AS {0}\n" + " FROM bestellungartikelpositionen bap\n" + " JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID\n" + " JOIN bestellungartikelobjekt bao ON bap.BestellungArtikelPositionenID=bao.BestellungArtikelPositionenID\n" + " LEFT JOIN einkaufartikelobjekt eao ON bao.BestellungArtikelObjektID=eao.BestellungArtikelObjektID\n" + " WHERE bap.BestellungArtikelPositionenID={1} AND eao.EinkaufArtikelObjektID IS NULL\n" + " GROUP BY bao.LagerplatzID\n" + " HAVING {0}>=1E-4";
            zephirDataTable = new ZephirDataTable(dbConn, "tmp_retoure", "SELECT tr.*\n" + " FROM tmp_retoure tr\n" + " JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID=tr.BestellungArtikelPositionenID\n" + " WHERE " + Bxz + "<>0 AND bap.BestellungID=tr.BestellungID", null, new string[]
    {
            "PIdx"
    });
            while (!zephirDataTable.EOF)
            {
                zephirDataTable2 = new ZephirDataTable(dbConn, string.Format(sql, Axz, zephirDataTable.GetInt32("BestellungArtikelPositionenID")));
                if (zephirDataTable2.RowCount > 0)
                {
                    zephirDataTable2.First();
                    decimal sollMenge = zephirDataTable.GetDecimal(Bxz);
                    // A zero or negative target leaves the row untouched, even when object groups
                    // exist.
                    if (sollMenge > decimal.Zero)
                    {
                        int lagerplatzID = zephirDataTable.GetNullsafeInt("LagerplatzID");
                        decimal summe = default(decimal);
                        zephirDataTable2.First();
                        while (!zephirDataTable2.EOF)
                        {
                            decimal objMenge = zephirDataTable2.GetDecimal(Axz);
                            if (zephirDataTable2.GetNullsafeInt("LagerplatzID") != lagerplatzID)
                            {
                                // A single remaining group that equals the whole target moves the
                                // row instead of copying it.
                                if (zephirDataTable2.RowCount == 1 && objMenge == sollMenge)
                                {
                                    zephirDataTable["LagerplatzID"] = zephirDataTable2.GetNullsafeInt("LagerplatzID");
                                }
                                else
                                {
                                    // Copies get fpLeih_Soll 0 and no eTag column, unlike the
                                    // copies in tmp_verfuegt.
                                    ParameterArray parameter = new ParameterArray(new Parameter[]
                                    {
                                new Parameter("BestellungID"),
                                new Parameter("BestellungArtikelPositionenID"),
                                new Parameter("VariantenID"),
                                new Parameter("fpLeih_Soll",0),
                                new Parameter("StklstPosID"),
                                new Parameter("StklstPosID2"),
                                new Parameter("bBestandfuehrung"),
                                new Parameter("LagerplatzID",zephirDataTable2.GetValue("LagerplatzID")),
                                new Parameter("RefLagerplanungID")
                                    });
                                    if (Bxz == "fpBestellt_Soll")
                                    {
                                        parameter.Add(new Parameter(Bxz, objMenge));
                                        parameter.Add(new Parameter("fpVerfuegt_Soll", 0));
                                    }
                                    else if (Bxz == "fpVerfuegt_Soll")
                                    {
                                        parameter.Add(new Parameter("fpBestellt_Soll", 0));
                                        parameter.Add(new Parameter(Bxz, objMenge));
                                    }
                                    // Staged through tmp_retoure2 for the same single-statement
                                    // restriction on temporary tables; truncated so that only the
                                    // current row is copied.
                                    dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_retoure2 SELECT * FROM tmp_bestellt WHERE FALSE");
                                    dbConn.nonquery("TRUNCATE tmp_retoure2");
                                    dbConn.InsertSelect("tmp_retoure2", "tmp_retoure", "PIdx=" + zephirDataTable.GetString("PIdx"), parameter.ToArray());
                                    dbConn.InsertSelect("tmp_retoure", "tmp_retoure2", null, parameter.ToArray());
                                    // The original keeps the part not given to the copy.
                                    zephirDataTable[Bxz] = zephirDataTable.GetDecimal(Bxz) - objMenge;
                                }
                                summe += objMenge;
                                zephirDataTable2.RemoveRow();
                                if (zephirDataTable2.EOF && zephirDataTable2.RowCount > 0) // back to an own-location row passed over earlier
                                    zephirDataTable2.First();
                            }
                            else
                            {
                                // The own-location group is settled last: the remainder, target
                                // minus summe, stays on the row, or the row is deleted when
                                // nothing remains.
                                if (zephirDataTable2.RowCount == 1)
                                {
                                    if (summe < sollMenge)
                                    {
                                        decimal restMenge = sollMenge - summe;
                                        if (restMenge != sollMenge)
                                        {
                                            zephirDataTable[Bxz] = restMenge;
                                        }
                                    }
                                    else
                                    {
                                        zephirDataTable.DeleteRow();
                                    }
                                    zephirDataTable2.RemoveRow();
                                }
                                zephirDataTable2.Next();
                            }
                        }
                    }
                    // Each outer row advances exactly once, whichever branch was taken.
                    if (zephirDataTable2.RowCount == 0)
                    {
                        zephirDataTable.Next();
                        continue;
                    }
                }
                zephirDataTable.Next();
            }
            // Writes the moved locations, reduced quantities and deletions back to tmp_retoure.
            zephirDataTable.Update();
        }
    }
}
