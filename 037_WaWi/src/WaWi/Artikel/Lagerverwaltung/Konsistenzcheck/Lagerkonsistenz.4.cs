/*
 * Builds the temporary table tmp_bestellt of open purchase-order quantities and then redistributes
 * its rows over storage locations. Make_TmpFaktorTabelle has to run before either builder helper,
 * because both join tmp_einkauffaktor to convert purchase quantities. The helpers load open
 * positions in ID batches, replace bill-of-materials rows by their components two levels deep and
 * turn negative quantities into fpVerfuegt_Soll. _update_TmpBestellt then moves or splits rows so
 * that each storage location holding order objects not yet received gets its own quantity row. All
 * steps share dbConn and the scratch table tmp_bestellt2, which is truncated before and after each
 * use.
 */
using System;
using System.Web;
using System.Windows.Forms;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using DatabaseLibrary;
using Stammdaten;

namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
	public partial class Lagerkonsistenz
	{
		#region private void _update_TmpBestellt(string Axz, string Bxz)
		/// <summary>
		/// Axz names the SUM column in both queries and is read back by that name. Bxz is the
		/// tmp_bestellt quantity column being redistributed, and only fpBestellt_Soll or
		/// fpLeih_Soll get a quantity into split-off rows. For each row the object quantities of
		/// its position are grouped by location. Quantity on another location is either moved there
		/// or split off into a new row, and the remainder stays on the row's own location. Example:
		/// a row of 10 on location 1 with groups of 4 on location 1 and 6 on location 2 gains a new
		/// row of 6 for location 2 and keeps 4.
		/// </summary>
		private void _update_TmpBestellt(string Axz, string Bxz)
		{
			// {0} becomes Axz and {1} the position ID. Only objects without a matching
			// einkaufartikelobjekt row are counted, and positive and negative object quantities
			// are summed separately per location.
			string sql = "SELECT bao.LagerplatzID,bap.fpMenge," +
				"\nSUM(IF(bao.fpMenge>0,bao.fpMenge,0)) AS {0},-SUM(IF(bao.fpMenge<0,bao.fpMenge,0)) AS fpObjVerfuegt_Leih" +
				"\n FROM bestellungartikelpositionen bap" +
				"\n JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID" +
				"\n JOIN bestellungartikelobjekt bao ON bap.BestellungArtikelPositionenID=bao.BestellungArtikelPositionenID" +
				"\n LEFT JOIN einkaufartikelobjekt eao ON bao.BestellungArtikelObjektID=eao.BestellungArtikelObjektID" +
				"\n WHERE bap.BestellungArtikelPositionenID={1} AND eao.EinkaufArtikelObjektID IS NULL" +
				"\n GROUP BY bao.LagerplatzID";

			// Loads every tmp_bestellt row keyed by PIdx, so that the edits and deletions below
			// are written back together by dt.Update.
			ZephirDataTable dt = new ZephirDataTable(dbConn,"tmp_bestellt","SELECT * FROM tmp_bestellt",null,new string[] {"PIdx"});
			ZephirDataTable dtBO;
			while(!dt.EOF)
			{
				// One grouped object query is run per tmp_bestellt row.
				dtBO  = new ZephirDataTable(dbConn,String.Format(sql,Axz,dt.GetInt32("BestellungArtikelPositionenID")));
				if(dtBO.RowCount > 0)
				{
					dtBO.First();
					decimal AfpMenge = dtBO.GetDecimal(Axz);
					decimal BfpMenge = dt.GetDecimal(Bxz);
					// Rows whose Bxz quantity is zero or negative are left unchanged by this pass.
					if(BfpMenge>0)
					{
						int LpID = dt.GetNullsafeInt("LagerplatzID");
						decimal count;
						// count accumulates the quantity already handed to other locations for
						// this row.
						count = 0;
						dtBO.First();
						while(!dtBO.EOF)
						{
							decimal MengeBO = dtBO.GetDecimal(Axz);
							// Groups on other locations are consumed first; a group on the row's
							// own location is passed over by Next until it is the only one left.
							if(dtBO.GetNullsafeInt("LagerplatzID") != LpID)
							{
								// Move instead of split: the last remaining group lies elsewhere
								// and, together with what was already split off, accounts for the
								// whole quantity, so the row itself is rewritten to that location.
								// Example: BfpMenge 10, count 0, a single group of 10 on location
								// 2 gives the row location 2 with 10.
								if(dtBO.RowCount == 1 && MengeBO+count == BfpMenge)
								{
									dt[Bxz] = MengeBO;
									dt["LagerplatzID"] = dtBO.GetNullsafeInt("LagerplatzID");
								}
								else
								{
									// Column values for the copied row: the group's location,
									// several columns set to null and fpVerfuegt_Soll 0; the two
									// quantity parameters are appended below according to Bxz.
									ParameterArray ArrayTmpBestellt = new ParameterArray(
										new Parameter("BestellungID",null),
										new Parameter("BestellungArtikelPositionenID",null),
										new Parameter("VariantenID",null),
										new Parameter("fpVerfuegt_Soll",0),
										new Parameter("StklstPosID",null),
										new Parameter("StklstPosID2",null),
										new Parameter("bBestandfuehrung",null),
										new Parameter("LagerplatzID",dtBO.GetValue("LagerplatzID")),
										new Parameter("RefLagerplanungID",null));
									if(Bxz == "fpBestellt_Soll")
									{
										ArrayTmpBestellt.Add(new Parameter(Bxz , MengeBO));
										ArrayTmpBestellt.Add(new Parameter("fpLeih_Soll" , 0));
									}
									else if(Bxz == "fpLeih_Soll")
									{
										ArrayTmpBestellt.Add(new Parameter("fpBestellt_Soll" , 0));
										ArrayTmpBestellt.Add(new Parameter(Bxz , MengeBO));
									}
									

									// The current row is copied into tmp_bestellt2, created empty
									// from tmp_bestellt's structure on first use and truncated so
									// that it holds only this copy, and from there back into
									// tmp_bestellt as a new row, with ArrayTmpBestellt passed to
									// both InsertSelect calls.
									dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_bestellt2 SELECT * FROM tmp_bestellt WHERE FALSE");
									dbConn.nonquery("TRUNCATE tmp_bestellt2");
									dbConn.InsertSelect("tmp_bestellt2","tmp_bestellt","PIdx="+dt.GetString("PIdx"),ArrayTmpBestellt.ToArray());
									dbConn.InsertSelect("tmp_bestellt","tmp_bestellt2",null,ArrayTmpBestellt.ToArray());
									// The in-memory row keeps only the part not split off; an
									// own-location group ending the loop later overwrites this
									// with BfpMenge minus count.
									dt[Bxz] = dt.GetDecimal(Bxz) - MengeBO;
								}
								count += MengeBO;
								// Removing the handled group shrinks dtBO, so the loop ends when
								// every group is consumed rather than by advancing past them.
								dtBO.RemoveRow();
								if(dtBO.EOF && dtBO.RowCount > 0) // back to an own-location row passed over earlier
									dtBO.First();
								continue;
								
							}
							// The own-location group is the last one left, so what remains of
							// BfpMenge after the moves stays on the row. If CountBfpMenge equals
							// BfpMenge, nothing was moved and the row is left as it is. If count
							// has reached BfpMenge, everything moved elsewhere and the row is
							// deleted.
							if(dtBO.RowCount == 1)
							{
								if(count < BfpMenge)
								{

									decimal CountBfpMenge = BfpMenge - count;
									if(CountBfpMenge != BfpMenge)
									{
										dt[Bxz] = CountBfpMenge;
									}
								}
								else
								{
									dt.DeleteRow();
								}
								dtBO.RemoveRow();
							}
							// Reached only for an own-location group that is not yet the last one,
							// or after the last group was removed.
							dtBO.Next();
						}
						// Both paths advance dt by one row; the continue only skips the Next at
						// the bottom.
						if(dtBO.RowCount == 0)
						{
							dt.Next();
							continue;
						}
					}
				}
				dt.Next();
			}
			// Writes the moved, reduced and deleted rows back to tmp_bestellt.
			dt.Update();

			//--BaugruppenPakete	(stklst_positionen & stklst_posobj)
			sql = "SELECT COALESCE(so1.LagerplatzID,sp1.LagerplatzID,{3}) AS LagerplatzID,(bap.fpMenge-bap.fpAbgerufeneMenge)*sp1.fpMenge," +
				"\nSUM(IF(so1.fpMenge*(bap.fpMenge-bap.fpAbgerufeneMenge)>0,so1.fpMenge*(bap.fpMenge-bap.fpAbgerufeneMenge),0)) AS {0}," +
				"\n-SUM(IF(so1.fpMenge*(bap.fpMenge-bap.fpAbgerufeneMenge)<0,so1.fpMenge*(bap.fpMenge-bap.fpAbgerufeneMenge),0)) AS fpObjVerfuegt_Leih" +
				"\n FROM bestellungartikelpositionen bap" +
				"\n JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID" +
				"\n JOIN stklst_positionen sp1 ON bap.StuecklisteID=sp1.StuecklistenID AND sp1.Stklst_PosID={2}" +
				"\n LEFT JOIN stklst_posobj so1 ON sp1.Stklst_PosID=so1.StklstPosID" +
				"\n JOIN varianten v ON sp1.ArtikelID=v.VariantenID" +
				"\n JOIN basisartikel b ON v.BasisArtikelID=b.BasisArtikelID" +
				"\n WHERE bap.BestellungArtikelPositionenID={1} AND b.bBestandfuehrung=1 AND StuecklisteID IS NOT NULL AND" +
				"\n ABS(bap.fpMenge-bap.fpAbgerufeneMenge)>=1E-4" +
				"\n GROUP BY sp1.Stklst_PosID,so1.LagerplatzID";

			// In the query above, {2} is the bill position and {3} this default location. COALESCE
			// falls back to the default when neither the position object nor the position has a
			// location. Quantities are scaled by the still open order quantity, and only
			// stock-managed articles with at least 1E-4 open are taken.
			int StandartLagerplatzId = LagerEinrichtung.GetEinrichtung().Standardlager.ID;

			// The second pass covers only rows of first-level bill positions; rows split off in
			// the first pass get StklstPosID null and are not among them.
			dt = new ZephirDataTable(dbConn,"tmp_bestellt","SELECT * FROM tmp_bestellt WHERE StklstPosID IS NOT NULL AND StklstPosID2 IS NULL",null,new string[] {"PIdx"});
			while(!dt.EOF)
			{
				dtBO  = new ZephirDataTable(dbConn,String.Format(sql,Axz,dt.GetInt32("BestellungArtikelPositionenID"),dt.GetString("StklstPosID"),StandartLagerplatzId));
				if(dtBO.RowCount > 0)
				{
					dtBO.First();
					decimal AfpMenge = dtBO.GetDecimal(Axz);
					decimal BfpMenge = dt.GetDecimal(Bxz);
					// A row without a location is compared as if it were on the default location,
					// matching the COALESCE in the query. Unlike the first pass, there is no check
					// that BfpMenge is positive.
					int LpID = dt.IsDBNull("LagerplatzID")?StandartLagerplatzId:dt.GetInt32("LagerplatzID");
					
					decimal count;
					count = 0;
					dtBO.First();
					while(!dtBO.EOF)
					{
						decimal MengeBO = dtBO.GetDecimal(Axz);
						if(dtBO.GetNullsafeInt("LagerplatzID") != LpID)
						{
							
							// This differs from the first loop: count is increased before the
							// match test.
							count += MengeBO;
							// Because count already includes MengeBO here, this equals the first
							// pass's MengeBO+count test.
							if(dtBO.RowCount == 1 && BfpMenge == count)
							{
								dt[Bxz] = MengeBO;
								dt["LagerplatzID"] = dtBO.GetNullsafeInt("LagerplatzID");
							}
							else
							{
								// Same split as in the first pass, except that fpVerfuegt_Soll is
								// passed as null.
								ParameterArray ArrayTmpBestellt = new ParameterArray(
									new Parameter("BestellungID",null),
									new Parameter("BestellungArtikelPositionenID",null),
									new Parameter("VariantenID",null),
									new Parameter("fpVerfuegt_Soll",null),
									new Parameter("StklstPosID",null),
									new Parameter("StklstPosID2",null),
									new Parameter("bBestandfuehrung",null),
									new Parameter("LagerplatzID",dtBO.GetValue("LagerplatzID")),
									new Parameter("RefLagerplanungID",null));
								if(Bxz == "fpBestellt_Soll")
								{
									ArrayTmpBestellt.Add(new Parameter(Bxz , MengeBO));
									ArrayTmpBestellt.Add(new Parameter("fpLeih_Soll" , 0));
								}
								else if(Bxz == "fpLeih_Soll")
								{
									ArrayTmpBestellt.Add(new Parameter("fpBestellt_Soll" , 0));
									ArrayTmpBestellt.Add(new Parameter(Bxz , MengeBO));
								}
								
								dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_bestellt2 SELECT * FROM tmp_bestellt WHERE FALSE");
								dbConn.nonquery("TRUNCATE tmp_bestellt2");
								dbConn.InsertSelect("tmp_bestellt2","tmp_bestellt","PIdx="+dt.GetString("PIdx"),ArrayTmpBestellt.ToArray());
								dbConn.InsertSelect("tmp_bestellt","tmp_bestellt2",null,ArrayTmpBestellt.ToArray());		
								dt[Bxz] = dt.GetDecimal(Bxz) - MengeBO;
							}
							dtBO.RemoveRow();
							if(dtBO.EOF && dtBO.RowCount > 0) // back to an own-location row passed over earlier
								dtBO.First();
							continue;
						}
						if(dtBO.RowCount == 1)
						{
							if(count < BfpMenge)
							{
								decimal CountBfpMenge = BfpMenge - count;
								if(CountBfpMenge != BfpMenge)
								{
									dt[Bxz] = CountBfpMenge;
								}									
							}
							else
							{
								dt.DeleteRow();
							}
							dtBO.RemoveRow();
						}
						dtBO.Next();
					}
					if(dtBO.RowCount == 0)
					{
						dt.Next();
						continue;
					}
				}
				dt.Next();
			}
			// Writes the second pass's changes back to tmp_bestellt.
			dt.Update();
		}
		#endregion

		/// <summary>
		/// Returns a condition fragment with a leading AND, for appending to an existing WHERE
		/// clause; null and DBNull both give IS NULL. Example: 7 gives " AND LagerplatzID=7".
		/// </summary>
		private static string Format_LagerplatzID(object LagerplatzID)
		{
			return " AND LagerplatzID"+((LagerplatzID == System.DBNull.Value || LagerplatzID == null)?
										  " IS NULL":"="+LagerplatzID.ToString());
		}
		
		/// <summary>
		/// Recreates tmp_einkauffaktor from einkauffaktor with each factor normalised to one
		/// direction. When bFaktorVkZuEk is 1 the stored factor is inverted, with a stored 0
		/// treated as 1, and the result is rounded to 10 places. Example: factor 4 with
		/// bFaktorVkZuEk 1 becomes 0.25. tmpTable is placed in front of TABLE in both the DROP and
		/// the CREATE.
		/// </summary>
		private void Make_TmpFaktorTabelle()
		{
			// Temporäre Tabelle mit Faktoren
			string sufTable;
			// With the bound 1 only the first pass runs, so the suffix is empty and the source is
			// einkauffaktor; the * copy from tmp_einkauffaktor for higher i is never reached.
			for(int i=1;i<=1;i++)
			{
				sufTable = i==1?"":i.ToString();
				dbConn.nonquery(String.Format("DROP {0}TABLE IF EXISTS tmp_einkauffaktor{1}",
					tmpTable,sufTable));
				dbConn.nonquery(String.Format("CREATE {0}TABLE tmp_einkauffaktor{1} (\n" +
					" EKFaktorID INT(11) NOT NULL,\n fpEKMenge DECIMAL(14,4) DEFAULT 1,\n fpFaktorEkZuVk DECIMAL(20,10) DEFAULT 1," +
					"\n EkEinheitID INT(11) NOT NULL DEFAULT 32,\n PRIMARY KEY (EKFaktorID)\n) ENGINE=MYISAM" +
					"\nSELECT {2} FROM {3}",tmpTable,sufTable,
					(i!=1?"*":"EkFaktorID,fpEKMenge,ROUND(IF(bFaktorVkZuEk=1,1/IF(fpFaktorEkZuVk=0,1,fpFaktorEkZuVk),"+
					"fpFaktorEkZuVk),10) AS fpFaktorEkZuVk,EkEinheitID"),
					(i!=1?"tmp_einkauffaktor":"einkauffaktor")));						// Umrechning
			}
		}

		/// <summary>
		/// Fills tmp_bestellt with the open quantities of unreceived orders of the given position
		/// and document types, then replaces bill-of-materials rows by their components. PosTypen
		/// filters both bap.ePositionsTyp and stklst_positionen.Art. RefLagerplanungID marks the
		/// stage: 0 plain article, -1 row with a bill, -2 first-level component, -3 nested bill, -4
		/// second-level component. All markers are reset to 0 at the end. Requires
		/// tmp_einkauffaktor.
		/// </summary>
		private void Make_TmpBestellt_HELPER(string PosTypen, string BelegTypen)
		{
			int i = 1;
			int AddBestellungArtikelPositionenID = stepBestellungArtikelPositionenID;
			// Positions are inserted in ID ranges of stepBestellungArtikelPositionenID, one
			// progress step per range. Ranges start at 1 and continue while the start is below
			// maxBestellungArtikelPositionenID. Example: step 1000 and max 2500 give 1–1000,
			// 1001–2000 and 2001–3000.
			while(i<maxBestellungArtikelPositionenID)
			{
				// The quantity is the open part fpMenge-fpAbgerufeneMenge times the position's
				// purchase factor (1 when none), rounded to the configured quantity decimals.
				// HAVING drops near-zero rows and rows with neither a variant nor a bill.
				dbConn.nonquery(String.Format("INSERT INTO tmp_bestellt (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,\n" +
					"fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)\n" +
					"SELECT eb.BelegID AS BestellungID,bap.BestellungArtikelPositionenID,v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,\n"+
					"ROUND((bap.fpMenge-bap.fpAbgerufeneMenge)*IFNULL(ek.fpFaktorEkZuVk,1)," +
					WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString()+") AS fpBestellt_Soll,\n"+
					"0 AS fpVerfuegt_Soll,0 AS fpLeih_Soll,bap.StuecklisteID AS StklstPosID,\n"+
					"bap.LagerplatzID,IF(bap.StuecklisteID IS NULL,0,-1) AS RefLagerplanungID,0 AS eTag\n"+
					" FROM einkaufbeleg eb\n"+
					" JOIN bestellungartikelpositionen bap ON eb.BelegID=bap.BestellungID\n"+
					" LEFT JOIN varianten v ON v.VariantenID=bap.ArtikelID\n"+
					" LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID\n"+
					" LEFT JOIN tmp_einkauffaktor ek ON bap.EKFaktorID=ek.EKFaktorID\n"+
					" WHERE bap.ePositionsTyp IN(" + PosTypen + ") AND eb.bWareErhalten=0 AND eb.BelegTyp IN(" + BelegTypen + ")" +
					sqlNurAbgeschlosseneBelege +
					" AND\n bap.BestellungArtikelPositionenID BETWEEN {0} AND {1}\n" +
					" HAVING ABS(fpBestellt_Soll)>=1E-4 AND (VariantenID IS NOT NULL OR StklstPosID IS NOT NULL)",
					i,i+AddBestellungArtikelPositionenID-1));
				i += AddBestellungArtikelPositionenID;
				LagerKonsistenzForm.PerformStep();
			}
			// 1. Baugruppen
			dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_bestellt2 SELECT * FROM tmp_bestellt WHERE FALSE");
			// Components are staged in tmp_bestellt2 and appended afterwards, so no statement
			// reads and writes tmp_bestellt at once.
			dbConn.nonquery("TRUNCATE tmp_bestellt2");
			// Art 20 components are nested bills: StklstPosID takes the nested bill's ID and
			// marker -3 for the second expansion, while other components get their own position ID
			// and -2. Art 10 resolves the variant directly, Art 50 through
			// lieferantenartikelstamm. A component's quantity is its per-unit amount times the
			// parent's open quantity.
			dbConn.nonquery(String.Format("INSERT INTO tmp_bestellt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)\n"+
				"SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,\n"+
				"v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,\n"+
				"(sp1.fpMenge * tv.fpBestellt_Soll) AS fpBestellt_Soll,0 AS fpVerfuegt_Soll,0 AS fpLeih_Soll,\n" +
				"IF(sp1.Art=20,sp1.ArtikelID,sp1.Stklst_PosID) AS StklstPosID,\n"+
				"sp1.LagerplatzID,IF(sp1.Art=20,-3,-2) AS RefLagerplanungID,tv.eTag\n"+
				" FROM tmp_bestellt tv\n" +
				" JOIN stklst_positionen sp1 ON tv.StklstPosID=sp1.StuecklistenID AND sp1.fpMenge<>0 AND sp1.ArtikelID<>-1 AND sp1.ArtikelID IS NOT NULL AND sp1.Art IN({0})\n"+
				" LEFT JOIN lieferantenartikelstamm lk ON sp1.ArtikelID=lk.LieferantenArtikelstammID AND sp1.Art=50\n"+
				" LEFT JOIN varianten v ON (v.VariantenID=sp1.ArtikelID AND sp1.Art=10)OR(lk.VariantenID=v.VariantenID AND sp1.Art=50)\n"+
				" LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID\n"+
				" WHERE tv.RefLagerplanungID=-1\n"+
				" HAVING (StklstPosID IS NOT NULL OR VariantenID IS NOT NULL)",
				PosTypen));
			dbConn.nonquery("INSERT INTO tmp_bestellt SELECT * FROM tmp_bestellt2");
			dbConn.nonquery("TRUNCATE tmp_bestellt2");
			// 2. Baugruppen 2 Ebene
			dbConn.nonquery(String.Format("INSERT INTO tmp_bestellt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)\n"+
				"SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,\n"+
				"v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,\n"+
				"(sp2.fpMenge * tv.fpBestellt_Soll) AS fpBestellt_Soll,0 AS fpVerfuegt_Soll,0 AS fpLeih_Soll,\n" +
				"sp2.Stklst_PosID AS StklstPosID,\n"+
				"sp2.LagerplatzID,-4 AS RefLagerplanungID,tv.eTag\n"+
				" FROM tmp_bestellt tv\n" +
				" JOIN stklst_positionen sp2 ON tv.StklstPosID=sp2.StuecklistenID AND sp2.fpMenge<>0 AND sp2.ArtikelID<>-1 AND sp2.ArtikelID IS NOT NULL AND sp2.Art IN({0})\n"+
				" LEFT JOIN lieferantenartikelstamm lk ON sp2.ArtikelID=lk.LieferantenArtikelstammID AND sp2.Art=50\n"+
				" LEFT JOIN varianten v ON (v.VariantenID=sp2.ArtikelID AND sp2.Art=10)OR(lk.VariantenID=v.VariantenID AND sp2.Art=50)\n"+
				" LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID\n"+
				" WHERE tv.RefLagerplanungID=-3 AND (sp2.StuecklistenID IS NOT NULL OR v.VariantenID IS NOT NULL)",			
				PosTypen));
			// Appends the second-level components; their nested bills are not expanded any
			// further.
			dbConn.nonquery("INSERT INTO tmp_bestellt SELECT * FROM tmp_bestellt2");
			dbConn.nonquery("TRUNCATE tmp_bestellt2");

			// The expanded parents are removed, so their quantity is counted only through their
			// components.
			dbConn.nonquery("DELETE FROM tmp_bestellt WHERE RefLagerplanungID IN(-1,-3)");
			dbConn.nonquery("UPDATE tmp_bestellt SET RefLagerplanungID=0 WHERE RefLagerplanungID<>0");
			dbConn.nonquery("DELETE FROM tmp_bestellt WHERE fpBestellt_Soll=0 AND fpVerfuegt_Soll=0");
			// A negative open quantity is moved into fpVerfuegt_Soll with a positive sign.
			// Example: fpBestellt_Soll -2.5 becomes fpVerfuegt_Soll 2.5 and fpBestellt_Soll 0.
			dbConn.nonquery("UPDATE tmp_bestellt SET fpVerfuegt_Soll=-fpBestellt_Soll,fpBestellt_Soll=0,eTag=0 WHERE fpBestellt_Soll<0");
		}

		/// <summary>
		/// Same steps and markers as Make_TmpBestellt_HELPER, with these differences: variants are
		/// joined only for ePositionsTyp 70 and for components of Art 70, with no
		/// lieferantenartikelstamm lookup. The purchase factor comes from the base article's
		/// EKFaktorID rather than the position's.
		/// </summary>
		private void Make_TmpBestellt_HELPER_BS(string PosTypen, string BelegTypen)
		{
			int i = 1;
			int AddBestellungArtikelPositionenID = stepBestellungArtikelPositionenID;
			while(i<maxBestellungArtikelPositionenID)
			{
				// eTag takes bPositionReservieren here and is copied into the components, but is
				// reset to 0 on rows turned into fpVerfuegt_Soll at the end.
				dbConn.nonquery(String.Format("INSERT INTO tmp_bestellt (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,\n"+
					"fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)\n"+
					"SELECT eb.BelegID AS BestellungID,bap.BestellungArtikelPositionenID,v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,\n" +
					"ROUND((bap.fpMenge-bap.fpAbgerufeneMenge)*IFNULL(ek.fpFaktorEkZuVk,1)," +
					WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString() + ") AS fpBestellt_Soll,\n"+
					"0 AS fpVerfuegt_Soll,0 AS fpLeih_Soll,bap.StuecklisteID AS StklstPosID,\n"+
					"bap.LagerplatzID,IF(bap.StuecklisteID IS NULL,0,-1) AS RefLagerplanungID,bap.bPositionReservieren AS eTag\n"+
					" FROM einkaufbeleg eb\n"+
					" JOIN bestellungartikelpositionen bap ON eb.BelegID=bap.BestellungID\n"+
					" LEFT JOIN varianten v ON (v.VariantenID=bap.ArtikelID AND bap.ePositionsTyp=70)\n"+
					" LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID\n"+
					" LEFT JOIN tmp_einkauffaktor ek ON ba.EKFaktorID=ek.EKFaktorID\n" +
					" WHERE bap.ePositionsTyp IN(" + PosTypen + ") AND eb.bWareErhalten=0 AND eb.BelegTyp IN(" + BelegTypen + ")" +
					sqlNurAbgeschlosseneBelege +
					" AND\n bap.BestellungArtikelPositionenID BETWEEN {0} AND {1}\n" +
					" HAVING ABS(fpBestellt_Soll)>=1E-4 AND (VariantenID IS NOT NULL OR StklstPosID IS NOT NULL)",
					i,i+AddBestellungArtikelPositionenID-1));
				i += AddBestellungArtikelPositionenID;
				LagerKonsistenzForm.PerformStep();
			}
			// 1. Baugruppen
			dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_bestellt2 SELECT * FROM tmp_bestellt WHERE FALSE");
			dbConn.nonquery("TRUNCATE tmp_bestellt2");
			dbConn.nonquery(String.Format("INSERT INTO tmp_bestellt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)\n"+
				"SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,\n"+
				"v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,\n"+
				"(sp1.fpMenge * tv.fpBestellt_Soll) AS fpBestellt_Soll,0 AS fpVerfuegt_Soll,0 AS fpLeih_Soll,\n" +
				"IF(sp1.Art=20,sp1.ArtikelID,sp1.Stklst_PosID) AS StklstPosID,\n"+
				"sp1.LagerplatzID,IF(sp1.Art=20,-3,-2) AS RefLagerplanungID,tv.eTag\n"+
				" FROM tmp_bestellt tv\n" +
				" JOIN stklst_positionen sp1 ON tv.StklstPosID=sp1.StuecklistenID AND sp1.fpMenge<>0 AND sp1.ArtikelID<>-1 AND sp1.ArtikelID IS NOT NULL AND sp1.Art IN({0})\n"+
				" LEFT JOIN varianten v ON (v.VariantenID=sp1.ArtikelID AND sp1.Art=70)\n"+
				" LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID\n"+
				" WHERE tv.RefLagerplanungID=-1\n"+
				" HAVING (StklstPosID IS NOT NULL OR VariantenID IS NOT NULL)",
				PosTypen));
			dbConn.nonquery("INSERT INTO tmp_bestellt SELECT * FROM tmp_bestellt2");
			dbConn.nonquery("TRUNCATE tmp_bestellt2");
			// 2. Baugruppen 2 Ebene
			dbConn.nonquery(String.Format("INSERT INTO tmp_bestellt2 (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,LagerplatzID,RefLagerplanungID,eTag)\n"+
				"SELECT tv.BestellungID,tv.BestellungArtikelPositionenID,\n"+
				"v.VariantenID,IFNULL(ba.bBestandfuehrung,0) AS bBestandfuehrung,\n"+
				"(sp2.fpMenge * tv.fpBestellt_Soll) AS fpBestellt_Soll,0 AS fpVerfuegt_Soll,0 AS fpLeih_Soll,\n" +
				"sp2.Stklst_PosID AS StklstPosID,\n"+
				"sp2.LagerplatzID,-4 AS RefLagerplanungID,tv.eTag\n"+
				" FROM tmp_bestellt tv\n" +
				" JOIN stklst_positionen sp2 ON tv.StklstPosID=sp2.StuecklistenID AND sp2.fpMenge<>0 AND sp2.ArtikelID<>-1 AND sp2.ArtikelID IS NOT NULL AND sp2.Art IN({0})\n"+
				" LEFT JOIN varianten v ON (v.VariantenID=sp2.ArtikelID AND sp2.Art=70)\n"+
				" LEFT JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID\n"+
				" WHERE tv.RefLagerplanungID=-3 AND (sp2.StuecklistenID IS NOT NULL OR v.VariantenID IS NOT NULL)",			
				PosTypen));
			dbConn.nonquery("INSERT INTO tmp_bestellt SELECT * FROM tmp_bestellt2");
			dbConn.nonquery("TRUNCATE tmp_bestellt2");

			dbConn.nonquery("DELETE FROM tmp_bestellt WHERE RefLagerplanungID IN(-1,-3)");
			dbConn.nonquery("UPDATE tmp_bestellt SET RefLagerplanungID=0 WHERE RefLagerplanungID<>0");
			dbConn.nonquery("DELETE FROM tmp_bestellt WHERE fpBestellt_Soll=0 AND fpVerfuegt_Soll=0");
			dbConn.nonquery("UPDATE tmp_bestellt SET fpVerfuegt_Soll=-fpBestellt_Soll,fpBestellt_Soll=0,eTag=0 WHERE fpBestellt_Soll<0");
		}
	}
}
