/*
 * Derives target (Soll) stock figures from the helper tables tmp_bestellt, tmp_verfuegt,
 * tmp_reserviert, tmp_retoure and tmp_inproduktion, and compares them with the stored tables
 * lagervariante and lagerplanung. Make_TmpLagervarianten sums the Soll quantities per variant and
 * storage location into tmp_lagervariante, which LV_Vergleich matches against lagervariante
 * through the key table from Make_ZuoTab_LV. Make_TmpLagerplanung turns Soll rows into planning
 * rows in tmp_lagerplanung, and Make_ZuoTab_LP merges those keys with the ones in lagerplanung.
 * Make_Tmp_BV_ohne_offene_Belege builds the tmp_*_wo_beleg tables that Make_It_So2 reads into
 * BestelltVerfügtAbweichnung objects. The source helper tables must already exist, and the flags
 * tmpBVwoBeleg and tmpLagerplanung record that a build step has finished.
 */
using System.Collections.Generic;
using DatabaseLibrary;
using System.Windows.Forms;

namespace LagerModul.Konsistenzcheck
{
	public partial class Lagerkonsistenz
	{
		// Vergleich von LagerVariante und LagerPlanung
		#region Temporäre Lagerplanung erstellen
		private void Make_TmpLagervarianten()
		{
			// CREATE IF NOT EXISTS followed by the TRUNCATE below reuses the table between runs
			// but always starts it empty; the prefix in tmpTable decides what kind of table is
			// created. The unique key allows one row per variant and storage location, which the
			// outer GROUP BY of the insert guarantees.
			dbConn.nonquery("CREATE "+Lagerkonsistenz.tmpTable+"TABLE IF NOT EXISTS tmp_lagervariante (\r\n"
				+"  LagerVarianteID INT(11) NOT NULL AUTO_INCREMENT,\r\n"
				+"  VariantenID INT(11) NOT NULL DEFAULT '0',\r\n"
				+"  LagerplatzID INT(11) NOT NULL DEFAULT '0',\r\n"
				+"  bInventur TINYINT(4) NOT NULL DEFAULT '0',\r\n"
				+"  fpBestellt DECIMAL(11,4) NOT NULL DEFAULT '0.0000',\r\n"
				+"  fpVerfuegt DECIMAL(11,4) NOT NULL DEFAULT '0.0000',\r\n"
				+"  fpInProduktion DECIMAL(11,4) NOT NULL DEFAULT '0.0000',\r\n"
				+"  fpReserviert DECIMAL(11,4) NOT NULL DEFAULT '0.0000',\r\n"
				+"  fpRetoureEK DECIMAL(11,4) NOT NULL DEFAULT '0.0000',\r\n"
				+"  fpRetoureVK DECIMAL(11,4) NOT NULL DEFAULT '0.0000',\r\n"
				+"  PRIMARY KEY  (LagerVarianteID),\r\n"
				+"  UNIQUE KEY Index_Variante_Lagerplatz (VariantenID,LagerplatzID)\r\n"
				+") ENGINE=MyISAM");
			dbConn.nonquery("TRUNCATE TABLE tmp_lagervariante");
			// Each UNION ALL branch fills only its own column and sets the other five to 0, so the
			// outer GROUP BY adds them into one row per variant and location. Rows without a
			// location are skipped. Bestellt is Bestellt_Soll minus Leih_Soll; tmp_retoure feeds
			// RetoureEK from Bestellt_Soll and RetoureVK from Verfuegt_Soll. Example: variant 5 at
			// location 2 with Bestellt_Soll 10, Leih_Soll 3 and a tmp_verfuegt sum of 4 gives one
			// row with fpBestellt 7 and fpVerfuegt 4. HAVING drops pairs whose six totals are all
			// below 1E-4 in magnitude.
			dbConn.nonquery("INSERT INTO tmp_lagervariante (VariantenID,LagerPlatzID,fpBestellt,fpVerfuegt,fpInProduktion,fpReserviert,fpRetoureEK,fpRetoureVK)\r\n"
				+"SELECT VariantenID,LagerPlatzID,SUM(fpBestellt) AS fpBestellt,SUM(fpVerfuegt) AS fpVerfuegt,\r\n"
				+" SUM(fpInProduktion) AS fpInProduktion,SUM(fpReserviert) AS fpReserviert,SUM(fpRetoureEK) AS fpRetoureEK,SUM(fpRetoureVK) AS fpRetoureVK\r\n"
				+"FROM (\r\n"
				+" SELECT VariantenID,LagerPlatzID,SUM(fpBestellt_Soll)-SUM(fpLeih_Soll) AS fpBestellt,\r\n"
				+"  0 AS fpVerfuegt,0 AS fpInProduktion,0 AS fpReserviert,0 AS fpRetoureEK,0 AS fpRetoureVK\r\n"
				+" FROM tmp_bestellt\r\n"
				+" WHERE LagerPlatzID IS NOT NULL\r\n"
				+" GROUP BY VariantenID,LagerPlatzID\r\n"
				+"UNION ALL\r\n"
				+" SELECT VariantenID,LagerPlatzID,0 AS fpBestellt,SUM(fpVerfuegt_Soll) AS fpVerfuegt,\r\n"
				+"  0 AS fpInProduktion,0 AS fpReserviert,0 AS fpRetoureEK,0 AS fpRetoureVK\r\n"
				+" FROM tmp_verfuegt\r\n"
				+" WHERE LagerPlatzID IS NOT NULL\r\n"
				+" GROUP BY VariantenID,LagerPlatzID\r\n"
				+"UNION ALL\r\n"
				+" SELECT VariantenID,LagerPlatzID,0 AS fpBestellt,0 AS fpVerfuegt,\r\n"
				+"  0 AS fpInProduktion,SUM(fpVerfuegt_Soll) AS fpReserviert,0 AS fpRetoureEK,0 AS fpRetoureVK\r\n"
				+" FROM tmp_reserviert\r\n"
				+" WHERE LagerPlatzID IS NOT NULL\r\n"
				+" GROUP BY VariantenID,LagerPlatzID\r\n"
				+"UNION ALL\r\n"
				+" SELECT VariantenID,LagerPlatzID,0 AS fpBestellt,0 AS fpVerfuegt,\r\n"
				+"  0 AS fpInProduktion,0 AS fpReserviert,SUM(fpBestellt_Soll) AS fpRetoureEK,SUM(fpVerfuegt_Soll) AS fpRetoureVK\r\n"
				+" FROM tmp_retoure\r\n"
				+" WHERE LagerPlatzID IS NOT NULL\r\n"
				+" GROUP BY VariantenID,LagerPlatzID\r\n"
				+"UNION ALL\r\n"
				+" SELECT VariantenID,LagerPlatzID,0 AS fpBestellt,0 AS fpVerfuegt,\r\n"
				+"  SUM(fpVerfuegt_Soll) AS fpInProduktion,0 AS fpReserviert,0 AS fpRetoureEK,0 AS fpRetoureVK\r\n"
				+" FROM tmp_inproduktion\r\n"
				+" WHERE LagerPlatzID IS NOT NULL\r\n"
				+" GROUP BY VariantenID,LagerPlatzID\r\n"
				+") a\r\n"
				+"GROUP BY VariantenID,LagerPlatzID\r\n"
				+"HAVING ABS(fpBestellt)>=1E-4 OR ABS(fpVerfuegt)>=1E-4 OR ABS(fpInProduktion)>=1E-4 OR\r\n"
				+" ABS(fpReserviert)>=1E-4 OR ABS(fpRetoureEK)>=1E-4 OR ABS(fpRetoureVK)>=1E-4");
		}
		#endregion

		#region Zuordnungstabellen erstellen
		/// <summary>
		/// Collects every combination of variant, location, document position, parts-list position
		/// and planning type found in lagerplanung or tmp_lagerplanung; temp rows only appear if
		/// Make_TmpLagerplanung has filled tmp_lagerplanung first.
		/// </summary>
		private void Make_ZuoTab_LP()
		{
			dbConn.nonquery("CREATE "+Lagerkonsistenz.tmpTable+"TABLE IF NOT EXISTS tmp_zuo_lp (\r\n"
				+"  VariantenID INT(11) NOT NULL,\r\n"
				+"  LagerplatzID INT(11) NOT NULL,\r\n"
				+"  WaWiBelegPosID INT(11) NOT NULL,\r\n"
				+"  StklstPosID INT(11),\r\n"
				+"  ePlanungstyp TINYINT(4) NOT NULL,\r\n"
				+"  UNIQUE KEY Index_Variante_Lagerplatz (VariantenID,LagerplatzID,WaWiBelegPosID,StklstPosID,ePlanungstyp)\r\n"
				+") ENGINE=MyISAM");
			dbConn.nonquery("TRUNCATE tmp_zuo_lp");
			// Temp rows supply BestellungArtikelPositionenID as WaWiBelegPosID and NULL as
			// StklstPosID. UNION removes exact duplicates, and the GROUP BY then leaves one row
			// per variant, location, position and planning type.
			dbConn.nonquery("INSERT INTO tmp_zuo_lp (VariantenID,LagerPlatzID,WaWiBelegPosID,StklstPosID,ePlanungstyp)\r\n"
				+"SELECT VariantenID,LagerPlatzID,WaWiBelegPosID,StklstPosID,ePlanungstyp\r\n"
				+"FROM (\r\n"
				+" SELECT VariantenID,LagerPlatzID,WaWiBelegPosID,StklstPosID,ePlanungstyp\r\n"
				+" FROM lagerplanung\r\n"
				+"UNION\r\n"
				+" SELECT VariantenID,LagerPlatzID,BestellungArtikelPositionenID AS WaWiBelegPosID,NULL AS StklstPosID,ePlanungstyp\r\n"
				+" FROM tmp_lagerplanung\r\n"
				+") a\r\n"
				+"GROUP BY VariantenID,LagerPlatzID,WaWiBelegPosID,ePlanungstyp");
		}
		/// <summary>
		/// Lists every variant and location pair that either has a nonzero quantity in
		/// lagervariante or any row in tmp_lagervariante, so the comparison also sees pairs present
		/// on one side only.
		/// </summary>
		private void Make_ZuoTab_LV()
		{
			dbConn.nonquery("CREATE "+Lagerkonsistenz.tmpTable+"TABLE IF NOT EXISTS tmp_zuo_lv (\r\n"
				+"  VariantenID INT(11) NOT NULL,\r\n"
				+"  LagerplatzID INT(11) NOT NULL,\r\n"
				+"  UNIQUE KEY Index_Variante_Lagerplatz (VariantenID,LagerplatzID)\r\n"
				+") ENGINE=MyISAM");
			dbConn.nonquery("TRUNCATE tmp_zuo_lv");
			dbConn.nonquery("INSERT INTO tmp_zuo_lv (VariantenID,LagerPlatzID)\r\n"
				+"SELECT VariantenID,LagerPlatzID\r\n"
				+"FROM (\r\n"
				+" SELECT VariantenID,LagerPlatzID\r\n"
				+" FROM lagervariante\r\n"
				+" WHERE (fpBestellt<>0 OR fpVerfuegt<>0 OR fpInProduktion<>0 OR fpReserviert<>0 OR fpRetoureEK<>0 OR fpRetoureVK<>0)\r\n"
				+"UNION\r\n"
				+" SELECT VariantenID,LagerPlatzID\r\n"
				+" FROM tmp_lagervariante\r\n"
				+") a\r\n"
				+"GROUP BY VariantenID,LagerPlatzID");
		}
		/// <summary>
		/// Rebuilds tmp_zuo_lv and LEFT JOINs lagervariante (Ist) and tmp_lagervariante (Soll) onto
		/// it, so tmp_lagervariante must be filled beforehand. With AbweichungenFinden true it
		/// returns pairs missing on one side or differing by at least 1E-4 in any of the six
		/// columns; with false the condition is negated to list matching pairs. The inner JOIN on
		/// varianten leaves out pairs whose variant is not in that table.
		/// </summary>
		private DatabaseLibrary.ZephirDataTable LV_Vergleich(bool AbweichungenFinden)
		{
			Make_ZuoTab_LV();

			// Example: Ist fpVerfuegt 5.0000 against Soll 5.0001 differs by exactly 1E-4 and
			// counts as a deviation; a pair found only in tmp_lagervariante has lv.VariantenID
			// NULL and counts as well. Reserviert and both Retoure Ist values are read through
			// IFNULL(…,0).
			DatabaseLibrary.ZephirDataTable dt = new DatabaseLibrary.ZephirDataTable(dbConn,
				"SELECT zuo.VariantenID,zuo.LagerplatzID,v.aArtikelnummer,v.aBez,\r\n"
				+"  lv.fpBestellt AS fpBestellt_Ist,tlv.fpBestellt AS fpBestellt_Soll,\r\n"
				+"  lv.fpVerfuegt AS fpVerfuegt_Ist,tlv.fpVerfuegt AS fpVerfuegt_Soll,\r\n"
				+"  lv.fpInProduktion AS fpInProduktion_Ist,tlv.fpInProduktion AS fpInProduktion_Soll,\r\n"
				+"  IFNULL(lv.fpReserviert,0) AS fpReserviert_Ist,tlv.fpReserviert AS fpReserviert_Soll,\r\n"
				+"  IFNULL(lv.fpRetoureEK,0) AS fpRetoureEK_Ist,tlv.fpRetoureEK AS fpRetoureEK_Soll,\r\n"
				+"  IFNULL(lv.fpRetoureVK,0) AS fpRetoureVK_Ist,tlv.fpRetoureVK AS fpRetoureVK_Soll,\r\n"
				+"  lv.LagerVarianteID,tlv.LagerVarianteID AS tempLagerVarianteID\r\n"
				+" FROM tmp_zuo_lv zuo\r\n"
				+" JOIN varianten v ON zuo.VariantenID=v.VariantenID\r\n"
				+" LEFT JOIN lagervariante lv ON zuo.VariantenID=lv.VariantenID AND zuo.LagerplatzID=lv.LagerplatzID\r\n"
				+" LEFT JOIN tmp_lagervariante tlv ON zuo.VariantenID=tlv.VariantenID AND zuo.LagerplatzID=tlv.LagerplatzID\r\n"
				+" WHERE "+(AbweichungenFinden ? "" : "NOT ")+"(lv.VariantenID IS NULL OR tlv.VariantenID IS NULL OR\r\n"
				+"  ABS(lv.fpBestellt-tlv.fpBestellt)>=1E-4 OR\r\n"
				+"  ABS(lv.fpVerfuegt-tlv.fpVerfuegt)>=1E-4 OR\r\n"
				+"  ABS(lv.fpInProduktion-tlv.fpInProduktion)>=1E-4 OR\r\n"
				+"  ABS(IFNULL(lv.fpReserviert,0)-tlv.fpReserviert)>=1E-4 OR\r\n"
				+"  ABS(IFNULL(lv.fpRetoureEK,0)-tlv.fpRetoureEK)>=1E-4 OR\r\n"
				+"  ABS(IFNULL(lv.fpRetoureVK,0)-tlv.fpRetoureVK)>=1E-4)");
			return dt;
		}
		#endregion

		#region Make It So
		/// <summary>
		/// Runs the shared statement template sqlX for one helper table and advances the progress
		/// form by one step.
		/// </summary>
		private void Make_It_So(string Table1,string Table2,string Title,string ColSollName,string ColIstName)
		{
			// Drops tmp_{Table1}_wo_beleg first, so the template statement does not meet a
			// leftover table of that name from an earlier run.
			dbConn.nonquery("DROP "+Lagerkonsistenz.tmpTable+"TABLE IF EXISTS tmp_"+Table1+"_wo_beleg");
			// The five arguments fill the template's placeholders {0} to {4} in the order Table1,
			// Table2, Title, ColSollName, ColIstName.
			dbConn.nonquery(string.Format(Lagerkonsistenz.sqlX,Table1,Table2,Title,ColSollName,ColIstName));

			LagerKonsistenzForm.PerformStep();
		}

		private void Make_Tmp_BV_ohne_offene_Belege()
		{
			// Table1 names the result table tmp_{Table1}_wo_beleg that Make_It_So2 later reads,
			// while Table2 is the source; retoure is used twice, once with the Bestellt column for
			// RetoureEK and once with Verfuegt for RetoureVK.
			Make_It_So("bestellt","bestellt","Bestellt","Bestellt","");
			Make_It_So("verfuegt","verfuegt","Verfuegt","Verfuegt","");
			Make_It_So("retoureek","retoure","RetoureEK","Bestellt","");
			Make_It_So("retourevk","retoure","RetoureVK","Verfuegt","");
			Make_It_So("reserviert","reserviert","Reserviert","Verfuegt","");
			// Set only after all five tables have been built.
			this.tmpBVwoBeleg=true;
		}
		#endregion

		#region Include Lagerplanung
		/// <summary>
		/// Rebuilds tmp_lagerplanung from the Soll rows of the helper tables, one insert per source
		/// and planning type. Every insert joins bestellungartikelpositionen and einkaufbeleg, so
		/// only rows with a matching position and purchase document and bBestandfuehrung=1 are
		/// taken; partner, document number, creation date and due date come from those joins.
		/// </summary>
		private void Make_TmpLagerplanung()
		{
			dbConn.nonquery("CREATE "+Lagerkonsistenz.tmpTable+"TABLE IF NOT EXISTS tmp_lagerplanung (\r\n"+
				"LagerplanungID INT NOT NULL,\r\n"+
				"VariantenID INT NOT NULL,\r\n"+
				"LagerplatzID INT,\r\n"+
				"BestellungArtikelPositionenID INT NOT NULL,\r\n"+
				"ePlanungstyp TINYINT NOT NULL,\r\n"+
				"fpMenge DECIMAL(14,4) NOT NULL,\r\n"+
				"dateTermin DATE NOT NULL,\r\n"+
				"ePrioritaet TINYINT NOT NULL,\r\n"+
				"aGeschaeftspartner VARCHAR(255) NOT NULL,\r\n"+
				"aBelegnummer VARCHAR(255) NOT NULL,\r\n"+
				"WaWiBelegID INT DEFAULT NULL,\r\n"+
				"dateErstellt DATE NOT NULL,\r\n"+
				"FertigungsAuftragID INT(11) DEFAULT NULL,\r\n"+
				"MatPosID INT,\r\n"+
				"StklstPosID INT,\r\n"+
				"bIsStkLst TINYINT NOT NULL,\r\n"+
				"KorrTyp TINYINT NOT NULL,\r\n"+
				"PRIMARY KEY (LagerplanungID),\r\n"+
				"KEY I_LagerplatzID (LagerplatzID)) ENGINE=MYISAM");
			dbConn.nonquery("TRUNCATE tmp_lagerplanung");

			// The user variable starts one above the highest existing LagerplanungID, or at 1 for
			// an empty table, and every SELECT increments it before use. Example: MAX 100 gives
			// 101, so the first temp row gets 102; the count continues across all seven inserts
			// because the variable lives in the connection session, and temp IDs never collide
			// with those in lagerplanung.
			dbConn.nonquery("SET @maxLagerplanungID:=IFNULL((SELECT MAX(LagerplanungID)+1 FROM lagerplanung),1)");

			// StklstPosID takes the first non-null of StklstPosID and StklstPosID2, and bIsStkLst
			// is 1 when either is set; the same applies to every insert below.
			dbConn.nonquery("INSERT INTO tmp_lagerplanung (LagerplanungID,ePlanungstyp,ePrioritaet,\r\n"+
				" VariantenID,BestellungArtikelPositionenID,fpMenge,LagerplatzID,\r\n"+
				" aGeschaeftspartner,aBelegnummer,WaWiBelegID,dateErstellt,dateTermin,\r\n"+
				" FertigungsAuftragID,MatPosID,StklstPosID,bIsStkLst)\r\n"+
				"SELECT @maxLagerplanungID:=@maxLagerplanungID+1,1,0,\r\n"+
				" t.VariantenID,t.BestellungArtikelPositionenID,t.fpBestellt_Soll,t.LagerplatzID,\r\n"+
				" e.aLieferantenBez,e.BelegNummer,b.BestellungID,e.dateErstellung,b.dateLieferfrist,\r\n"+
				" NULL,NULL,IFNULL(StklstPosID,StklstPosID2),((StklstPosID IS NOT NULL)OR(StklstPosID2 IS NOT NULL))\r\n"+
				"FROM tmp_bestellt t\r\n"+
				"JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=t.BestellungArtikelPositionenID\r\n"+
				"JOIN einkaufbeleg e ON e.BelegID=b.BestellungID\r\n"+
				"WHERE t.bBestandfuehrung=1 AND t.fpBestellt_Soll>0\r\n"+
				"");
			// Leih quantities from tmp_verfuegt get the same planning type 1 as the Bestellt rows
			// above.
			dbConn.nonquery("INSERT INTO tmp_lagerplanung (LagerplanungID,ePlanungstyp,ePrioritaet,\r\n"+
				" VariantenID,BestellungArtikelPositionenID,fpMenge,LagerplatzID,\r\n"+
				" aGeschaeftspartner,aBelegnummer,WaWiBelegID,dateErstellt,dateTermin,\r\n"+
				" FertigungsAuftragID,MatPosID,StklstPosID,bIsStkLst)\r\n"+
				"SELECT @maxLagerplanungID:=@maxLagerplanungID+1,1,0,\r\n"+
				" t.VariantenID,t.BestellungArtikelPositionenID,t.fpLeih_Soll,t.LagerplatzID,\r\n"+
				" e.aLieferantenBez,e.BelegNummer,b.BestellungID,e.dateErstellung,b.dateLieferfrist,\r\n"+
				" NULL,NULL,IFNULL(StklstPosID,StklstPosID2),((StklstPosID IS NOT NULL)OR(StklstPosID2 IS NOT NULL))\r\n"+
				"FROM tmp_verfuegt t\r\n"+
				"JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=t.BestellungArtikelPositionenID\r\n"+
				"JOIN einkaufbeleg e ON e.BelegID=b.BestellungID\r\n"+
				"WHERE t.bBestandfuehrung=1 AND t.fpLeih_Soll>0\r\n"+
				"");
			// Unlike the other inserts this one keeps negative quantities too, since it only
			// filters out zero.
			dbConn.nonquery("INSERT INTO tmp_lagerplanung (LagerplanungID,ePlanungstyp,ePrioritaet,\r\n"+
				" VariantenID,BestellungArtikelPositionenID,fpMenge,LagerplatzID,\r\n"+
				" aGeschaeftspartner,aBelegnummer,WaWiBelegID,dateErstellt,dateTermin,\r\n"+
				" FertigungsAuftragID,MatPosID,StklstPosID,bIsStkLst)\r\n"+
				"SELECT @maxLagerplanungID:=@maxLagerplanungID+1,2,0,\r\n"+
				" t.VariantenID,t.BestellungArtikelPositionenID,t.fpVerfuegt_Soll,t.LagerplatzID,\r\n"+
				" e.aLieferantenBez,e.BelegNummer,b.BestellungID,e.dateErstellung,b.dateLieferfrist,\r\n"+
				" NULL,NULL,IFNULL(StklstPosID,StklstPosID2),((StklstPosID IS NOT NULL)OR(StklstPosID2 IS NOT NULL))\r\n"+
				"FROM tmp_verfuegt t\r\n"+
				"JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=t.BestellungArtikelPositionenID\r\n"+
				"JOIN einkaufbeleg e ON e.BelegID=b.BestellungID\r\n"+
				"WHERE t.bBestandfuehrung=1 AND t.fpVerfuegt_Soll<>0\r\n"+
				"");
			// No quantity filter here, so reserved rows with quantity zero also become planning
			// rows.
			dbConn.nonquery("INSERT INTO tmp_lagerplanung (LagerplanungID,ePlanungstyp,ePrioritaet,\r\n"+
				" VariantenID,BestellungArtikelPositionenID,fpMenge,LagerplatzID,\r\n"+
				" aGeschaeftspartner,aBelegnummer,WaWiBelegID,dateErstellt,dateTermin,\r\n"+
				" FertigungsAuftragID,MatPosID,StklstPosID,bIsStkLst)\r\n"+
				"SELECT @maxLagerplanungID:=@maxLagerplanungID+1,3,0,\r\n"+
				" t.VariantenID,t.BestellungArtikelPositionenID,t.fpVerfuegt_Soll,t.LagerplatzID,\r\n"+
				" e.aLieferantenBez,e.BelegNummer,b.BestellungID,e.dateErstellung,b.dateLieferfrist,\r\n"+
				" NULL,NULL,IFNULL(StklstPosID,StklstPosID2),((StklstPosID IS NOT NULL)OR(StklstPosID2 IS NOT NULL))\r\n"+
				"FROM tmp_reserviert t\r\n"+
				"JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=t.BestellungArtikelPositionenID\r\n"+
				"JOIN einkaufbeleg e ON e.BelegID=b.BestellungID\r\n"+
				"WHERE t.bBestandfuehrung=1\r\n"+
				"");
			dbConn.nonquery("INSERT INTO tmp_lagerplanung (LagerplanungID,ePlanungstyp,ePrioritaet,\r\n"+
				" VariantenID,BestellungArtikelPositionenID,fpMenge,LagerplatzID,\r\n"+
				" aGeschaeftspartner,aBelegnummer,WaWiBelegID,dateErstellt,dateTermin,\r\n"+
				" FertigungsAuftragID,MatPosID,StklstPosID,bIsStkLst)\r\n"+
				"SELECT @maxLagerplanungID:=@maxLagerplanungID+1,7,0,\r\n"+
				" t.VariantenID,t.BestellungArtikelPositionenID,t.fpBestellt_Soll,t.LagerplatzID,\r\n"+
				" e.aLieferantenBez,e.BelegNummer,b.BestellungID,e.dateErstellung,b.dateLieferfrist,\r\n"+
				" NULL,NULL,IFNULL(StklstPosID,StklstPosID2),((StklstPosID IS NOT NULL)OR(StklstPosID2 IS NOT NULL))\r\n"+
				"FROM tmp_retoure t\r\n"+
				"JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=t.BestellungArtikelPositionenID\r\n"+
				"JOIN einkaufbeleg e ON e.BelegID=b.BestellungID\r\n"+
				"WHERE t.bBestandfuehrung=1 AND fpBestellt_Soll>0\r\n"+
				"");
			// A single tmp_retoure row can produce two planning rows, one from this insert and one
			// from the previous, when both its Bestellt and Verfuegt Soll values are positive.
			dbConn.nonquery("INSERT INTO tmp_lagerplanung (LagerplanungID,ePlanungstyp,ePrioritaet,\r\n"+
				" VariantenID,BestellungArtikelPositionenID,fpMenge,LagerplatzID,\r\n"+
				" aGeschaeftspartner,aBelegnummer,WaWiBelegID,dateErstellt,dateTermin,\r\n"+
				" FertigungsAuftragID,MatPosID,StklstPosID,bIsStkLst)\r\n"+
				"SELECT @maxLagerplanungID:=@maxLagerplanungID+1,6,0,\r\n"+
				" t.VariantenID,t.BestellungArtikelPositionenID,t.fpVerfuegt_Soll,t.LagerplatzID,\r\n"+
				" e.aLieferantenBez,e.BelegNummer,b.BestellungID,e.dateErstellung,b.dateLieferfrist,\r\n"+
				" NULL,NULL,IFNULL(StklstPosID,StklstPosID2),((StklstPosID IS NOT NULL)OR(StklstPosID2 IS NOT NULL))\r\n"+
				"FROM tmp_retoure t\r\n"+
				"JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=t.BestellungArtikelPositionenID\r\n"+
				"JOIN einkaufbeleg e ON e.BelegID=b.BestellungID\r\n"+
				"WHERE t.bBestandfuehrung=1 AND fpVerfuegt_Soll>0\r\n"+
				"");
			dbConn.nonquery("INSERT INTO tmp_lagerplanung (LagerplanungID,ePlanungstyp,ePrioritaet,\r\n"+
				" VariantenID,BestellungArtikelPositionenID,fpMenge,LagerplatzID,\r\n"+
				" aGeschaeftspartner,aBelegnummer,WaWiBelegID,dateErstellt,dateTermin,\r\n"+
				" FertigungsAuftragID,MatPosID,StklstPosID,bIsStkLst)\r\n"+
				"SELECT @maxLagerplanungID:=@maxLagerplanungID+1,8,0,\r\n"+
				" t.VariantenID,t.BestellungArtikelPositionenID,t.fpLeih_Soll,t.LagerplatzID,\r\n"+
				" e.aLieferantenBez,e.BelegNummer,b.BestellungID,e.dateErstellung,b.dateLieferfrist,\r\n"+
				" NULL,NULL,IFNULL(StklstPosID,StklstPosID2),((StklstPosID IS NOT NULL)OR(StklstPosID2 IS NOT NULL))\r\n"+
				"FROM tmp_bestellt t\r\n"+
				"JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=t.BestellungArtikelPositionenID\r\n"+
				"JOIN einkaufbeleg e ON e.BelegID=b.BestellungID\r\n"+
				"WHERE t.bBestandfuehrung=1 AND fpLeih_Soll>0\r\n"+
				"");

			// Marks tmp_lagerplanung as filled for this run.
			this.tmpLagerplanung = true;
		}
		#endregion
		#region Correct BVLL due to RefLagerplanungID

		/// <summary>
		/// Reads tmp_{Table1}_wo_beleg, so Make_Tmp_BV_ohne_offene_Belege must have built that
		/// table first. ColSollName and ColIstName are used both as selected columns and as reader
		/// column names, so they must exist in that table. Results are appended to the list, which
		/// is never cleared here.
		/// </summary>
		private void Make_It_So2(string Table1,string ColSollName,string ColIstName,int Key,ref List<BestelltVerfügtAbweichnung> Result)
		{
			using(DatabaseLibrary.DataReaderEx dr=dbConn.getResultReaderEx(
				string.Format("SELECT v.VariantenID,v.aArtikelnummer,v.aBez,x.{1},x.{2}\r\n"+
				" FROM tmp_{0}_wo_beleg x\r\n"
				+" JOIN varianten v on x.VariantenID=v.VariantenID",Table1,ColSollName,ColIstName)
				)
				)
			{
				// Advances the progress form once per call, as soon as the reader is open,
				// whatever the number of rows.
				LagerKonsistenzForm.PerformStep();

				while(dr.Read())
				{
					BestelltVerfügtAbweichnung X=new BestelltVerfügtAbweichnung();
					X.ArtikelID=dr.GetInt32("VariantenID");
					X.Artikelnummer=dr.GetString("aArtikelnummer");
					X.Bezeichnung=dr.GetString("aBez");
					// Key chooses which Soll/Ist pair of the result receives the two values; for a
					// Key without a case, such as 5, only article ID, number and name are set. Key
					// 8 stores both columns as LeihSoll1 and LeihSoll2.
					switch(Key)
					{
						case 1:
							X.BestelltSoll=dr.GetDecimal(ColSollName);
							X.BestelltIst=dr.GetDecimal(ColIstName);
							break;
						case 2:
							X.VerfügtSoll=dr.GetDecimal(ColSollName);
							X.VerfügtIst=dr.GetDecimal(ColIstName);
							break;
						case 3:
							X.ReserviertSoll=dr.GetDecimal(ColSollName);
							X.ReserviertIst=dr.GetDecimal(ColIstName);
							break;
						case 4:
							X.InProduktionSoll=dr.GetDecimal(ColSollName);
							X.InProduktionIst=dr.GetDecimal(ColIstName);
							break;
						case 6:
							X.RetoureVKSoll=dr.GetDecimal(ColSollName);
							X.RetoureVKIst=dr.GetDecimal(ColIstName);
							break;
						case 7:
							X.RetoureEKSoll=dr.GetDecimal(ColSollName);
							X.RetoureEKIst=dr.GetDecimal(ColIstName);
							break;
						case 8:
							X.LeihSoll1=dr.GetDecimal(ColSollName);
							X.LeihSoll2=dr.GetDecimal(ColIstName);
							break;
					}
					// Every row read here is tagged with LK_LP, whichever Key was passed.
					X.Key=LK_LP;
					Result.Add(X);
				}
			}
		}

		/// <summary>
		/// Moves Bestellt amounts found in tmp_verfuegt into new tmp_bestellt rows and Verfügt
		/// amounts found in tmp_bestellt into new tmp_verfuegt rows, each copy carrying
		/// RefLagerplanungID 0. Example: a tmp_verfuegt row with Bestellt 5 and Verfügt 2 yields a
		/// new tmp_bestellt row with Bestellt 5 and keeps Verfügt 2 itself. Leih amounts stay where
		/// they are.
		/// </summary>
		private void _Bestellt_Verfügt_abgleichen()
		{
			dbConn.nonquery("INSERT INTO tmp_bestellt (PIdx,BestellungID,BestellungArtikelPositionenID,VariantenID,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2, LagerplatzID, RefLagerplanungID) \r\n"+
				"SELECT NULL,BestellungID,BestellungArtikelPositionenID,VariantenID,fpBestellt_Soll,0 AS fpVerfuegt_Soll,0 AS fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,0 AS RefLagerplanungID \r\n"+
				"FROM tmp_verfuegt WHERE fpBestellt_Soll<>0");
			// Runs after the first insert, but the rows just added to tmp_bestellt carry
			// fpVerfuegt_Soll 0, so they are not copied back.
			dbConn.nonquery("INSERT INTO tmp_verfuegt (PIdx,BestellungID,BestellungArtikelPositionenID,VariantenID,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2, LagerplatzID, RefLagerplanungID) \r\n"+
				"SELECT NULL,BestellungID,BestellungArtikelPositionenID,VariantenID,0 AS fpBestellt_Soll,fpVerfuegt_Soll,0 AS fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,0 AS RefLagerplanungID \r\n"+
				"FROM tmp_bestellt WHERE fpVerfuegt_Soll<>0");
			// The zeroing has to follow both inserts; run earlier, the amounts would be gone
			// before being copied.
			dbConn.nonquery("UPDATE tmp_bestellt SET fpVerfuegt_Soll=0 WHERE fpVerfuegt_Soll<>0");
			dbConn.nonquery("UPDATE tmp_verfuegt SET fpBestellt_Soll=0 WHERE fpBestellt_Soll<>0");
			// Removes rows left with nothing after the move, for example a tmp_verfuegt row that
			// held only a Bestellt amount.
			dbConn.nonquery("DELETE FROM tmp_bestellt WHERE fpBestellt_Soll=0 AND fpVerfuegt_Soll=0 AND fpLeih_Soll=0");
			dbConn.nonquery("DELETE FROM tmp_verfuegt WHERE fpBestellt_Soll=0 AND fpVerfuegt_Soll=0 AND fpLeih_Soll=0");
		}
		#endregion
	}
}
