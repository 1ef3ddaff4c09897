/*
 * Rebuilds the stock planning from a set of temporary tables, then rewrites the per-variant
 * totals. Korrektur_BestelltVerfügtAbweichungen first makes sure each temp table exists and
 * removes its variant-0 rows. It then opens a transaction and calls korrektur_FirstMatch. That
 * method marks the existing lagerplanung rows that some temp table refers to, inserts planning
 * rows for temp rows that have no reference, deletes the unmarked rows, and inserts or updates
 * lagervariante from zdtLVDiff. The caller then sums the temp tables into varianten, writes a
 * dbwartung row and commits; any exception rolls back and comes back as the message string, and
 * success returns null.
 */
using WindowsControlLibrary.Interfaces;
using System;
using DatabaseLibrary;
using System.Data;
using System.Diagnostics;
using PPS.Fertigungsaufträge.Enum;

namespace LagerModul.Konsistenzcheck
{
	public partial class Lagerkonsistenz
	{
		/// <summary>
		/// Gleicht die Lagerplanung mit den temporären Tabellen ab, ergänzt
		/// fehlende Einträge und korrigiert die Lagervarianten.
		/// In tmp_verfuegt erfolgt korrigierendes Setzen der
		/// Lagerplatznummer 5, wo die LagerplatzID 0 ist.
		/// </summary>
		private bool korrektur_FirstMatch()
		{
			// Clears every mark first, so only the steps below decide which planning rows survive
			// the final delete; without this, tags left from an earlier run would keep rows alive.
			dbConn.nonquery("UPDATE lagerplanung SET CheckTag2=0");

			string sql;
			// The template takes the temp table name and the tag to set; each planning row
			// referenced by a row of that table gets the table's tag. A row referenced from
			// several tables keeps the tag of the last matching UPDATE, e.g. one referenced by
			// tmp_bestellt and tmp_reserviert ends with 3.
			sql="UPDATE lagerplanung p,{0} x SET CheckTag2={1} WHERE p.LagerplanungID=x.RefLagerplanungID";
			dbConn.nonquery(string.Format(sql,"tmp_bestellt",1));
			dbConn.nonquery(string.Format(sql,"tmp_verfuegt",2));
			dbConn.nonquery(string.Format(sql,"tmp_reserviert",3));
			dbConn.nonquery(string.Format(sql,"tmp_inproduktion",4));

			// This runs before the tmp_verfuegt insert loop below, so planning rows created from
			// tmp_verfuegt carry LagerplatzID 5 instead of 0.
			dbConn.nonquery("UPDATE tmp_verfuegt SET LagerplatzID=5 WHERE LagerplatzID=0");

			ZephirDataTable zdt;
			// A RefLagerplanungID of 0 marks temp rows with no planning row yet. The LEFT JOINs
			// keep production rows that have no purchase document, customer or position, and a
			// missing partner name becomes an empty string.
			zdt=new ZephirDataTable(dbConn, "SELECT tp.*,eb.BelegNummer AS aBelegnummer,eb.BelegTyp,IFNULL(k.aFirm1,'') AS aGeschaeftspartner,eb.dateErstellung,bap.dateLieferfrist,\r\n  fa.aAuftragNummer,fa.eArt,fa.dateEingesteuert\r\n FROM tmp_inproduktion tp\r\n LEFT JOIN einkaufbeleg eb ON tp.BestellungID=eb.BelegID\r\n LEFT JOIN kunden k ON eb.GeschaeftspartnerID=k.KundenID\r\n LEFT JOIN bestellungartikelpositionen bap ON tp.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\r\n LEFT JOIN fertigungsauftrag fa ON tp.FertigungsAuftragID=fa.AuftragID\r\n WHERE tp.RefLagerplanungID=0 AND tp.fpVerfuegt_Soll>0");
			while(!zdt.EOF)
			{
				string fert_auftragsnummer;
				ZephirDate d1;
				ZephirDate d2;
				object belegID;
				object belegPosID;
				// A missing document creation date makes the row a production order. Its number is
				// built from the order type kürzel plus a space and aAuftragNummer, and both dates
				// come from dateEingesteuert. Example: with eArt NULL and aAuftragNummer "123",
				// the result is "123".
				if(zdt.IsDBNull("dateErstellung"))
				{
					fert_auftragsnummer=(zdt.IsDBNull("eArt")?"":FertigungsauftragArt.GetAuftragArtKürzel(zdt.GetInt32("eArt"))+" ");
					fert_auftragsnummer+=zdt.GetString("aAuftragNummer");
					d1=zdt.GetZephirDate("dateEingesteuert");
					d2=d1;
					// Production rows store NULL document and position IDs, so the planning row
					// links only through FertigungsAuftragID.
					belegID=null;
					belegPosID=null;
				}
				else
				{
					fert_auftragsnummer=null;
					d1=zdt.GetZephirDate("dateErstellung");
					d2=zdt.GetZephirDate("dateLieferfrist");
					belegID=zdt.GetInt32("BestellungID");
					belegPosID=zdt.GetInt32("BestellungArtikelPositionenID");
				}
				// ePlanungstyp and CheckTag2 are both 4, and the nonzero tag keeps the new row
				// from being removed by the delete of unmarked rows.
				dbConn.InsertValues("lagerplanung",new Parameter[]{
										new Parameter("fpMenge",zdt.GetDecimal("fpVerfuegt_Soll")),
										new Parameter("WaWiBelegID",belegID),
										new Parameter("WaWiBelegPosID",belegPosID),
										new Parameter("VariantenID",zdt.GetInt32("VariantenID")),
										new Parameter("LagerplatzID",zdt.GetValue("LagerplatzID")),
										new Parameter("aGeschaeftspartner",zdt.GetString("aGeschaeftspartner")),
										new Parameter("aBelegnummer",(fert_auftragsnummer==null?zdt.GetString("aBelegnummer"):fert_auftragsnummer)),
										new Parameter("dateErstellt",d1),
										new Parameter("dateTermin",d2),
										new Parameter("FertigungsAuftragID",zdt.GetNullsafeInt("FertigungsAuftragID")),
										new Parameter("ePlanungstyp",4),
										new Parameter("ePrioritaet",0),
										new Parameter("CheckTag2",4)
									});
				zdt.Next();
			}

			// Inner joins here mean temp rows whose document, customer or position is missing
			// produce no planning row. Only positive ordered quantities are taken.
			zdt=new ZephirDataTable(dbConn, "SELECT tb.*,eb.BelegNummer AS aBelegnummer,eb.BelegTyp,k.aFirm1 AS aGeschaeftspartner,eb.dateErstellung,bap.dateLieferfrist\r\n FROM tmp_bestellt tb\r\n JOIN einkaufbeleg eb ON tb.BestellungID=eb.BelegID\r\n JOIN kunden k ON eb.GeschaeftspartnerID=k.KundenID\r\n JOIN bestellungartikelpositionen bap ON tb.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\r\n WHERE tb.RefLagerplanungID=0 AND tb.fpBestellt_Soll>0");
			while(!zdt.EOF)
			{
				// Type and tag 1 match the tag given above to existing rows referenced by
				// tmp_bestellt.
				dbConn.InsertValues("lagerplanung",new Parameter[]{
										new Parameter("fpMenge",zdt.GetDecimal("fpBestellt_Soll")),
										new Parameter("WaWiBelegID",zdt.GetInt32("BestellungID")),
										new Parameter("WaWiBelegPosID",zdt.GetInt32("BestellungArtikelPositionenID")),
										new Parameter("VariantenID",zdt.GetInt32("VariantenID")),
										new Parameter("LagerplatzID",zdt.GetValue("LagerplatzID")),
										new Parameter("aGeschaeftspartner",zdt.GetString("aGeschaeftspartner")),
										new Parameter("aBelegnummer",Format_Belegnummer(zdt)),
										new Parameter("dateErstellt",zdt.GetDateTime("dateErstellung")),
										new Parameter("dateTermin",zdt.GetDateTime("dateLieferfrist")),
										new Parameter("ePlanungstyp",1),
										new Parameter("ePrioritaet",0),
										new Parameter("CheckTag2",1)
									});
				zdt.Next();
			}

			try
			{
				// COALESCE takes StklstPosID2 when it is set and falls back to StklstPosID
				// otherwise. The loop inserts type and tag 2 rows with the bill-of-materials
				// position.
				zdt=new ZephirDataTable(dbConn, "SELECT tv.*,COALESCE(StklstPosID2,StklstPosID) AS StklstPosID,eb.BelegNummer AS aBelegnummer,eb.BelegTyp,k.aFirm1 AS aGeschaeftspartner,eb.dateErstellung,bap.dateLieferfrist\r\n FROM tmp_verfuegt tv\r\n JOIN einkaufbeleg eb ON tv.BestellungID=eb.BelegID\r\n JOIN kunden k ON eb.GeschaeftspartnerID=k.KundenID\r\n JOIN bestellungartikelpositionen bap ON tv.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\r\n WHERE tv.RefLagerplanungID=0 AND tv.fpVerfuegt_Soll>0");
				while(!zdt.EOF)
				{
					dbConn.InsertValues("lagerplanung",new Parameter[]{
											new Parameter("fpMenge",zdt.GetDecimal("fpVerfuegt_Soll")),
											new Parameter("WaWiBelegID",zdt.GetInt32("BestellungID")),
											new Parameter("WaWiBelegPosID",zdt.GetInt32("BestellungArtikelPositionenID")),
											new Parameter("VariantenID",zdt.GetInt32("VariantenID")),
											new Parameter("LagerplatzID",zdt.GetValue("LagerplatzID")),
											new Parameter("StklstPosID",zdt.GetValue("StklstPosID")),
											new Parameter("aGeschaeftspartner",zdt.GetString("aGeschaeftspartner")),
											new Parameter("aBelegnummer",Format_Belegnummer(zdt)),
											new Parameter("dateErstellt",zdt.GetDateTime("dateErstellung")),
											new Parameter("dateTermin",zdt.GetDateTime("dateLieferfrist")),
											new Parameter("ePlanungstyp",2),
											new Parameter("ePrioritaet",0),
											new Parameter("CheckTag2",2)
										});
					zdt.Next();
				}

				// Reservations may belong to a production order instead of a purchase document, so
				// this query uses LEFT JOINs like the production query.
				zdt=new ZephirDataTable(dbConn, "SELECT tb.*,COALESCE(StklstPosID2,StklstPosID) AS StklstPosID,eb.BelegNummer AS aBelegnummer,eb.BelegTyp,IFNULL(k.aFirm1,'') AS aGeschaeftspartner,\r\n  eb.dateErstellung,bap.dateLieferfrist,fa.aAuftragNummer,fa.eArt,fa.dateEingesteuert\r\n FROM tmp_reserviert tb\r\n LEFT JOIN einkaufbeleg eb ON tb.BestellungID=eb.BelegID\r\n LEFT JOIN kunden k ON eb.GeschaeftspartnerID=k.KundenID\r\n LEFT JOIN bestellungartikelpositionen bap ON tb.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\r\n LEFT JOIN fertigungsauftrag fa ON tb.FertigungsAuftragID=fa.AuftragID \r\n WHERE tb.RefLagerplanungID=0 AND tb.fpVerfuegt_Soll>0");
				while(!zdt.EOF)
				{
					string fert_auftragsnummer;
					ZephirDate d1;
					ZephirDate d2;
					object belegID;
					object belegPosID;
					// Same split as the production loop, but here the kürzel is joined to the
					// order number without a separator. Example: kürzel "X" and number "123" give
					// "X123".
					if(zdt.IsDBNull("dateErstellung"))
					{
						fert_auftragsnummer=FertigungsauftragArt.GetAuftragArtKürzel(zdt.GetInt32("eArt"))+zdt.GetString("aAuftragNummer");
						d1=zdt.GetZephirDate("dateEingesteuert");
						d2=d1;
						belegID=null;
						belegPosID=null;
					}
					else
					{
						fert_auftragsnummer=null;
						d1=zdt.GetZephirDate("dateErstellung");
						d2=zdt.GetZephirDate("dateLieferfrist");
						belegID=zdt.GetInt32("BestellungID");
						belegPosID=zdt.GetInt32("BestellungArtikelPositionenID");
					}
					// FertigungsAuftragID is written as NULL whenever the column is NULL, for both
					// document and production rows.
					dbConn.InsertValues("lagerplanung",new Parameter[]{
											new Parameter("fpMenge",zdt.GetDecimal("fpVerfuegt_Soll")),
											new Parameter("WaWiBelegID",belegID),
											new Parameter("WaWiBelegPosID",belegPosID),
											new Parameter("VariantenID",zdt.GetInt32("VariantenID")),
											new Parameter("LagerplatzID",zdt.GetValue("LagerplatzID")),
											new Parameter("aGeschaeftspartner",zdt.GetString("aGeschaeftspartner")),
											new Parameter("aBelegnummer",fert_auftragsnummer==null?Format_Belegnummer(zdt):fert_auftragsnummer),
											new Parameter("dateErstellt",d1),
											new Parameter("dateTermin",d2),
											new Parameter("FertigungsAuftragID",zdt.IsDBNull("FertigungsAuftragID")?null:zdt.GetInt32("FertigungsAuftragID")),
											new Parameter("ePlanungstyp",3),
											new Parameter("ePrioritaet",0),
											new Parameter("CheckTag2",3)
										});
					zdt.Next();
				}
				// Reads tmp_bestellt a second time, now for the lending quantity fpLeih_Soll. A
				// temp row with both fpBestellt_Soll and fpLeih_Soll positive therefore yields two
				// planning rows, of types 1 and 8.
				zdt=new ZephirDataTable(dbConn, "SELECT tb.*,eb.BelegNummer AS aBelegnummer,eb.BelegTyp,k.aFirm1 AS aGeschaeftspartner,eb.dateErstellung,bap.dateLieferfrist\r\n FROM tmp_bestellt tb\r\n JOIN einkaufbeleg eb ON tb.BestellungID=eb.BelegID\r\n JOIN kunden k ON eb.GeschaeftspartnerID=k.KundenID\r\n JOIN bestellungartikelpositionen bap ON tb.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\r\n WHERE tb.RefLagerplanungID=0 AND tb.fpLeih_Soll>0");
				while(!zdt.EOF)
				{
					dbConn.InsertValues("lagerplanung",new Parameter[]{
											new Parameter("fpMenge",zdt.GetDecimal("fpLeih_Soll")),
											new Parameter("WaWiBelegID",zdt.GetInt32("BestellungID")),
											new Parameter("WaWiBelegPosID",zdt.GetInt32("BestellungArtikelPositionenID")),
											new Parameter("VariantenID",zdt.GetInt32("VariantenID")),
											new Parameter("LagerplatzID",zdt.GetValue("LagerplatzID")),
											new Parameter("aGeschaeftspartner",zdt.GetString("aGeschaeftspartner")),
											new Parameter("aBelegnummer",Format_Belegnummer(zdt)),
											new Parameter("dateErstellt",zdt.GetDateTime("dateErstellung")),
											new Parameter("dateTermin",zdt.GetDateTime("dateLieferfrist")),
											new Parameter("ePlanungstyp",8),
											new Parameter("ePrioritaet",0),
											new Parameter("CheckTag2",8)
										});
					zdt.Next();
				}
				// tmp_retoure is read twice. Its fpBestellt_Soll gives type 7 here, and the next
				// query's fpVerfuegt_Soll gives type 6, so one return row can create both.
				zdt=new ZephirDataTable(dbConn, "SELECT tb.*,COALESCE(StklstPosID2,StklstPosID) AS StklstPosID,eb.BelegNummer AS aBelegnummer,eb.BelegTyp,k.aFirm1 AS aGeschaeftspartner,eb.dateErstellung,bap.dateLieferfrist\r\n FROM tmp_retoure tb\r\n JOIN einkaufbeleg eb ON tb.BestellungID=eb.BelegID\r\n JOIN kunden k ON eb.GeschaeftspartnerID=k.KundenID\r\n JOIN bestellungartikelpositionen bap ON tb.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\r\n WHERE tb.RefLagerplanungID=0 AND tb.fpBestellt_Soll>0");
				while(!zdt.EOF)
				{
					dbConn.InsertValues("lagerplanung",new Parameter[]{
											new Parameter("fpMenge",zdt.GetDecimal("fpBestellt_Soll")),
											new Parameter("WaWiBelegID",zdt.GetInt32("BestellungID")),
											new Parameter("WaWiBelegPosID",zdt.GetInt32("BestellungArtikelPositionenID")),
											new Parameter("VariantenID",zdt.GetInt32("VariantenID")),
											new Parameter("LagerplatzID",zdt.GetValue("LagerplatzID")),
											new Parameter("StklstPosID",zdt.GetValue("StklstPosID")),
											new Parameter("aGeschaeftspartner",zdt.GetString("aGeschaeftspartner")),
											new Parameter("aBelegnummer",Format_Belegnummer(zdt)),
											new Parameter("dateErstellt",zdt.GetDateTime("dateErstellung")),
											new Parameter("dateTermin",zdt.GetDateTime("dateLieferfrist")),
											new Parameter("ePlanungstyp",7),
											new Parameter("ePrioritaet",0),
											new Parameter("CheckTag2",7)
										});
					zdt.Next();
				}
				zdt=new ZephirDataTable(dbConn, "SELECT tb.*,COALESCE(StklstPosID2,StklstPosID) AS StklstPosID,eb.BelegNummer AS aBelegnummer,eb.BelegTyp,k.aFirm1 AS aGeschaeftspartner,eb.dateErstellung,bap.dateLieferfrist\r\n FROM tmp_retoure tb\r\n JOIN einkaufbeleg eb ON tb.BestellungID=eb.BelegID\r\n JOIN kunden k ON eb.GeschaeftspartnerID=k.KundenID\r\n JOIN bestellungartikelpositionen bap ON tb.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\r\n WHERE tb.RefLagerplanungID=0 AND tb.fpVerfuegt_Soll>0");
				while(!zdt.EOF)
				{
					dbConn.InsertValues("lagerplanung",new Parameter[]{
											new Parameter("fpMenge",zdt.GetDecimal("fpVerfuegt_Soll")),
											new Parameter("WaWiBelegID",zdt.GetInt32("BestellungID")),
											new Parameter("WaWiBelegPosID",zdt.GetInt32("BestellungArtikelPositionenID")),
											new Parameter("VariantenID",zdt.GetInt32("VariantenID")),
											new Parameter("LagerplatzID",zdt.GetValue("LagerplatzID")),
											new Parameter("StklstPosID",zdt.GetValue("StklstPosID")),
											new Parameter("aGeschaeftspartner",zdt.GetString("aGeschaeftspartner")),
											new Parameter("aBelegnummer",Format_Belegnummer(zdt)),
											new Parameter("dateErstellt",zdt.GetDateTime("dateErstellung")),
											new Parameter("dateTermin",zdt.GetDateTime("dateLieferfrist")),
											new Parameter("ePlanungstyp",6),
											new Parameter("ePrioritaet",0),
											new Parameter("CheckTag2",6)
										});
					zdt.Next();
				}
				// es werden alle Datensätze gelöscht, welche weder CheckTag
				// noch CheckTag2 gesetzt haben (dies bedeutet, daß sie nicht
				// im Match waren)
				dbConn.nonquery("DELETE FROM lagerplanung WHERE CheckTag=0 AND CheckTag2=0");
			}
			catch(System.Exception)
			{
				throw;
			}
			// Rewinds the shared zdtLVDiff table, which is filled outside this method and may
			// already have been read to its end.
			zdtLVDiff.First();
			while(!zdtLVDiff.EOF)
			{
				// Rows with no storage place, or place 0, are skipped completely, with neither an
				// insert nor an update.
				if(zdtLVDiff.IsDBNull("LagerplatzID")||zdtLVDiff.GetInt32("LagerplatzID")==0)
				{
					zdtLVDiff.Next();
					continue;
				}
				ParameterArray pa;
				// The ordered, available and in-production amounts are written as read through
				// GetNullsafeDecimal. The reserved and both return amounts are written as NULL
				// when they read as 0. Example: fpRetoureEK_Soll 0 gives NULL, and 3 gives 3.
				pa=new ParameterArray(new Parameter[]{
										  new Parameter("fpBestellt",zdtLVDiff.GetNullsafeDecimal("fpBestellt_Soll")),
										  new Parameter("fpVerfuegt",zdtLVDiff.GetNullsafeDecimal("fpVerfuegt_Soll")),
										  new Parameter("fpInProduktion",zdtLVDiff.GetNullsafeDecimal("fpInProduktion_Soll")),
										  new Parameter("fpReserviert",(zdtLVDiff.GetNullsafeDecimal("fpReserviert_Soll")==0?null:zdtLVDiff.GetValue("fpReserviert_Soll"))),
										  new Parameter("fpRetoureEK",(zdtLVDiff.GetNullsafeDecimal("fpRetoureEK_Soll")==0?null:zdtLVDiff.GetValue("fpRetoureEK_Soll"))),
										  new Parameter("fpRetoureVK",(zdtLVDiff.GetNullsafeDecimal("fpRetoureVK_Soll")==0?null:zdtLVDiff.GetValue("fpRetoureVK_Soll")))
									  });
				// With no existing lagervariante, a row is inserted with the amounts above plus
				// the place, the variant, and zero or empty defaults for limits, stock, remark and
				// flags.
				if(zdtLVDiff.IsDBNull("LagervarianteID"))
				{
					pa.AddRange(new Parameter[]
						{
							new Parameter("LagerplatzID",zdtLVDiff.GetValue("LagerplatzID")),
							new Parameter("VariantenID",zdtLVDiff.GetInt32("VariantenID")),
							new Parameter("fpMinBestand",0),
							new Parameter("fpNormBestand",0),
							new Parameter("fpMaxBestand",0),
							new Parameter("fpBestand",0),
							new Parameter("aBemerkung",""),
							new Parameter("bInventur",0),
							new Parameter("bGesperrt",0)
						});
					dbConn.InsertValues("lagervariante",pa.ToArray());
				}
				else
				{
					// An existing row is updated by its ID, and only the six amount columns in pa
					// are written, so stock, limits and flags stay untouched.
					dbConn.UpdateValues("lagervariante","LagervarianteID="+zdtLVDiff.GetInt32("LagervarianteID"),pa.ToArray());
				}
				zdtLVDiff.Next();
			}

			//Inventur setzen
			dbConn.nonquery("UPDATE lagervariante lv, inventurvariante iv, inventur i\r\nSET lv.bInventur=IF(i.eStatus=1,1,0)\r\nWHERE\r\n lv.VariantenID=iv.VariantenID AND\r\n iv.InventurID=i.InventurID");

			// The inventory update before this line sets bInventur to 1 for variants in an
			// inventory with eStatus 1 and to 0 for other inventories; variants in no inventory
			// keep their value. Every path that does not throw returns true.
			return true;
		}

		// Bestelltabweichung beheben
		private string Korrektur_BestelltVerfügtAbweichungen()
		{
			// Each temp table is built only when its flag shows it is missing, because the deletes
			// and the matching below read all of them.
			if(!tmpBestellt)
				Make_TmpBestellt(true);
			if(!tmpVerfügt)
				Make_TmpVerfügt(true);
			if(!tmpReserviert)
				Make_TmpReserviert();
			if(!tmpBVwoBeleg)
				Make_Tmp_BV_ohne_offene_Belege();

			// The transaction starts before the first change, so the rollback in the catch block
			// covers the deletes, the matching and the totals.
			IDbTransaction trans=dbConn.BeginTransaction();
			try
			{
				// Temp rows with VariantenID 0 are removed first, so they create no planning rows
				// in korrektur_FirstMatch and add to no variant sums.
				dbConn.nonquery("DELETE FROM tmp_retoure WHERE VariantenID=0");
				dbConn.nonquery("DELETE FROM tmp_bestellt WHERE VariantenID=0");
				dbConn.nonquery("DELETE FROM tmp_verfuegt WHERE VariantenID=0");
				dbConn.nonquery("DELETE FROM tmp_reserviert WHERE VariantenID=0");
				dbConn.nonquery("DELETE FROM tmp_inproduktion WHERE VariantenID=0");
				dbConn.nonquery("DELETE FROM tmp_lagerplanung WHERE VariantenID=0");
				dbConn.nonquery("DELETE FROM tmp_lagervariante WHERE VariantenID=0");

				// An exception from the planning repair is traced here and rethrown to the outer
				// catch, which rolls back and returns the message.
				try
				{
					// A failure inside the planning repair is traced and passed on, so the
					// whole transaction is rolled back.
					korrektur_FirstMatch();
				}
				catch(System.Exception ex)
				{
					Trace.WriteLine(ex.Message);
					throw;
				}

				// Sums the open ordered quantity per variant. IFNULL gives variants with no
				// tmp_bestellt rows a value of 0 rather than NULL.
				dbConn.nonquery("UPDATE varianten v\r\nSET v.fpBestellt=IFNULL(\r\n(SELECT SUM(fpBestellt_Soll)\r\n FROM tmp_bestellt tb\r\n WHERE v.VariantenID=tb.VariantenID #AND tb.bBestandfuehrung=0\r\n GROUP BY v.VariantenID),0)");

				// Same as the ordered total, for the available quantity from tmp_verfuegt, with 0
				// for variants that have no rows.
				dbConn.nonquery("UPDATE varianten v\r\nSET v.fpVerfuegt=IFNULL(\r\n(SELECT SUM(fpVerfuegt_Soll)\r\n FROM tmp_verfuegt tv\r\n WHERE v.VariantenID=tv.VariantenID #AND tv.bBestandfuehrung=0\r\n GROUP BY v.VariantenID),0)");

				// There is no IFNULL here, and HAVING drops near-zero sums, so a variant with no
				// reserved rows, or with a sum whose magnitude is below 1E-4, gets NULL. Example:
				// a sum of 0.00005 gives NULL, and a sum of 2 gives 2.
				dbConn.nonquery("UPDATE varianten v\r\nSET v.fpReserviert=\r\n(SELECT SUM(fpVerfuegt_Soll) AS Summe\r\n FROM tmp_reserviert tr\r\n WHERE v.VariantenID=tr.VariantenID #AND tr.bBestandfuehrung=0\r\n GROUP BY v.VariantenID\r\n HAVING ABS(Summe)>=1E-4)");

				// Production totals from tmp_inproduktion go into fpProduziert, with the same NULL
				// rule for empty or near-zero sums.
				dbConn.nonquery("UPDATE varianten v\r\nSET v.fpProduziert=\r\n(SELECT SUM(fpVerfuegt_Soll) AS Summe\r\n FROM tmp_inproduktion tp\r\n WHERE v.VariantenID=tp.VariantenID #AND tp.bBestandfuehrung=0\r\n GROUP BY v.VariantenID\r\n HAVING ABS(Summe)>=1E-4)");

				// Return totals follow the same NULL rule. The tmp_retoure fpBestellt_Soll goes to
				// fpRetoureEK and its fpVerfuegt_Soll to fpRetoureVK, the same split that gave
				// planning types 7 and 6.
				dbConn.nonquery("UPDATE varianten v\r\nSET v.fpRetoureEK=\r\n(SELECT SUM(fpBestellt_Soll) AS Summe\r\n FROM tmp_retoure tr\r\n WHERE v.VariantenID=tr.VariantenID #AND tr.bBestandfuehrung=0\r\n GROUP BY v.VariantenID\r\n HAVING ABS(Summe)>=1E-4)");
				dbConn.nonquery("UPDATE varianten v\r\nSET v.fpRetoureVK=\r\n(SELECT SUM(fpVerfuegt_Soll) AS Summe\r\n FROM tmp_retoure tr\r\n WHERE v.VariantenID=tr.VariantenID #AND tr.bBestandfuehrung=0\r\n GROUP BY v.VariantenID\r\n HAVING ABS(Summe)>=1E-4)");

				// Writes a maintenance record holding the time from dbConn.GetDateTime, the
				// mandant version, the Windows user, the application user, the machine name and
				// the connection ID.
				dbConn.InsertValues("dbwartung",new Parameter[]{
										new Parameter("Zeitpunkt",dbConn.GetDateTime()),
										new Parameter("eTyp",4),
										new Parameter("aVersion",user.Mandant.ZephirVersion),
										new Parameter("aBemerkung","Korrektur der Bestellt-Verfügt-Abweichungen / Benutzer: "+System.Environment.UserName+" / User: "+user.Username+" / Station: "+System.Environment.MachineName+" / VerbID: "+user.VerbindungsID)
									});

				// The commit runs only after every step has finished, and the null return tells
				// the caller that nothing failed.
				trans.Commit();
				return null;
			}
			catch(System.Exception x)
			{
				// Any exception, including one rethrown from korrektur_FirstMatch, is traced and
				// rolled back, and its message is returned, so callers receive text instead of an
				// exception.
				Trace.WriteLine(x.Message,"Lagerkonsistenz::Korrektur_BestelltVerfügtAbweichungen");
				if(trans!=null)
					trans.Rollback();
				return x.Message;
			}
		}
	}
}
