/*
 * Reconciles the temporary table tmp_bestellt, which holds open order quantities per order
 * position, variant, bill-of-materials position and storage location. Make_TmpBestellt_HELPER and
 * Make_TmpBestellt_HELPER_BS fill it from positions of documents whose goods are not yet received,
 * expand bill-of-materials positions over two levels through the staging table tmp_bestellt2, then
 * reset markers and move negative quantities. _update_TmpBestellt redistributes each row's planned
 * quantity onto the storage locations of the matching objects, first for plain rows and then for
 * first-level bill-of-materials rows, splitting rows by copying them through tmp_bestellt2. It
 * only reads and rewrites existing rows, so it has to run after tmp_bestellt is filled.
 */
#region Using Directives

using System;
using WindowsControlLibrary.Belege;
using System.Text;
using System.Data;


using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;


using System.Windows.Forms;


#endregion

namespace LagerModul.Konsistenzcheck
{
    public partial class Lagerkonsistenz
    {
        #region Trotz langer Suche gefundene Hilfsprozesse oder Code-Restguts
        /// <summary>
        /// Axz names the result column in the object queries and Bxz the tmp_bestellt quantity
        /// column being redistributed; the code handles "fpBestellt_Soll" and "fpLeih_Soll" as Bxz
        /// values. Both passes walk tmp_bestellt row by row and move quantity from the row's own
        /// location to the locations where its objects actually are.
        /// </summary>
        private void _update_TmpBestellt(string Axz, string Bxz)
        {
            #region Prepared 1
            // Groups the position's objects that have no einkaufartikelobjekt yet by storage
            // location; positive object quantities are summed into the column named by Axz ({0}),
            // negative ones into fpObjVerfuegt_Leih as a positive sum; {1} is the order position
            // ID.
            var preparedObjAbgang = @"SELECT bao.LagerplatzID,bap.fpMenge,
 SUM(IF(bao.fpMenge>0,bao.fpMenge,0)) AS {0},-SUM(IF(bao.fpMenge<0,bao.fpMenge,0)) AS fpObjVerfuegt_Leih
 FROM bestellungartikelpositionen bap
 JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID
 JOIN bestellungartikelobjekt bao ON bap.BestellungArtikelPositionenID=bao.BestellungArtikelPositionenID
 LEFT JOIN einkaufartikelobjekt eao ON bao.BestellungArtikelObjektID=eao.BestellungArtikelObjektID
 WHERE bap.BestellungArtikelPositionenID={1} AND eao.EinkaufArtikelObjektID IS NULL # nur noch nicht überführte Objekte auswerten
 GROUP BY bao.LagerplatzID";
            #endregion
            #region TmpBestellt 1
            // Loads every tmp_bestellt row with PIdx as key column, so changes made through the
            // indexer and DeleteRow can be written back by Update at the end of the pass.
            ZephirDataTable dsTmpBestellt = new ZephirDataTable(dbConn, "tmp_bestellt", "SELECT * FROM tmp_bestellt"
                , null, new string[] { "PIdx" });
            while (!dsTmpBestellt.EOF)
            {
                #region > 1
                // One query per tmp_bestellt row, formatted with the Axz column name and the row's
                // order position ID.
                var dsBestellt = new ZephirDataTable(dbConn, string.Format(preparedObjAbgang, Axz, dsTmpBestellt.GetInt32("BestellungArtikelPositionenID")));
                if (dsBestellt.RowCount > 0)
                {
                    dsBestellt.First();
                    decimal menge = dsBestellt.GetDecimal(Axz);

                    // planmenge is the row's current Bxz quantity; rows with zero or negative
                    // quantity are skipped unchanged.
                    decimal planmenge = dsTmpBestellt.GetDecimal(Bxz);
                    if (menge > planmenge) menge = planmenge;

                    if (planmenge <= 0)
                    {
                        dsTmpBestellt.Next();
                        continue;
                    }

                    // The row's own location; the object group found there is handled last,
                    // because it only keeps what the other locations did not take.
                    int orgLagerplatzID = dsTmpBestellt.GetNullsafeInt("LagerplatzID");

                    decimal resmenge = 0;
                    dsBestellt.First();
                    while (!dsBestellt.EOF)
                    {
                        decimal ResObjMenge = dsBestellt.GetDecimal(Axz);
                        if (dsBestellt.GetNullsafeInt("LagerplatzID") != orgLagerplatzID)
                        {
                            #region > 1.1.
                            // A single group at another location that alone makes up the whole
                            // plan moves the row in place, e.g. planmenge 5 and one group of 5 at
                            // location 12 set Bxz to 5 and LagerplatzID to 12.
                            if (dsBestellt.RowCount == 1 && ResObjMenge + resmenge == planmenge)
                            {
                                dsTmpBestellt[Bxz] = ResObjMenge;
                                dsTmpBestellt["LagerplatzID"] = dsBestellt.GetNullsafeInt("LagerplatzID");
                            }
                            else
                            {
                                // Otherwise a copy of the row is made for the other location; the
                                // parameter list passed to both InsertSelect calls carries that
                                // location, ResObjMenge in the Bxz column and 0 in the other of
                                // fpBestellt_Soll and fpLeih_Soll.
                                ParameterArray pa = new ParameterArray(new Parameter[] {
                                    new Parameter("BestellungID", null),
                                    new Parameter("BestellungArtikelPositionenID", null),
                                    new Parameter("VariantenID", null),
                                    new Parameter("fpVerfuegt_Soll", 0),
                                    new Parameter("StklstPosID", null),
                                    new Parameter("StklstPosID2", null),
                                    new Parameter("bBestandfuehrung", null),
                                    new Parameter("LagerplatzID", dsBestellt.GetValue("LagerplatzID")),
                                    new Parameter("RefLagerplanungID", null)});
                                if (Bxz == "fpBestellt_Soll")
                                {
                                    pa.Add(new Parameter(Bxz, ResObjMenge));
                                    pa.Add(new Parameter("fpLeih_Soll", 0));
                                }
                                else if (Bxz == "fpLeih_Soll")
                                {
                                    pa.Add(new Parameter("fpBestellt_Soll", 0));
                                    pa.Add(new Parameter(Bxz, ResObjMenge));
                                }

                                // tmp_bestellt2 is created with tmp_bestellt's columns if absent
                                // and emptied, so it holds only the row with this PIdx when it is
                                // copied back into tmp_bestellt.
                                dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_bestellt2 SELECT * FROM tmp_bestellt WHERE FALSE");
                                dbConn.nonquery("TRUNCATE tmp_bestellt2");
                                dbConn.InsertSelect("tmp_bestellt2", "tmp_bestellt", "PIdx=" + dsTmpBestellt.GetString("PIdx"), pa.ToArray());
                                dbConn.InsertSelect("tmp_bestellt", "tmp_bestellt2", null, pa.ToArray());
                            }
                            #endregion
                            // resmenge sums what went to other locations; removing the group keeps
                            // it from being counted again after the cursor is reset to the first
                            // row.
                            resmenge += ResObjMenge;
                            dsBestellt.RemoveRow();
                            // An original-location row passed over earlier is still pending, so
                            // the cursor goes back to it once the end is reached.
                            if (dsBestellt.EOF && dsBestellt.RowCount > 0)
                                dsBestellt.First();
                        }
                        else
                        {
                            // The own-location group acts only once it is the last one left; while
                            // others remain, Next passes over it and the reset in the other branch
                            // brings the cursor back to it.
                            if (dsBestellt.RowCount == 1)
                            {
                                // The remainder stays at the own location, e.g. planmenge 10 with
                                // 4 sent elsewhere leaves 6 in Bxz; with nothing sent elsewhere
                                // the value is left untouched, and when the other locations took
                                // the whole plan or more the row is deleted.
                                if (resmenge < planmenge)
                                {
                                    decimal neuemenge = planmenge - resmenge;
                                    if (neuemenge != planmenge)
                                    {
                                        dsTmpBestellt[Bxz] = neuemenge;
                                    }
                                }
                                else
                                {
                                    dsTmpBestellt.DeleteRow();
                                }

                                dsBestellt.RemoveRow();
                            }
                            dsBestellt.Next();
                        }
                    }

                    // Both exits advance the outer cursor once per tmp_bestellt row: this one
                    // through continue, the other through the Next after the region.
                    if (dsBestellt.RowCount == 0)
                    {
                        dsTmpBestellt.Next();
                        continue;
                    }
                }
                #endregion
                
                dsTmpBestellt.Next();
            }

            // Writes this pass's indexer changes and deletions back before the second pass reloads
            // the table.
            dsTmpBestellt.Update();
            #endregion

            #region Update TmpBestellt mit Stklst-Pos Reservierung
            #region Prepared 2
            // Object quantity here is its per-unit quantity times the position's remaining
            // quantity (ordered minus called off); the location falls back from object to list
            // position to the standard location ({3}); {2} is the row's StklstPosID, only
            // stock-managed articles count, and positions with under 1E-4 remaining yield nothing.
            preparedObjAbgang = @"
SELECT COALESCE(so1.LagerplatzID,sp1.LagerplatzID,{3}) AS LagerplatzID,(bap.fpMenge-bap.fpAbgerufeneMenge)*sp1.fpMenge,
 SUM(IF(so1.fpMenge*(bap.fpMenge-bap.fpAbgerufeneMenge)>0,so1.fpMenge*(bap.fpMenge-bap.fpAbgerufeneMenge),0)) AS {0},
 -SUM(IF(so1.fpMenge*(bap.fpMenge-bap.fpAbgerufeneMenge)<0,so1.fpMenge*(bap.fpMenge-bap.fpAbgerufeneMenge),0)) AS fpObjVerfuegt_Leih
 FROM bestellungartikelpositionen bap 
 JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID 
 JOIN stklst_positionen sp1 ON bap.StuecklisteID=sp1.StuecklistenID AND sp1.Stklst_PosID={2}
 LEFT JOIN stklst_posobj so1 ON sp1.Stklst_PosID=so1.StklstPosID
 JOIN varianten v ON sp1.ArtikelID=v.VariantenID
 JOIN basisartikel b ON v.BasisArtikelID=b.BasisArtikelID
 WHERE bap.BestellungArtikelPositionenID={1} AND b.bBestandfuehrung=1 AND StuecklisteID IS NOT NULL
  AND ABS(bap.fpMenge-bap.fpAbgerufeneMenge)>=1E-4 # nur noch nicht überführte Objekte auswerten 
 GROUP BY sp1.Stklst_PosID,so1.LagerplatzID";
            #endregion
            // The standard storage location fills {3} in the query and is also used for rows whose
            // LagerplatzID is NULL, so both sides of the location comparison fall back to the same
            // value.
            var defStandardLagerplatzID = LagerEinrichtung.GetEinrichtung().Standardlager.ID;
            // Only first-level bill-of-materials rows, with StklstPosID set and StklstPosID2 NULL,
            // are redistributed in this pass.
            dsTmpBestellt = new ZephirDataTable(dbConn, "tmp_bestellt", "SELECT * FROM tmp_bestellt WHERE StklstPosID IS NOT NULL AND StklstPosID2 IS NULL"
                , null, new string[] { "PIdx" });
            while (!dsTmpBestellt.EOF)
            {
                #region > 1
                var dsBestellt = new ZephirDataTable(dbConn, 
                    string.Format(preparedObjAbgang, Axz, dsTmpBestellt.GetInt32("BestellungArtikelPositionenID"), dsTmpBestellt.GetString("StklstPosID"), defStandardLagerplatzID));
                if (dsBestellt.RowCount > 0)
                {
                    dsBestellt.First();
                    decimal menge = dsBestellt.GetDecimal(Axz);

                    decimal planmenge = dsTmpBestellt.GetDecimal(Bxz);
                    if (menge > planmenge) menge = planmenge;

                    int orgLagerplatzID = dsTmpBestellt.IsDBNull("LagerplatzID") ? defStandardLagerplatzID : dsTmpBestellt.GetInt32("LagerplatzID");
                    decimal resmenge = 0;
                    dsBestellt.First();
                    while (!dsBestellt.EOF)
                    {
                        if (!dsTmpBestellt.IsDBNull("StklstPosID"))
                        {
                            string stklstPosID = dsTmpBestellt.GetString("StklstPosID");
                            if (stklstPosID == "323" || stklstPosID == "323")
                                stklstPosID += "2";
                        }

                        decimal ResObjMenge = dsBestellt.GetDecimal(Axz);
                        if (dsBestellt.GetNullsafeInt("LagerplatzID") != orgLagerplatzID)
                        {
                            {
                                // Unlike the first pass, resmenge is increased before the test, so
                                // the single-group check compares planmenge with the total
                                // including this group.
                                resmenge += ResObjMenge;

                                if (dsBestellt.RowCount == 1 && planmenge == resmenge) // if Artikelcount == Lagerplatzcount
                                {
                                    dsTmpBestellt[Bxz] = ResObjMenge;
                                    dsTmpBestellt["LagerplatzID"] = dsBestellt.GetNullsafeInt("LagerplatzID");
                                }
                                else
                                {
                                    ParameterArray pa = new ParameterArray(new Parameter[] {
                                    new Parameter("BestellungID", null),
                                    new Parameter("BestellungArtikelPositionenID", null),
                                    new Parameter("VariantenID", null),
                                    new Parameter("fpVerfuegt_Soll", null),
                                    new Parameter("StklstPosID", null),
                                    new Parameter("StklstPosID2", null),
                                    new Parameter("bBestandfuehrung", null),
                                    new Parameter("LagerplatzID", dsBestellt.GetValue("LagerplatzID")),
                                    new Parameter("RefLagerplanungID", null)});
                                    if (Bxz == "fpBestellt_Soll")
                                    {
                                        pa.Add(new Parameter(Bxz, ResObjMenge));
                                        pa.Add(new Parameter("fpLeih_Soll", 0));
                                    }
                                    else if (Bxz == "fpLeih_Soll")
                                    {
                                        pa.Add(new Parameter("fpBestellt_Soll", 0));
                                        pa.Add(new Parameter(Bxz, ResObjMenge));
                                    }

                                    dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_bestellt2 SELECT * FROM tmp_bestellt WHERE FALSE");
                                    dbConn.nonquery("TRUNCATE tmp_bestellt2");
                                    dbConn.InsertSelect("tmp_bestellt2", "tmp_bestellt", "PIdx=" + dsTmpBestellt.GetString("PIdx"), pa.ToArray());
                                    dbConn.InsertSelect("tmp_bestellt", "tmp_bestellt2", null, pa.ToArray());
                                    // After the copy the original row keeps only what is not split
                                    // off, e.g. planmenge 10 and a group of 4 elsewhere leave 6,
                                    // which the own-location step then writes again as 10 - 4.
                                    dsTmpBestellt[Bxz] = dsTmpBestellt.GetDecimal(Bxz) - ResObjMenge;
                                }                                                                
                            }
                            dsBestellt.RemoveRow();
                            if (dsBestellt.EOF && dsBestellt.RowCount > 0) // back to an own-location row passed over earlier
                                dsBestellt.First();
                        }
                        else
                        {
                            // Same remainder handling as in the first pass: the remainder is
                            // written only if something was moved, and the row is deleted when the
                            // other locations took the whole plan or more.
                            if (dsBestellt.RowCount == 1)
                            {
                                if (resmenge < planmenge)
                                {
                                    decimal StklstPosID = planmenge - resmenge;
                                    if (StklstPosID != planmenge)
                                    {
                                        dsTmpBestellt[Bxz] = StklstPosID;
                                    }
                                }
                                else
                                {
                                    dsTmpBestellt.DeleteRow();
                                }

                                dsBestellt.RemoveRow();
                            }
                            dsBestellt.Next();
                        }
                    }

                    if (dsBestellt.RowCount == 0)
                    {
                        dsTmpBestellt.Next();
                        continue;
                    }
                }
                #endregion
                
                dsTmpBestellt.Next();
            }

            // Writes this pass's changes back to tmp_bestellt.
            dsTmpBestellt.Update();
            #endregion
        }

        #endregion

        /// <summary>
        /// Builds a fragment for appending to a WHERE clause: null or DBNull give " AND
        /// LagerplatzID IS NULL", any other value is inserted by ToString, e.g. 7 gives " AND
        /// LagerplatzID=7".
        /// </summary>
        private static string Format_LagerplatzID(object LagerplatzID)
        {
            return " AND LagerplatzID" + (LagerplatzID == DBNull.Value || LagerplatzID == null ? " IS NULL" : "=" + LagerplatzID.ToString());
        }

        /// <summary>
        /// PosTypen and BelegTypen are inserted unchanged into IN(...) lists. Step one takes open
        /// positions of documents with bWareErhalten=0 plus the condition in
        /// sqlNurAbgeschlosseneBelege, using ordered minus called-off quantity; type 10 finds its
        /// variant directly, type 50 through lieferantenartikelstamm; RefLagerplanungID marks plain
        /// positions 0 and bill-of-materials positions -1, and rows under 1E-4 or with neither
        /// variant nor list are dropped.
        /// </summary>
        private void Make_TmpBestellt_HELPER(string PosTypen, string BelegTypen)
        {
            #region TmpBestellt-Änderungen (Update-ID-Tabelle)
            // 1. Verfuegt/Bestellt-Bilanz
            dbConn.nonquery(string.Format(@"
INSERT INTO tmp_bestellt (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,
 fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)
SELECT eb.BelegID AS BestellungID,bap.BestellungArtikelPositionenID,v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,
  (bap.fpMenge-bap.fpAbgerufeneMenge) AS fpBestellt_Soll,0 AS fpVerfuegt_Soll,0 AS fpLeih_Soll,bap.StuecklisteID AS StklstPosID,
  bap.LagerplatzID,IF(bap.StuecklisteID IS NULL,0,-1) AS RefLagerplanungID,0 AS eTag
 FROM einkaufbeleg eb
 JOIN bestellungartikelpositionen bap ON eb.BelegID=bap.BestellungID
 LEFT JOIN lieferantenartikelstamm lk ON bap.LieferantenArtikelstammID=lk.LieferantenArtikelstammID AND bap.ePositionsTyp=50
 LEFT JOIN varianten v ON (v.VariantenID=bap.ArtikelID AND bap.ePositionsTyp=10)OR(lk.VariantenID=v.VariantenID AND bap.ePositionsTyp=50)
 LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
 WHERE bap.ePositionsTyp IN({0}) AND eb.bWareErhalten=0 AND eb.BelegTyp IN({1})" + sqlNurAbgeschlosseneBelege + @"
 HAVING ABS(fpBestellt_Soll)>=1E-4 AND (VariantenID IS NOT NULL OR StklstPosID IS NOT NULL)"
                , PosTypen, BelegTypen));

            // 2. Stueckliste (Baugruppe) auflösen (2 Ebenen)
            dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_bestellt2 SELECT * FROM tmp_bestellt WHERE FALSE");
            // Needed because CREATE ... IF NOT EXISTS keeps an existing tmp_bestellt2 together
            // with any rows left in it.
            dbConn.nonquery("TRUNCATE tmp_bestellt2");
            // First level: every -1 row is multiplied out over its list positions, e.g. 3 ordered
            // of a list holding 2 of an article gives 6; Art 20 entries are lists themselves, so
            // their ArtikelID becomes the StklstPosID with marker -3, all other entries get -2.
            dbConn.nonquery(string.Format(@"
INSERT INTO tmp_bestellt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)
SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,
 v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,
 (sp1.fpMenge * tv.fpBestellt_Soll) AS fpBestellt_Soll,0 AS fpVerfuegt_Soll,0 AS fpLeih_Soll,
 IF(sp1.Art=20,sp1.ArtikelID,sp1.Stklst_PosID) AS StklstPosID,
 sp1.LagerplatzID,IF(sp1.Art=20,-3,-2) AS RefLagerplanungID,tv.eTag
 FROM tmp_bestellt tv
 JOIN stklst_positionen sp1 ON tv.StklstPosID=sp1.StuecklistenID AND sp1.fpMenge<>0 AND sp1.ArtikelID<>-1 AND sp1.ArtikelID IS NOT NULL AND sp1.Art IN({0})
 LEFT JOIN lieferantenartikelstamm lk ON sp1.ArtikelID=lk.LieferantenArtikelstammID AND sp1.Art=50
 LEFT JOIN varianten v ON (v.VariantenID=sp1.ArtikelID AND sp1.Art=10)OR(lk.VariantenID=v.VariantenID AND sp1.Art=50)
 LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
 WHERE tv.RefLagerplanungID=-1
 HAVING (StklstPosID IS NOT NULL OR VariantenID IS NOT NULL)"
                , PosTypen));
            // New rows are built in tmp_bestellt2 and copied afterwards, so no statement inserts
            // into tmp_bestellt while selecting from it; the -3 rows must be in tmp_bestellt
            // before the next statement reads them.
            dbConn.nonquery("INSERT INTO tmp_bestellt SELECT * FROM tmp_bestellt2");
            // Emptied so the second level does not copy the first-level rows a second time.
            dbConn.nonquery("TRUNCATE tmp_bestellt2");
            // Second level: -3 rows are expanded the same way and marked -4; these rows are not
            // expanded any further.
            dbConn.nonquery(string.Format(@"
INSERT INTO tmp_bestellt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)
SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,
 v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,
 (sp2.fpMenge * tv.fpBestellt_Soll) AS fpBestellt_Soll,0 AS fpVerfuegt_Soll,0 AS fpLeih_Soll,
 sp2.Stklst_PosID AS StklstPosID,
 sp2.LagerplatzID,-4 AS RefLagerplanungID,tv.eTag
 FROM tmp_bestellt tv
 JOIN stklst_positionen sp2 ON tv.StklstPosID=sp2.StuecklistenID AND sp2.fpMenge<>0 AND sp2.ArtikelID<>-1 AND sp2.ArtikelID IS NOT NULL AND sp2.Art IN({0})
 LEFT JOIN lieferantenartikelstamm lk ON sp2.ArtikelID=lk.LieferantenArtikelstammID AND sp2.Art=50
 LEFT JOIN varianten v ON (v.VariantenID=sp2.ArtikelID AND sp2.Art=10)OR(lk.VariantenID=v.VariantenID AND sp2.Art=50)
 LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
 WHERE tv.RefLagerplanungID=-3 AND (sp2.StuecklistenID IS NOT NULL OR v.VariantenID IS NOT NULL)"
                , PosTypen));
            // Copies the second-level rows into tmp_bestellt before the markers are cleaned up.
            dbConn.nonquery("INSERT INTO tmp_bestellt SELECT * FROM tmp_bestellt2");
            dbConn.nonquery("TRUNCATE tmp_bestellt2");

            // 3. Werte nachbereiten
            dbConn.nonquery("DELETE FROM tmp_bestellt WHERE RefLagerplanungID IN(-1,-3)");
            // The -1 and -3 container rows were just removed, since their quantities now live in
            // the expanded rows; every remaining marker is reset to 0.
            dbConn.nonquery("UPDATE tmp_bestellt SET RefLagerplanungID=0 WHERE RefLagerplanungID<>0");
            // Runs before the sign change below, so only rows with nothing in either quantity are
            // dropped.
            dbConn.nonquery("DELETE FROM tmp_bestellt WHERE fpBestellt_Soll=0 AND fpVerfuegt_Soll=0");
            // Negative remaining quantities move to fpVerfuegt_Soll as positive values, e.g. -3
            // becomes fpVerfuegt_Soll 3 with fpBestellt_Soll 0, and eTag is cleared on those rows.
            dbConn.nonquery("UPDATE tmp_bestellt SET fpVerfuegt_Soll=-fpBestellt_Soll,fpBestellt_Soll=0,eTag=0 WHERE fpBestellt_Soll<0");
            #endregion
        }

        /// <summary>
        /// Same three steps as Make_TmpBestellt_HELPER, but positions and list entries find their
        /// variant only as type or Art 70, with no lieferantenartikelstamm path, and eTag starts as
        /// bPositionReservieren and is carried into the expanded rows.
        /// </summary>
        private void Make_TmpBestellt_HELPER_BS(string PosTypen, string BelegTypen)
        {
            #region TmpBestellt-Änderungen (Update-ID-Tabelle)
            // 1. Verfuegt/Bestellt-Bilanz
            dbConn.nonquery(string.Format(@"
INSERT INTO tmp_bestellt (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,
 fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)
SELECT eb.BelegID AS BestellungID,bap.BestellungArtikelPositionenID,v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,
  (bap.fpMenge-bap.fpAbgerufeneMenge) AS fpBestellt_Soll,0 AS fpVerfuegt_Soll,0 AS fpLeih_Soll,bap.StuecklisteID AS StklstPosID,
  bap.LagerplatzID,IF(bap.StuecklisteID IS NULL,0,-1) AS RefLagerplanungID,bap.bPositionReservieren AS eTag
 FROM einkaufbeleg eb
 JOIN bestellungartikelpositionen bap ON eb.BelegID=bap.BestellungID
 LEFT JOIN varianten v ON (v.VariantenID=bap.ArtikelID AND bap.ePositionsTyp=70)
 LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
 WHERE bap.ePositionsTyp IN({0}) AND eb.bWareErhalten=0 AND eb.BelegTyp IN({1})" + sqlNurAbgeschlosseneBelege + @"
 HAVING ABS(fpBestellt_Soll)>=1E-4 AND (VariantenID IS NOT NULL OR StklstPosID IS NOT NULL)"
                , PosTypen, BelegTypen));

            // 2. Stueckliste (Baugruppe) auflösen (2 Ebenen)
            dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_bestellt2 SELECT * FROM tmp_bestellt WHERE FALSE");
            // Clears leftover rows before the first expansion, as CREATE ... IF NOT EXISTS keeps
            // an existing table.
            dbConn.nonquery("TRUNCATE tmp_bestellt2");
            // First level as in the other helper: quantities scaled by list position quantity, Art
            // 20 entries marked -3 as sublists, all others -2, eTag taken over from the parent
            // row.
            dbConn.nonquery(string.Format(@"
INSERT INTO tmp_bestellt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)
SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,
 v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,
 (sp1.fpMenge * tv.fpBestellt_Soll) AS fpBestellt_Soll,0 AS fpVerfuegt_Soll,0 AS fpLeih_Soll,
 IF(sp1.Art=20,sp1.ArtikelID,sp1.Stklst_PosID) AS StklstPosID,
 sp1.LagerplatzID,IF(sp1.Art=20,-3,-2) AS RefLagerplanungID,tv.eTag
 FROM tmp_bestellt tv
 JOIN stklst_positionen sp1 ON tv.StklstPosID=sp1.StuecklistenID AND sp1.fpMenge<>0 AND sp1.ArtikelID<>-1 AND sp1.ArtikelID IS NOT NULL AND sp1.Art IN({0})
 LEFT JOIN varianten v ON (v.VariantenID=sp1.ArtikelID AND sp1.Art=70)
 LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
 WHERE tv.RefLagerplanungID=-1
 HAVING (StklstPosID IS NOT NULL OR VariantenID IS NOT NULL)"
                , PosTypen));
            // The first-level rows must be in tmp_bestellt before the second-level statement looks
            // for -3 rows.
            dbConn.nonquery("INSERT INTO tmp_bestellt SELECT * FROM tmp_bestellt2");
            dbConn.nonquery("TRUNCATE tmp_bestellt2");
            // Second level: -3 rows expanded with marker -4; no deeper level is resolved.
            dbConn.nonquery(string.Format(@"
INSERT INTO tmp_bestellt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)
SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,
 v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,
 (sp2.fpMenge * tv.fpBestellt_Soll) AS fpBestellt_Soll,0 AS fpVerfuegt_Soll,0 AS fpLeih_Soll,
 sp2.Stklst_PosID AS StklstPosID,
 sp2.LagerplatzID,-4 AS RefLagerplanungID,tv.eTag
 FROM tmp_bestellt tv
 JOIN stklst_positionen sp2 ON tv.StklstPosID=sp2.StuecklistenID AND sp2.fpMenge<>0 AND sp2.ArtikelID<>-1 AND sp2.ArtikelID IS NOT NULL AND sp2.Art IN({0})
 LEFT JOIN varianten v ON (v.VariantenID=sp2.ArtikelID AND sp2.Art=70)
 LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
 WHERE tv.RefLagerplanungID=-3 AND (sp2.StuecklistenID IS NOT NULL OR v.VariantenID IS NOT NULL)"
                , PosTypen));
            // Copies the second-level rows over before the cleanup.
            dbConn.nonquery("INSERT INTO tmp_bestellt SELECT * FROM tmp_bestellt2");
            dbConn.nonquery("TRUNCATE tmp_bestellt2");

            // 3. Werte nachbereiten
            dbConn.nonquery("DELETE FROM tmp_bestellt WHERE RefLagerplanungID IN(-1,-3)");
            // Container rows -1 and -3 were deleted just before; the remaining markers are reset
            // to 0.
            dbConn.nonquery("UPDATE tmp_bestellt SET RefLagerplanungID=0 WHERE RefLagerplanungID<>0");
            // Runs before the sign change, so negative rows survive and are moved next.
            dbConn.nonquery("DELETE FROM tmp_bestellt WHERE fpBestellt_Soll=0 AND fpVerfuegt_Soll=0");
            // Negative quantities become positive fpVerfuegt_Soll values and those rows lose their
            // eTag taken from bPositionReservieren.
            dbConn.nonquery("UPDATE tmp_bestellt SET fpVerfuegt_Soll=-fpBestellt_Soll,fpBestellt_Soll=0,eTag=0 WHERE fpBestellt_Soll<0");
            #endregion
        }
    }
}
