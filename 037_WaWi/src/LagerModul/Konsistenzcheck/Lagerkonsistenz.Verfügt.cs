/*
 * Builds the target (Soll) quantities of open purchase-document positions in the temporary table
 * tmp_verfuegt and compares them with the actual quantities in lagerplanung. Each of the two
 * helper methods reads positions of documents without goods receipt and expands bill-of-material
 * positions over two levels, marking rows with negative RefLagerplanungID values while they are in
 * progress. Make_TmpVerfügt runs either the filling pass or, on a later call, a matching pass that
 * links the remaining rows to lagerplanung entries. Make_TmpDiffLagerplanung then totals all Soll
 * and Ist columns per variant and storage location and keeps only the combinations that differ.
 */
using System.Data;
using System.Windows.Forms;

namespace LagerModul.Konsistenzcheck
{
	/// <summary>
	/// Zusammenfassung für Lagerkonsistenz.
	/// </summary>
	public partial class Lagerkonsistenz
	{
		/// <summary>
		/// Appends rows to tmp_verfuegt and does not clear it first, so each call adds to earlier
		/// ones. The open quantity is fpMenge minus fpAbgerufeneMenge. The variant is taken
		/// directly for position type 10 and through lieferantenartikelstamm for type 50.
		/// RefLagerplanungID 0 marks a plain row and -1 marks a row whose StklstPosID still has to
		/// be expanded. HAVING without GROUP BY lets the filter use the computed alias
		/// fpVerfuegt_Soll, so open quantities under 1E-4 in absolute value are dropped. PosTypen
		/// and BelegTypen are pasted into the SQL unchanged as IN lists.
		/// </summary>
		private void Make_TmpVerfügt_HELPER(string PosTypen,string BelegTypen)
		{
			// Liest (gelieferte) Artikelpositionen ein
			dbConn.nonquery(string.Format(@"
INSERT INTO tmp_verfuegt (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,
 fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)
SELECT eb.BelegID AS BestellungID,bap.BestellungArtikelPositionenID,v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,
  0 AS fpBestellt_Soll,(bap.fpMenge-bap.fpAbgerufeneMenge) AS fpVerfuegt_Soll,0 AS fpLeih_Soll,bap.StuecklisteID AS StklstPosID,
  bap.LagerplatzID,IF(bap.StuecklisteID IS NULL,0,-1) AS RefLagerplanungID,bap.bPositionReservieren AS eTag
 FROM einkaufbeleg eb
 JOIN bestellungartikelpositionen bap ON eb.BelegID=bap.BestellungID
 LEFT JOIN lieferantenartikelstamm lk ON bap.LieferantenArtikelstammID=lk.LieferantenArtikelstammID AND bap.ePositionsTyp=50
 LEFT JOIN varianten v ON (v.VariantenID=bap.ArtikelID AND bap.ePositionsTyp=10)OR(lk.VariantenID=v.VariantenID AND bap.ePositionsTyp=50)
 LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
 WHERE bap.ePositionsTyp IN({0}) AND eb.bWareErhalten=0 AND eb.BelegTyp IN({1})" + sqlNurAbgeschlosseneBelege + @"
 HAVING ABS(fpVerfuegt_Soll)>=1E-4 AND (VariantenID IS NOT NULL OR StklstPosID IS NOT NULL)",PosTypen,BelegTypen));

			// Teilt Stücklistenpositionen neu auf
			dbConn.nonquery(@"CREATE TEMPORARY TABLE IF NOT EXISTS tmp_verfuegt2 SELECT * FROM tmp_verfuegt WHERE FALSE");
			// tmp_verfuegt2 can already exist from an earlier call in the same session, so it is
			// emptied before it is used as a staging table.
			dbConn.nonquery(@"TRUNCATE tmp_verfuegt2");
			// First expansion level: each -1 row is split into one row per list component, with
			// quantity = component fpMenge × parent open quantity, for example 2 × 4 = 8. A
			// component of Art 20 carries its own list ID in ArtikelID, so that ID becomes
			// StklstPosID and the row is marked -3 for the next level. Other components are marked
			// -2. Components with fpMenge 0, an ArtikelID of -1 or a NULL ArtikelID are skipped.
			dbConn.nonquery(string.Format(@"
INSERT INTO tmp_verfuegt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)
SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,
 v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,
 0 AS fpBestellt_Soll,(sp1.fpMenge * tv.fpVerfuegt_Soll) AS fpVerfuegt_Soll,0 AS fpLeih_Soll,
 IF(sp1.Art=20,sp1.ArtikelID,sp1.Stklst_PosID) AS StklstPosID,
 sp1.LagerplatzID,IF(sp1.Art=20,-3,-2) AS RefLagerplanungID,tv.eTag
 FROM tmp_verfuegt tv
 JOIN stklst_positionen sp1 ON tv.StklstPosID=sp1.StuecklistenID AND sp1.fpMenge<>0 AND sp1.ArtikelID<>-1 AND sp1.ArtikelID IS NOT NULL AND sp1.Art IN({0})
 LEFT JOIN lieferantenartikelstamm lk ON sp1.ArtikelID=lk.LieferantenArtikelstammID AND sp1.Art=50
 LEFT JOIN varianten v ON (v.VariantenID=sp1.ArtikelID AND sp1.Art=10)OR(lk.VariantenID=v.VariantenID AND sp1.Art=50)
 LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
 WHERE tv.RefLagerplanungID=-1
 HAVING (StklstPosID IS NOT NULL OR VariantenID IS NOT NULL)",PosTypen));
			// The copy-back relies on tmp_verfuegt2 having the same column order, which holds
			// because it was created from SELECT * FROM tmp_verfuegt.
			dbConn.nonquery(@"INSERT INTO tmp_verfuegt SELECT * FROM tmp_verfuegt2");
			// The staging table is emptied between the two levels, so the second level only reads
			// the -3 rows that are now in tmp_verfuegt.
			dbConn.nonquery(@"TRUNCATE tmp_verfuegt2");
			// Second expansion level: the -3 rows from level one are expanded the same way and
			// every result gets -4, even if a component is itself a list. Expansion therefore ends
			// after two levels.
			dbConn.nonquery(string.Format(@"
INSERT INTO tmp_verfuegt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)
SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,
 v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,
 0 AS fpBestellt_Soll,(sp2.fpMenge * tv.fpVerfuegt_Soll) AS fpVerfuegt_Soll,0 AS fpLeih_Soll,
 sp2.Stklst_PosID AS StklstPosID,
 sp2.LagerplatzID,-4 AS RefLagerplanungID,tv.eTag
 FROM tmp_verfuegt tv
 JOIN stklst_positionen sp2 ON tv.StklstPosID=sp2.StuecklistenID AND sp2.fpMenge<>0 AND sp2.ArtikelID<>-1 AND sp2.ArtikelID IS NOT NULL AND sp2.Art IN({0})
 LEFT JOIN lieferantenartikelstamm lk ON sp2.ArtikelID=lk.LieferantenArtikelstammID AND sp2.Art=50
 LEFT JOIN varianten v ON (v.VariantenID=sp2.ArtikelID AND sp2.Art=10)OR(lk.VariantenID=v.VariantenID AND sp2.Art=50)
 LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
 WHERE tv.RefLagerplanungID=-3 AND (sp2.StuecklistenID IS NOT NULL OR v.VariantenID IS NOT NULL)",PosTypen));
			// The expanded rows join tmp_verfuegt before the parent rows are removed, so they must
			// be copied back first.
			dbConn.nonquery(@"INSERT INTO tmp_verfuegt SELECT * FROM tmp_verfuegt2");
			dbConn.nonquery(@"TRUNCATE tmp_verfuegt2");
			// Removes the parent rows (-1 and -3) whose quantities now live in their component
			// rows. Without this step the quantities would be counted twice.
			dbConn.nonquery(@"DELETE FROM tmp_verfuegt WHERE RefLagerplanungID IN(-1,-3)");
			// The negative markers are only needed during the expansion. Resetting them to 0 puts
			// every row into the same state, ready for the later matching against lagerplanung
			// IDs.
			dbConn.nonquery(@"UPDATE tmp_verfuegt SET RefLagerplanungID=0 WHERE RefLagerplanungID<>0");

			// Eliminiert leere Positionen
			dbConn.nonquery(@"DELETE FROM tmp_verfuegt WHERE fpBestellt_Soll=0 AND fpVerfuegt_Soll=0");

			// Korrigiert negative Verfügbarkeitssollmengen
			dbConn.nonquery(@"UPDATE tmp_verfuegt SET fpBestellt_Soll=-fpVerfuegt_Soll,fpVerfuegt_Soll=0,eTag=0 WHERE fpVerfuegt_Soll<0");
		}

		/// <summary>
		/// Same procedure as Make_TmpVerfügt_HELPER, with two differences. The storage location
		/// comes from AusgangslagerplatzID. The variant is resolved only for position or component
		/// type 80, without the lieferantenartikelstamm route. The rows it adds therefore also end
		/// with RefLagerplanungID 0, with empty rows removed and negative quantities moved into
		/// fpBestellt_Soll. For example, fpMenge 5 with 8 already called off gives -3, which
		/// becomes fpBestellt_Soll 3, fpVerfuegt_Soll 0 and eTag 0.
		/// </summary>
		private void Make_TmpVerfügt_HELPER_BS(string PosTypen,string BelegTypen)
		{
			// Liest (gelieferte) Artikelpositionen ein
			dbConn.nonquery(string.Format(@"
INSERT INTO tmp_verfuegt (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,
 fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)
SELECT eb.BelegID AS BestellungID,bap.BestellungArtikelPositionenID,v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,
  0 AS fpBestellt_Soll,(bap.fpMenge-bap.fpAbgerufeneMenge) AS fpVerfuegt_Soll,0 AS fpLeih_Soll,bap.StuecklisteID AS StklstPosID,
  bap.AusgangslagerplatzID,IF(bap.StuecklisteID IS NULL,0,-1) AS RefLagerplanungID,bap.bPositionReservieren AS eTag
 FROM einkaufbeleg eb
 JOIN bestellungartikelpositionen bap ON eb.BelegID=bap.BestellungID
 LEFT JOIN varianten v ON (v.VariantenID=bap.ArtikelID AND bap.ePositionsTyp=80)
 LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
 WHERE bap.ePositionsTyp IN({0}) AND eb.bWareErhalten=0 AND eb.BelegTyp IN({1})" + sqlNurAbgeschlosseneBelege + @"
 HAVING ABS(fpVerfuegt_Soll)>=1E-4 AND (VariantenID IS NOT NULL OR StklstPosID IS NOT NULL)",PosTypen,BelegTypen));

			// Teilt Stücklistenpositionen neu auf
			dbConn.nonquery(@"CREATE TEMPORARY TABLE IF NOT EXISTS tmp_verfuegt2 SELECT * FROM tmp_verfuegt WHERE FALSE");
			dbConn.nonquery(@"TRUNCATE tmp_verfuegt2");
			// Level-one expansion for type 80. A component of another Art gets no variant, but it
			// can still pass the HAVING filter through its StklstPosID.
			dbConn.nonquery(string.Format(@"
INSERT INTO tmp_verfuegt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)
SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,
 v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,
 0 AS fpBestellt_Soll,(sp1.fpMenge * tv.fpVerfuegt_Soll) AS fpVerfuegt_Soll,0 AS fpLeih_Soll,
 IF(sp1.Art=20,sp1.ArtikelID,sp1.Stklst_PosID) AS StklstPosID,
 sp1.LagerplatzID,IF(sp1.Art=20,-3,-2) AS RefLagerplanungID,tv.eTag
 FROM tmp_verfuegt tv
 JOIN stklst_positionen sp1 ON tv.StklstPosID=sp1.StuecklistenID AND sp1.fpMenge<>0 AND sp1.ArtikelID<>-1 AND sp1.ArtikelID IS NOT NULL AND sp1.Art IN({0})
 LEFT JOIN varianten v ON (v.VariantenID=sp1.ArtikelID AND sp1.Art=80)
 LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
 WHERE tv.RefLagerplanungID=-1
 HAVING (StklstPosID IS NOT NULL OR VariantenID IS NOT NULL)",PosTypen));
			dbConn.nonquery(@"INSERT INTO tmp_verfuegt SELECT * FROM tmp_verfuegt2");
			dbConn.nonquery(@"TRUNCATE tmp_verfuegt2");
			// Level-two expansion for type 80. Its results are marked -4, like in the helper
			// above.
			dbConn.nonquery(string.Format(@"
INSERT INTO tmp_verfuegt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)
SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,
 v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,
 0 AS fpBestellt_Soll,(sp2.fpMenge * tv.fpVerfuegt_Soll) AS fpVerfuegt_Soll,0 AS fpLeih_Soll,
 sp2.Stklst_PosID AS StklstPosID,
 sp2.LagerplatzID,-4 AS RefLagerplanungID,tv.eTag
 FROM tmp_verfuegt tv
 JOIN stklst_positionen sp2 ON tv.StklstPosID=sp2.StuecklistenID AND sp2.fpMenge<>0 AND sp2.ArtikelID<>-1 AND sp2.ArtikelID IS NOT NULL AND sp2.Art IN({0})
 LEFT JOIN varianten v ON (v.VariantenID=sp2.ArtikelID AND sp2.Art=80)
 LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
 WHERE tv.RefLagerplanungID=-3 AND (sp2.StuecklistenID IS NOT NULL OR v.VariantenID IS NOT NULL)",PosTypen));
			dbConn.nonquery(@"INSERT INTO tmp_verfuegt SELECT * FROM tmp_verfuegt2");
			dbConn.nonquery(@"TRUNCATE tmp_verfuegt2");
			// Removes the list parent rows that have been expanded, so their quantity is counted
			// only once, through the components.
			dbConn.nonquery(@"DELETE FROM tmp_verfuegt WHERE RefLagerplanungID IN(-1,-3)");
			dbConn.nonquery(@"UPDATE tmp_verfuegt SET RefLagerplanungID=0 WHERE RefLagerplanungID<>0");

			// Eliminiert leere Positionen
			dbConn.nonquery(@"DELETE FROM tmp_verfuegt WHERE fpBestellt_Soll=0 AND fpVerfuegt_Soll=0");

			// Korrigiert negative Verfügbarkeitssollmengen
			dbConn.nonquery(@"UPDATE tmp_verfuegt SET fpBestellt_Soll=-fpVerfuegt_Soll,fpVerfuegt_Soll=0,eTag=0 WHERE fpVerfuegt_Soll<0");
		}

		/// <summary>
		/// Tabelle is concatenated into the SQL as it is, so callers must pass a table name, not
		/// user input.
		/// </summary>
		private void LagerplatzBereinigung(string Tabelle)
		{
			// Clears LagerplatzID for rows whose base article has bBestandfuehrung 0. In the later
			// per-location grouping, these quantities then fall into the NULL location group, not
			// into individual storage locations.
			dbConn.nonquery(@"UPDATE " + Tabelle + @" p,varianten v,basisartikel b SET p.LagerplatzID=NULL WHERE p.VariantenID=v.VariantenID AND b.BasisArtikelID=v.BasisArtikelID AND b.bBestandfuehrung=0");
		}

		/// <summary>
		/// FirstRun true fills and prepares tmp_verfuegt. FirstRun false expects that table to be
		/// filled and links its rows to lagerplanung. Both branches set tmpVerfügt and advance the
		/// progress form by one step.
		/// </summary>
		private void Make_TmpVerfügt(bool FirstRun)
		{
			if (FirstRun) 
			{
				string BelegTypen;	// dient Performanceoptimierung

				// Verfuegbarkeit von Artikelpositionen bei Einkaufsbelegen ohne Wareneingang
				BelegTypen=string.Format("{0},{1}",(-2147483646),(-2147483637));	// EB- und RL-Positionen
				// verfügtPosTypen is a field inserted into an IN list, so it must hold
				// comma-separated position types.
				Make_TmpVerfügt_HELPER(verfügtPosTypen,BelegTypen);

				// Verfuegbarkeit von Artikelpositionen bei Einkaufsbelegen ohne Wareneingang
				// fuer Direktfert.verknuepfte Artikel und Stuecklisten
				BelegTypen=string.Format("{0},{1}",(-1073741822),(-1073741813)); // fuer BS lauf
				// The second run uses only position type 80 and other document types. Its rows are
				// added to the ones from the previous call.
				Make_TmpVerfügt_HELPER_BS(80.ToString(),BelegTypen); // fuer BS lauf

				// Runs after both helpers, so the location cleanup covers rows from both.
				LagerplatzBereinigung("tmp_verfuegt");

				// Abgleichen
				_Bestellt_Verfügt_abgleichen();

				// Temporaere Verfuegbarkeitstabelle aktualisieren
				_update_TmpVerfügt("fpObjVerfuegt_Soll","fpVerfuegt_Soll");
			}
			else
			{
				// Verknuepft uebrige Verfuegbarkeitsanforderungen mit Lagerplanungseintraegen
				DatabaseLibrary.ZephirDataTable dstPositionen=new DatabaseLibrary.ZephirDataTable(
					dbConn,@"SELECT PIdx,VariantenID,LagerplatzID,BestellungID,BestellungArtikelPositionenID,COALESCE(StklstPosID2,StklstPosID) AS StklstPosID,fpVerfuegt_Soll FROM tmp_verfuegt");
				// Reads every row of tmp_verfuegt, including rows linked in an earlier pass.
				// Unlinked rows keep their previous RefLagerplanungID.
				while(!dstPositionen.EOF)
				{
					// Only positive open quantities are looked up. Rows with 0 or negative
					// quantity are never linked here.
					if(dstPositionen.GetDecimal("fpVerfuegt_Soll")>0)
					{
						// Looks for a type 2 lagerplanung entry that matches exactly: variant,
						// quantity, location (Format_LagerplatzID adds the location condition),
						// document, list position and document position. The SQL uses IS NULL
						// instead of = for a NULL list position, because = NULL never matches. The
						// list position is StklstPosID2 if set, otherwise StklstPosID. Quantities
						// must be equal, so an entry of 8 does not match a row of 7.5.
						object TmpObj=dbConn.getScalar(@"SELECT LagerplanungID FROM lagerplanung WHERE ePlanungsTyp=2 AND VariantenID=" + dstPositionen.GetInt32("VariantenID") + @" AND fpMenge=" + DatabaseLibrary.DbTools.ValueToDBValue(dstPositionen.GetDecimal("fpVerfuegt_Soll")) + Format_LagerplatzID(dstPositionen.GetValue("LagerplatzID")) + @" AND WaWiBelegID=" + dstPositionen.GetInt32("BestellungID") + @" AND StklstPosID" + (dstPositionen.IsDBNull("StklstPosID") ? " IS NULL" : "=" + dstPositionen.GetString("StklstPosID")) + @" AND WaWiBelegPosID=" + dstPositionen.GetInt32("BestellungArtikelPositionenID"));

						// A null result means no matching entry was found, and the row stays
						// unlinked.
						if(TmpObj!=null)
						{
							// CheckTag 2 marks the lagerplanung entry as confirmed by an open
							// position.
							dbConn.nonquery(@"UPDATE lagerplanung SET CheckTag=2 WHERE LagerplanungID=" + TmpObj.ToString());
							// The found ID is written back through PIdx, so only this one row is
							// linked.
							dbConn.nonquery(@"UPDATE tmp_verfuegt SET RefLagerplanungID=" + TmpObj.ToString() + @" WHERE PIdx=" + dstPositionen.GetInt32("PIdx"));
						}
					}

					dstPositionen.Next();
				}

				// After the loop, linked entries get CheckTag2 2 as well, but only if the row's
				// quantity is non-zero and the article has bBestandfuehrung set.
				dbConn.nonquery(
					@"UPDATE lagerplanung lp,tmp_verfuegt tv
 SET lp.CheckTag2=2
 WHERE lp.LagerplanungID=tv.RefLagerplanungID AND tv.fpVerfuegt_Soll<>0 AND tv.bBestandfuehrung=1");
			}

			// Set in both branches, after the work of the chosen branch is done.
			tmpVerfügt=true;
			LagerKonsistenzForm.PerformStep();
		}

		/// <summary>
		/// The tables tmp_bestellt, tmp_verfuegt, tmp_reserviert, tmp_inproduktion and tmp_retoure
		/// must already exist, because all of them are read here.
		/// </summary>
		private void Make_TmpDiffLagerplanung()
		{
			// tmpTable is placed directly before TABLE, so it must be empty or end with a space.
			dbConn.nonquery(@"DROP " + tmpTable + "TABLE IF EXISTS tmp_diff_lagerplanung");

			// Every UNION ALL branch lists the same columns in the same order, because UNION
			// matches columns by position. A new column must be added to every branch. Actual
			// values come from lagerplanung: types 1, 2, 3, 4, 6 and 7 feed Bestellt, Verfuegt,
			// Reserviert, InProduktion, RetoureVK and RetoureEK. Targets come from the temporary
			// tables. tmp_reserviert and tmp_inproduktion supply their fpVerfuegt_Soll, while
			// tmp_retoure supplies EK from fpBestellt_Soll and VK from fpVerfuegt_Soll. The inner
			// join with varianten drops rows without a known variant. fpLeih_Soll is 0 in every
			// branch, so the Bestellt test reduces to Soll minus Ist. For example, a target of 10
			// and an actual of 8 gives 2, and that row is kept.
			dbConn.nonquery(@"CREATE " + tmpTable + @"TABLE tmp_diff_lagerplanung ENGINE=MYISAM (
SELECT a.VariantenID,LagerplatzID,v.aArtikelNummer,v.aBez,
SUM(a.fpBestellt_Soll) AS fpBestellt_Soll,SUM(a.fpBestellt_Ist) AS fpBestellt_Ist,
SUM(a.fpVerfuegt_Soll) AS fpVerfuegt_Soll,SUM(a.fpVerfuegt_Ist) AS fpVerfuegt_Ist,
SUM(a.fpRetoureEK_Soll) AS fpRetoureEK_Soll,SUM(a.fpRetoureEK_Ist) AS fpRetoureEK_Ist,
SUM(a.fpRetoureVK_Soll) AS fpRetoureVK_Soll,SUM(a.fpRetoureVK_Ist) AS fpRetoureVK_Ist,
SUM(a.fpReserviert_Soll) AS fpReserviert_Soll,SUM(a.fpReserviert_Ist) AS fpReserviert_Ist,
SUM(a.fpInProduktion_Soll) AS fpInProduktion_Soll,SUM(a.fpInProduktion_Ist) AS fpInProduktion_Ist,
SUM(a.fpLeih_Soll) AS fpLeih_Soll
FROM
(SELECT VariantenID,LagerplatzID,
  0 AS fpBestellt_Soll,SUM(fpMenge) AS fpBestellt_Ist,
  0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,
  0 AS fpLeih_Soll,
  0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,
  0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,
  0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,
  0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist
 FROM lagerplanung
 WHERE ePlanungsTyp=1
 GROUP BY VariantenID,LagerplatzID
UNION ALL
 SELECT VariantenID,LagerplatzID,
  0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,
  0 AS fpVerfuegt_Soll,SUM(fpMenge) AS fpVerfuegt_Ist,
  0 AS fpLeih_Soll,
  0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,
  0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,
  0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,
  0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist
 FROM lagerplanung
 WHERE ePlanungsTyp=2
 GROUP BY VariantenID,LagerplatzID
UNION ALL
 SELECT VariantenID,LagerplatzID,
  0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,
  0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,
  0 AS fpLeih_Soll,
  0 AS fpReserviert_Soll,SUM(fpMenge) AS fpReserviert_Ist,
  0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,
  0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,
  0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist
 FROM lagerplanung
 WHERE ePlanungsTyp=3
 GROUP BY VariantenID,LagerplatzID
UNION ALL
 SELECT VariantenID,LagerplatzID,
  0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,
  0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,
  0 AS fpLeih_Soll,
  0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,
  0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,
  0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,
  0 AS fpInProduktion_Soll,SUM(fpMenge) AS fpInProduktion_Ist
 FROM lagerplanung
 WHERE ePlanungsTyp=4
 GROUP BY VariantenID,LagerplatzID
UNION ALL
 SELECT VariantenID,LagerplatzID,
  0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,
  0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,
  0 AS fpLeih_Soll,
  0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,
  0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,
  0 AS fpRetoureVK_Soll,SUM(fpMenge) AS fpRetoureVK_Ist,
  0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist
 FROM lagerplanung
 WHERE ePlanungsTyp=6
 GROUP BY VariantenID,LagerplatzID
UNION ALL
 SELECT VariantenID,LagerplatzID,
  0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,
  0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,
  0 AS fpLeih_Soll,
  0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,
  0 AS fpRetoureEK_Soll,SUM(fpMenge) AS fpRetoureEK_Ist,
  0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,
  0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist
 FROM lagerplanung
 WHERE ePlanungsTyp=7
 GROUP BY VariantenID,LagerplatzID
UNION ALL
 SELECT VariantenID,LagerplatzID,
  SUM(fpBestellt_Soll) AS fpBestellt_Soll,0 AS fpBestellt_Ist,
  0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,
  0 AS fpLeih_Soll,
  0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,
  0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,
  0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,
  0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist
 FROM tmp_bestellt
 GROUP BY VariantenID,LagerplatzID
UNION ALL
 SELECT VariantenID,LagerplatzID,
  0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,
  SUM(fpVerfuegt_Soll) AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,  
  0 AS fpLeih_Soll,
  0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,
  0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,
  0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,
  0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist
 FROM tmp_verfuegt
 GROUP BY VariantenID,LagerplatzID
UNION ALL
 SELECT VariantenID,LagerplatzID,
  0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,
  0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,
  0 AS fpLeih_Soll,
  SUM(fpVerfuegt_Soll) AS fpReserviert_Soll,0 AS fpReserviert_Ist,
  0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,
  0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,
  0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist
 FROM tmp_reserviert
 GROUP BY VariantenID,LagerplatzID
UNION ALL
 SELECT VariantenID,LagerplatzID,
  0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,
  0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,
  0 AS fpLeih_Soll,
  0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,
  0 AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,
  0 AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,
  SUM(fpVerfuegt_Soll) AS fpInProduktion_Soll,0 AS fpInProduktion_Ist
 FROM tmp_inproduktion
 GROUP BY VariantenID,LagerplatzID
UNION ALL
 SELECT VariantenID,LagerplatzID,
  0 AS fpBestellt_Soll,0 AS fpBestellt_Ist,
  0 AS fpVerfuegt_Soll,0 AS fpVerfuegt_Ist,
  0 AS fpLeih_Soll,
  0 AS fpReserviert_Soll,0 AS fpReserviert_Ist,
  SUM(fpBestellt_Soll) AS fpRetoureEK_Soll,0 AS fpRetoureEK_Ist,
  SUM(fpVerfuegt_Soll) AS fpRetoureVK_Soll,0 AS fpRetoureVK_Ist,
  0 AS fpInProduktion_Soll,0 AS fpInProduktion_Ist
 FROM tmp_retoure
 GROUP BY VariantenID,LagerplatzID
) a
JOIN varianten v ON v.VariantenID=a.VariantenID
GROUP BY a.VariantenID,a.LagerplatzID
HAVING (ABS(fpBestellt_Soll-fpBestellt_Ist-fpLeih_Soll)>=1E-4)OR
 (ABS(fpVerfuegt_Soll-fpVerfuegt_Ist)>=1E-4)OR
 (ABS(fpRetoureEK_Soll-fpRetoureEK_Ist)>=1E-4)OR 
 (ABS(fpRetoureVK_Soll-fpRetoureVK_Ist)>=1E-4)OR 
 (ABS(fpReserviert_Soll-fpReserviert_Ist)>=1E-4)OR
 (ABS(fpInProduktion_Soll-fpInProduktion_Ist)>=1E-4))");
			// Advances the progress form only after the table has been created.
			LagerKonsistenzForm.PerformStep();
		}
	}
}
