/*
 * Recomputes target (Soll) warehouse figures in MySQL work tables and sets them beside the stored
 * data. Make_TmpLagervarianten adds up the per-source tables (tmp_bestellt, tmp_verfuegt,
 * tmp_reserviert, tmp_retoure, tmp_inproduktion) per variant and storage place, and LV_Vergleich
 * joins that result against lagervariante. Make_TmpLagerplanung rebuilds planning rows from the
 * same sources, and Make_ZuoTab_LP collects their keys together with those of lagerplanung.
 * Make_Tmp_BV_ohne_offene_Belege fills tmp_*_wo_beleg tables that Make_BestelltVerfügtAbweichnung
 * reads into a result list. All steps share dbConn, the tmpTable prefix and the
 * LagerKonsistenzForm progress bar.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DatabaseLibrary;
using CrystalDecisions.CrystalReports.Engine;
using Stammdaten;
using FormularModul;

namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
    public partial class Lagerkonsistenz
    {
        /// <summary>
        /// Builds one target row per (VariantenID, LagerplatzID). Each source subquery fills a
        /// single column and puts zeros in the rest; UNION ALL stacks them, and the outer SUM
        /// merges them. Example: bestellt 10 with leih 3 plus verfuegt 4 for variant 5 at place 2
        /// gives one row with fpBestellt 7 and fpVerfuegt 4. Source rows with a NULL LagerPlatzID
        /// are left out.
        /// </summary>
        private void Make_TmpLagervarianten()
        {
            // The tmpTable prefix is placed between CREATE and TABLE, so it sets the kind of table
            // for every work table in this class. The unique key allows only one row per variant
            // and place, and the outer GROUP BY keeps to that rule.
            dbConn.nonquery("CREATE " + tmpTable + @"TABLE IF NOT EXISTS tmp_lagervariante (
LagerVarianteID INT(11) NOT NULL AUTO_INCREMENT,
VariantenID INT(11) NOT NULL DEFAULT '0',
LagerplatzID INT(11) NOT NULL DEFAULT '0',
bInventur TINYINT(4) NOT NULL DEFAULT '0',
fpBestellt DECIMAL(14,4) NOT NULL DEFAULT '0.0000',
fpVerfuegt DECIMAL(14,4) NOT NULL DEFAULT '0.0000',
fpInProduktion DECIMAL(14,4) NOT NULL DEFAULT '0.0000',
fpReserviert DECIMAL(14,4) NOT NULL DEFAULT '0.0000',
fpRetoureEK DECIMAL(14,4) NOT NULL DEFAULT '0.0000',
fpRetoureVK DECIMAL(14,4) NOT NULL DEFAULT '0.0000',
PRIMARY KEY  (LagerVarianteID),
UNIQUE KEY Index_Variante_Lagerplatz (VariantenID,LagerplatzID)
) ENGINE=MyISAM", new Parameter[0]);

            // CREATE ... IF NOT EXISTS keeps an existing table, so TRUNCATE clears rows left over
            // from an earlier run.
            dbConn.nonquery("TRUNCATE tmp_lagervariante", new Parameter[0]);
            // tmp_reserviert's fpVerfuegt_Soll feeds fpReserviert, tmp_inproduktion's
            // fpVerfuegt_Soll feeds fpInProduktion, and tmp_retoure splits into RetoureEK
            // (bestellt side) and RetoureVK (verfuegt side). HAVING drops pairs whose six sums are
            // all below 1E-4 in absolute value.
            dbConn.nonquery(@"INSERT INTO tmp_lagervariante (VariantenID,LagerPlatzID,fpBestellt,fpVerfuegt,fpInProduktion,fpReserviert,fpRetoureEK,fpRetoureVK)
SELECT VariantenID,LagerPlatzID,SUM(fpBestellt) AS fpBestellt,SUM(fpVerfuegt) AS fpVerfuegt,
SUM(fpInProduktion) AS fpInProduktion,SUM(fpReserviert) AS fpReserviert,SUM(fpRetoureEK) AS fpRetoureEK,SUM(fpRetoureVK) AS fpRetoureVK
FROM (
SELECT VariantenID,LagerPlatzID,SUM(fpBestellt_Soll)-SUM(fpLeih_Soll) AS fpBestellt,
0 AS fpVerfuegt,0 AS fpInProduktion,0 AS fpReserviert,0 AS fpRetoureEK,0 AS fpRetoureVK
FROM tmp_bestellt
WHERE LagerPlatzID IS NOT NULL
GROUP BY VariantenID,LagerPlatzID
UNION ALL
SELECT VariantenID,LagerPlatzID,0 AS fpBestellt,SUM(fpVerfuegt_Soll) AS fpVerfuegt,
0 AS fpInProduktion,0 AS fpReserviert,0 AS fpRetoureEK,0 AS fpRetoureVK
FROM tmp_verfuegt
WHERE LagerPlatzID IS NOT NULL
GROUP BY VariantenID,LagerPlatzID
UNION ALL
SELECT VariantenID,LagerPlatzID,0 AS fpBestellt,0 AS fpVerfuegt,
0 AS fpInProduktion,SUM(fpVerfuegt_Soll) AS fpReserviert,0 AS fpRetoureEK,0 AS fpRetoureVK
FROM tmp_reserviert
WHERE LagerPlatzID IS NOT NULL
GROUP BY VariantenID,LagerPlatzID
UNION ALL
SELECT VariantenID,LagerPlatzID,0 AS fpBestellt,0 AS fpVerfuegt,
0 AS fpInProduktion,0 AS fpReserviert,SUM(fpBestellt_Soll) AS fpRetoureEK,SUM(fpVerfuegt_Soll) AS fpRetoureVK
FROM tmp_retoure
WHERE LagerPlatzID IS NOT NULL
GROUP BY VariantenID,LagerPlatzID
UNION ALL
SELECT VariantenID,LagerPlatzID,0 AS fpBestellt,0 AS fpVerfuegt,
SUM(fpVerfuegt_Soll) AS fpInProduktion,0 AS fpReserviert,0 AS fpRetoureEK,0 AS fpRetoureVK
FROM tmp_inproduktion
WHERE LagerPlatzID IS NOT NULL
GROUP BY VariantenID,LagerPlatzID
) a
GROUP BY VariantenID,LagerPlatzID
HAVING ABS(fpBestellt)>=1E-4 OR ABS(fpVerfuegt)>=1E-4 OR ABS(fpInProduktion)>=1E-4 OR
ABS(fpReserviert)>=1E-4 OR ABS(fpRetoureEK)>=1E-4 OR ABS(fpRetoureVK)>=1E-4", new Parameter[0]);
        }

        /// <summary>
        /// Gathers every planning key found in either the stored lagerplanung or the rebuilt
        /// tmp_lagerplanung, so rows that exist on only one side still show up. tmp_lagerplanung
        /// must be filled first by Make_TmpLagerplanung.
        /// </summary>
        private void Make_ZuoTab_LP()
        {
            dbConn.nonquery("CREATE " + tmpTable + @"TABLE IF NOT EXISTS tmp_zuo_lp (
 VariantenID INT(11) NOT NULL,
 LagerplatzID INT(11) NOT NULL,
 WaWiBelegPosID INT(11) NOT NULL,
 StklstPosID INT(11),
 ePlanungstyp TINYINT(4) NOT NULL,
 UNIQUE KEY Index_Variante_Lagerplatz (VariantenID,LagerplatzID,WaWiBelegPosID,StklstPosID,ePlanungstyp)
) ENGINE=MyISAM", new Parameter[0]);

            dbConn.nonquery("TRUNCATE tmp_zuo_lp", new Parameter[0]);

            // tmp_lagerplanung holds BestellungArtikelPositionenID where lagerplanung holds
            // WaWiBelegPosID, so the column is renamed to match. UNION removes exact duplicates.
            // The outer GROUP BY leaves out StklstPosID, so rows that differ only in StklstPosID
            // fold into one row.
            dbConn.nonquery(@"INSERT INTO tmp_zuo_lp (VariantenID,LagerPlatzID,WaWiBelegPosID,StklstPosID,ePlanungstyp)
 SELECT VariantenID,LagerPlatzID,WaWiBelegPosID,StklstPosID,ePlanungstyp
 FROM (
SELECT VariantenID,LagerPlatzID,WaWiBelegPosID,StklstPosID,ePlanungstyp
 FROM lagerplanung
UNION
SELECT VariantenID,LagerPlatzID,BestellungArtikelPositionenID AS WaWiBelegPosID,NULL AS StklstPosID,ePlanungstyp
 FROM tmp_lagerplanung
 ) a
 GROUP BY VariantenID,LagerPlatzID,WaWiBelegPosID,ePlanungstyp", new Parameter[0]);
        }

        /// <summary>
        /// Gathers the (variant, place) pairs to compare. A stored lagervariante row counts only if
        /// one of its quantities is non-zero. Every tmp_lagervariante row counts, since that table
        /// already holds only non-negligible rows.
        /// </summary>
        private void Make_ZuoTab_LV()
        {
            dbConn.nonquery("CREATE " + tmpTable + @"TABLE IF NOT EXISTS tmp_zuo_lv (
 VariantenID INT(11) NOT NULL,
 LagerplatzID INT(11) NOT NULL,
 UNIQUE KEY Index_Variante_Lagerplatz (VariantenID,LagerplatzID)
) ENGINE=MyISAM", new Parameter[0]);

            dbConn.nonquery("TRUNCATE tmp_zuo_lv", new Parameter[0]);

            dbConn.nonquery(@"INSERT INTO tmp_zuo_lv (VariantenID,LagerPlatzID)
 SELECT VariantenID,LagerPlatzID
 FROM (
SELECT VariantenID,LagerPlatzID
 FROM lagervariante
 WHERE (fpBestellt<>0 OR fpVerfuegt<>0 OR fpInProduktion<>0 OR fpReserviert<>0 OR fpRetoureEK<>0 OR fpRetoureVK<>0)
UNION
SELECT VariantenID,LagerPlatzID
 FROM tmp_lagervariante
 ) a
 GROUP BY VariantenID,LagerPlatzID", new Parameter[0]);
        }

        /// <summary>
        /// Returns actual (_Ist) and target (_Soll) columns side by side for each key pair. With
        /// AbweichungenFinden true it keeps the pairs missing on one side or differing by at least
        /// 1E-4 in any quantity; with false, the WHERE is negated and only matching pairs remain.
        /// Example: stored Bestellt 10 against target 7 differs by 3 and is listed as a deviation.
        /// Keys without a varianten row drop out through the inner JOIN.
        /// </summary>
        private ZephirDataTable LV_Vergleich(bool AbweichungenFinden)
        {
            // The query reads tmp_zuo_lv, so that table must be rebuilt first. tmp_lagervariante
            // must already hold the output of Make_TmpLagervarianten.
            Make_ZuoTab_LV();

            return new ZephirDataTable(dbConn, @"SELECT zuo.VariantenID,zuo.LagerplatzID,v.aArtikelnummer,v.aBez,
lv.fpBestellt AS fpBestellt_Ist,tlv.fpBestellt AS fpBestellt_Soll,
lv.fpVerfuegt AS fpVerfuegt_Ist,tlv.fpVerfuegt AS fpVerfuegt_Soll,
lv.fpInProduktion AS fpInProduktion_Ist,tlv.fpInProduktion AS fpInProduktion_Soll,
IFNULL(lv.fpReserviert,0) AS fpReserviert_Ist,tlv.fpReserviert AS fpReserviert_Soll,
IFNULL(lv.fpRetoureEK,0) AS fpRetoureEK_Ist,tlv.fpRetoureEK AS fpRetoureEK_Soll,
IFNULL(lv.fpRetoureVK,0) AS fpRetoureVK_Ist,tlv.fpRetoureVK AS fpRetoureVK_Soll,
lv.LagerVarianteID,tlv.LagerVarianteID AS tempLagerVarianteID
FROM tmp_zuo_lv zuo
JOIN varianten v ON zuo.VariantenID=v.VariantenID
LEFT JOIN lagervariante lv ON zuo.VariantenID=lv.VariantenID AND zuo.LagerplatzID=lv.LagerplatzID
LEFT JOIN tmp_lagervariante tlv ON zuo.VariantenID=tlv.VariantenID AND zuo.LagerplatzID=tlv.LagerplatzID
WHERE
" + (AbweichungenFinden ? "" : "NOT ") + @"(lv.VariantenID IS NULL OR tlv.VariantenID IS NULL OR
ABS(lv.fpBestellt-tlv.fpBestellt)>=1E-4 OR
ABS(lv.fpVerfuegt-tlv.fpVerfuegt)>=1E-4 OR
ABS(lv.fpInProduktion-tlv.fpInProduktion)>=1E-4 OR
ABS(IFNULL(lv.fpReserviert,0)-tlv.fpReserviert)>=1E-4 OR
ABS(IFNULL(lv.fpRetoureEK,0)-tlv.fpRetoureEK)>=1E-4 OR
ABS(IFNULL(lv.fpRetoureVK,0)-tlv.fpRetoureVK)>=1E-4)");
        }

        /// <summary>
        /// Removes tmp_{s0}_wo_beleg, then runs the shared sqlX template with the five arguments as
        /// placeholders {0} to {4}, so each call builds that table from scratch. Example: s0
        /// "retoureek" rebuilds tmp_retoureek_wo_beleg. Each call moves the progress bar one step.
        /// </summary>
        private void Prepare_BestelltVerfügtAbweichnung(string s0, string s1, string s2, string s3, string s4)
        {
            dbConn.nonquery(string.Format("DROP " + tmpTable + "TABLE IF EXISTS tmp_{0}_wo_beleg", s0), new Parameter[0]);
            dbConn.nonquery(string.Format(sqlX, s0, s1, s2, s3, s4), new Parameter[0]);
            LagerKonsistenzForm.PerformStep();
        }

        /// <summary>
        /// Five calls build five tables and so take five progress steps. The second and fourth
        /// arguments choose the source family and the compared quantity, such as retoure against
        /// Bestellt for the EK side and against Verfuegt for the VK side.
        /// </summary>
        private void Make_Tmp_BV_ohne_offene_Belege()
        {
            // --- Bestellung ohne Retoure, Leih und Reservierung -------------
            Prepare_BestelltVerfügtAbweichnung("bestellt", "bestellt", "Bestellt", "Bestellt", "");

            // --- Verfuegung ohne Retoure, Leih und Reservierung -------------
            Prepare_BestelltVerfügtAbweichnung("verfuegt", "verfuegt", "Verfuegt", "Verfuegt", "");

            // --- Retoure ohne Bestellung, Verfuegung, Leih und Reservierung -------------
            Prepare_BestelltVerfügtAbweichnung("retoureek", "retoure", "RetoureEK", "Bestellt", "");

            // --- Retoure ohne Bestellung, Verfuegung, Leih und Reservierung -------------
            Prepare_BestelltVerfügtAbweichnung("retourevk", "retoure", "RetoureVK", "Verfuegt", "");

            // --- Reserviert ohne Bestellung, Verfuegung, Leih und Retoure ---------
            Prepare_BestelltVerfügtAbweichnung("reserviert", "reserviert", "Reserviert", "Verfuegt", "");

            // Marks that the tmp_*_wo_beleg tables now exist.
            tmpBVwoBeleg = true;
        }

        /// <summary>
        /// Rebuilds planning rows from the source tables, with one INSERT per kind, each giving a
        /// fixed ePlanungstyp. Only rows with bBestandfuehrung=1 are used. The joins to
        /// bestellungartikelpositionen and einkaufbeleg add partner name, document number, creation
        /// date and due date, so source rows without a matching position or document are left out.
        /// StklstPosID falls back to StklstPosID2, and bIsStkLst is 1 when either one is set.
        /// </summary>
        private void Make_TmpLagerplanung()
        {
            dbConn.nonquery(@"CREATE " + tmpTable + @"TABLE IF NOT EXISTS tmp_lagerplanung (
LagerplanungID INT NOT NULL,
VariantenID INT NOT NULL,
LagerplatzID INT,
BestellungArtikelPositionenID INT NOT NULL,
ePlanungstyp TINYINT NOT NULL,
fpMenge DECIMAL(14,4) NOT NULL,
dateTermin DATE NOT NULL,
ePrioritaet TINYINT NOT NULL,
aGeschaeftspartner VARCHAR(255) NOT NULL,
aBelegnummer VARCHAR(255) NOT NULL,
WaWiBelegID INT DEFAULT NULL,
dateErstellt DATE NOT NULL,
FertigungsAuftragID INT(11) DEFAULT NULL,
MatPosID INT,
StklstPosID INT,
bIsStkLst TINYINT NOT NULL,
KorrTyp TINYINT NOT NULL,
PRIMARY KEY (LagerplanungID),
KEY I_LagerplatzID (LagerplatzID)
) ENGINE=MYISAM", new Parameter[0]);

            dbConn.nonquery("TRUNCATE tmp_lagerplanung", new Parameter[0]);
            // The MySQL session variable starts at MAX(LagerplanungID)+1, or at 1 when
            // lagerplanung is empty. Each row adds 1 before using it. Example: a maximum of 100
            // sets 101, so the first row gets 102. Numbering runs on through all seven INSERTs, so
            // they must share one session. IDs stay above those that were in lagerplanung when it
            // ran.
            dbConn.nonquery("SET @maxLagerplanungID:=IFNULL((SELECT MAX(LagerplanungID)+1 FROM lagerplanung),1)", new Parameter[0]);

            // Type 1 comes from positive Bestellt quantities in tmp_bestellt.
            dbConn.nonquery(@"INSERT INTO tmp_lagerplanung (LagerplanungID,ePlanungstyp,ePrioritaet,
VariantenID,BestellungArtikelPositionenID,fpMenge,LagerplatzID,
aGeschaeftspartner,aBelegnummer,WaWiBelegID,dateErstellt,dateTermin,
FertigungsAuftragID,MatPosID,StklstPosID,bIsStkLst)
SELECT @maxLagerplanungID:=@maxLagerplanungID+1,1,0,
t.VariantenID,t.BestellungArtikelPositionenID,t.fpBestellt_Soll,t.LagerplatzID,
e.aLieferantenBez,e.BelegNummer,b.BestellungID,e.dateErstellung,b.dateLieferfrist,
NULL,NULL,IFNULL(StklstPosID,StklstPosID2),((StklstPosID IS NOT NULL)OR(StklstPosID2 IS NOT NULL))
FROM tmp_bestellt t
JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=t.BestellungArtikelPositionenID
JOIN einkaufbeleg e ON e.BelegID=b.BestellungID
WHERE t.bBestandfuehrung=1 AND t.fpBestellt_Soll>0", new Parameter[0]);

            // Positive Leih quantities from tmp_verfuegt are also written as type 1.
            dbConn.nonquery(@"INSERT INTO tmp_lagerplanung (LagerplanungID,ePlanungstyp,ePrioritaet,
VariantenID,BestellungArtikelPositionenID,fpMenge,LagerplatzID,
aGeschaeftspartner,aBelegnummer,WaWiBelegID,dateErstellt,dateTermin,
FertigungsAuftragID,MatPosID,StklstPosID,bIsStkLst)
SELECT @maxLagerplanungID:=@maxLagerplanungID+1,1,0,
t.VariantenID,t.BestellungArtikelPositionenID,t.fpLeih_Soll,t.LagerplatzID,
e.aLieferantenBez,e.BelegNummer,b.BestellungID,e.dateErstellung,b.dateLieferfrist,
NULL,NULL,IFNULL(StklstPosID,StklstPosID2),((StklstPosID IS NOT NULL)OR(StklstPosID2 IS NOT NULL))
FROM tmp_verfuegt t
JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=t.BestellungArtikelPositionenID
JOIN einkaufbeleg e ON e.BelegID=b.BestellungID
WHERE t.bBestandfuehrung=1 AND t.fpLeih_Soll>0", new Parameter[0]);

            // Type 2 takes any non-zero Verfuegt quantity, negative ones included.
            dbConn.nonquery(@"INSERT INTO tmp_lagerplanung (LagerplanungID,ePlanungstyp,ePrioritaet,
VariantenID,BestellungArtikelPositionenID,fpMenge,LagerplatzID,
aGeschaeftspartner,aBelegnummer,WaWiBelegID,dateErstellt,dateTermin,
FertigungsAuftragID,MatPosID,StklstPosID,bIsStkLst)
SELECT @maxLagerplanungID:=@maxLagerplanungID+1,2,0,
t.VariantenID,t.BestellungArtikelPositionenID,t.fpVerfuegt_Soll,t.LagerplatzID,
e.aLieferantenBez,e.BelegNummer,b.BestellungID,e.dateErstellung,b.dateLieferfrist,
NULL,NULL,IFNULL(StklstPosID,StklstPosID2),((StklstPosID IS NOT NULL)OR(StklstPosID2 IS NOT NULL))
FROM tmp_verfuegt t
JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=t.BestellungArtikelPositionenID
JOIN einkaufbeleg e ON e.BelegID=b.BestellungID
WHERE t.bBestandfuehrung=1 AND t.fpVerfuegt_Soll<>0", new Parameter[0]);

            // Type 3 has no quantity filter, so reserved rows with zero quantity are also written.
            dbConn.nonquery(@"INSERT INTO tmp_lagerplanung (LagerplanungID,ePlanungstyp,ePrioritaet,
VariantenID,BestellungArtikelPositionenID,fpMenge,LagerplatzID,
aGeschaeftspartner,aBelegnummer,WaWiBelegID,dateErstellt,dateTermin,
FertigungsAuftragID,MatPosID,StklstPosID,bIsStkLst)
SELECT @maxLagerplanungID:=@maxLagerplanungID+1,3,0,
t.VariantenID,t.BestellungArtikelPositionenID,t.fpVerfuegt_Soll,t.LagerplatzID,
e.aLieferantenBez,e.BelegNummer,b.BestellungID,e.dateErstellung,b.dateLieferfrist,
NULL,NULL,IFNULL(StklstPosID,StklstPosID2),((StklstPosID IS NOT NULL)OR(StklstPosID2 IS NOT NULL))
FROM tmp_reserviert t
JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=t.BestellungArtikelPositionenID
JOIN einkaufbeleg e ON e.BelegID=b.BestellungID
WHERE t.bBestandfuehrung=1", new Parameter[0]);

            // Type 7 takes the positive Bestellt side of tmp_retoure.
            dbConn.nonquery(@"INSERT INTO tmp_lagerplanung (LagerplanungID,ePlanungstyp,ePrioritaet,
VariantenID,BestellungArtikelPositionenID,fpMenge,LagerplatzID,
aGeschaeftspartner,aBelegnummer,WaWiBelegID,dateErstellt,dateTermin,
FertigungsAuftragID,MatPosID,StklstPosID,bIsStkLst)
SELECT @maxLagerplanungID:=@maxLagerplanungID+1,7,0,
t.VariantenID,t.BestellungArtikelPositionenID,t.fpBestellt_Soll,t.LagerplatzID,
e.aLieferantenBez,e.BelegNummer,b.BestellungID,e.dateErstellung,b.dateLieferfrist,
NULL,NULL,IFNULL(StklstPosID,StklstPosID2),((StklstPosID IS NOT NULL)OR(StklstPosID2 IS NOT NULL))
FROM tmp_retoure t
JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=t.BestellungArtikelPositionenID
JOIN einkaufbeleg e ON e.BelegID=b.BestellungID
WHERE t.bBestandfuehrung=1 AND fpBestellt_Soll>0", new Parameter[0]);

            // Type 6 takes the positive Verfuegt side of tmp_retoure.
            dbConn.nonquery(@"INSERT INTO tmp_lagerplanung (LagerplanungID,ePlanungstyp,ePrioritaet,
VariantenID,BestellungArtikelPositionenID,fpMenge,LagerplatzID,
aGeschaeftspartner,aBelegnummer,WaWiBelegID,dateErstellt,dateTermin,
FertigungsAuftragID,MatPosID,StklstPosID,bIsStkLst)
SELECT @maxLagerplanungID:=@maxLagerplanungID+1,6,0,
t.VariantenID,t.BestellungArtikelPositionenID,t.fpVerfuegt_Soll,t.LagerplatzID,
e.aLieferantenBez,e.BelegNummer,b.BestellungID,e.dateErstellung,b.dateLieferfrist,
NULL,NULL,IFNULL(StklstPosID,StklstPosID2),((StklstPosID IS NOT NULL)OR(StklstPosID2 IS NOT NULL))
FROM tmp_retoure t
JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=t.BestellungArtikelPositionenID
JOIN einkaufbeleg e ON e.BelegID=b.BestellungID
WHERE t.bBestandfuehrung=1 AND fpVerfuegt_Soll>0", new Parameter[0]);

            // Type 8 takes positive Leih quantities from tmp_bestellt. Leih from tmp_verfuegt goes
            // to type 1 above.
            dbConn.nonquery(@"INSERT INTO tmp_lagerplanung (LagerplanungID,ePlanungstyp,ePrioritaet,
VariantenID,BestellungArtikelPositionenID,fpMenge,LagerplatzID,
aGeschaeftspartner,aBelegnummer,WaWiBelegID,dateErstellt,dateTermin,
FertigungsAuftragID,MatPosID,StklstPosID,bIsStkLst)
SELECT @maxLagerplanungID:=@maxLagerplanungID+1,8,0,
t.VariantenID,t.BestellungArtikelPositionenID,t.fpLeih_Soll,t.LagerplatzID,
e.aLieferantenBez,e.BelegNummer,b.BestellungID,e.dateErstellung,b.dateLieferfrist,
NULL,NULL,IFNULL(StklstPosID,StklstPosID2),((StklstPosID IS NOT NULL)OR(StklstPosID2 IS NOT NULL))
FROM tmp_bestellt t
JOIN bestellungartikelpositionen b ON b.BestellungArtikelPositionenID=t.BestellungArtikelPositionenID
JOIN einkaufbeleg e ON e.BelegID=b.BestellungID
WHERE t.bBestandfuehrung=1 AND fpLeih_Soll>0", new Parameter[0]);
        }

        /// <summary>
        /// Reads columns s1 and s2 from tmp_{s0}_wo_beleg, so the Prepare call for s0 must have run
        /// before. Each row adds one entry to Result; the list is only appended to, so it must not
        /// be null. Key chooses which Soll/Ist property pair gets the two values.
        /// </summary>
        private void Make_BestelltVerfügtAbweichnung(string s0, string s1, string s2, int Key, ref List<BestelltVerfügtAbweichnung> Result)
        {
            using (DataReaderEx dataReaderEx = dbConn.getResultReaderEx(string.Format(
                "SELECT v.VariantenID,v.aArtikelnummer,v.aBez,x.{1},x.{2}\n FROM tmp_{0}_wo_beleg x\n JOIN varianten v on x.VariantenID=v.VariantenID",
                s0, s1, s2), new Parameter[0]))
            {
                // One progress step per call, taken once the reader is open, whatever the row
                // count.
                LagerKonsistenzForm.PerformStep();
                while (dataReaderEx.Read())
                {
                    BestelltVerfügtAbweichnung beI = new BestelltVerfügtAbweichnung();
                    beI.ArtikelID = dataReaderEx.GetInt32("VariantenID");
                    beI.Artikelnummer = dataReaderEx.GetString("aArtikelnummer");
                    beI.Bezeichnung = dataReaderEx.GetString("aBez");
                    // Keys 1, 2, 3, 4, 6, 7 and 8 each fill one property pair. Any other key, such
                    // as 5, fills none, but the entry is still added with its Key set.
                    switch (Key)
                    {
                        case 1:
                            beI.BestelltSoll = dataReaderEx.GetDecimal(s1);
                            beI.BestelltIst = dataReaderEx.GetDecimal(s2);
                            break;
                        case 2:
                            beI.VerfügtSoll = dataReaderEx.GetDecimal(s1);
                            beI.VerfügtIst = dataReaderEx.GetDecimal(s2);
                            break;
                        case 3:
                            beI.ReserviertSoll = dataReaderEx.GetDecimal(s1);
                            beI.ReserviertIst = dataReaderEx.GetDecimal(s2);
                            break;
                        case 4:
                            beI.InProduktionSoll = dataReaderEx.GetDecimal(s1);
                            beI.InProduktionIst = dataReaderEx.GetDecimal(s2);
                            break;
                        case 6:
                            beI.RetoureVKSoll = dataReaderEx.GetDecimal(s1);
                            beI.RetoureVKIst = dataReaderEx.GetDecimal(s2);
                            break;
                        case 7:
                            beI.RetoureEKSoll = dataReaderEx.GetDecimal(s1);
                            beI.RetoureEKIst = dataReaderEx.GetDecimal(s2);
                            break;
                        case 8:
                            // For key 8 both values are Leih figures, so they go into LeihSoll1
                            // and LeihSoll2 rather than a Soll/Ist pair.
                            beI.LeihSoll1 = dataReaderEx.GetDecimal(s1);
                            beI.LeihSoll2 = dataReaderEx.GetDecimal(s2);
                            break;
                        default:
                            break;
                    }
                    // Exact decimal equality with no 1E-4 tolerance: 5 and 5 give LK_LP3, while 5
                    // and 4.9999 give LK_LP.
                    beI.Key = ((dataReaderEx.GetDecimal(s1) == dataReaderEx.GetDecimal(s2)) ? LK_LP3 : LK_LP);
                    Result.Add(beI);
                }
            }
        }

        /// <summary>
        /// Moves quantities stored on the wrong table: Bestellt found on tmp_verfuegt rows is
        /// copied as new tmp_bestellt rows, and Verfuegt found on tmp_bestellt rows is copied into
        /// tmp_verfuegt. After that the source columns are set to zero and rows with all three
        /// quantities at zero are deleted. Example: a verfuegt row with Bestellt 2, Verfuegt 0 and
        /// Leih 0 gives a new bestellt row with 2, and the original row is then deleted.
        /// </summary>
        private void _Bestellt_Verfügt_abgleichen()
        {
            // The copies set Leih and the other quantity to 0, so Leih is never duplicated.
            // RefLagerplanungID starts at 0 on the new rows.
            dbConn.nonquery(@"INSERT INTO tmp_bestellt (PIdx,BestellungID,BestellungArtikelPositionenID,VariantenID,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2, LagerplatzID, RefLagerplanungID)
SELECT NULL,BestellungID,BestellungArtikelPositionenID,VariantenID,fpBestellt_Soll,0 AS fpVerfuegt_Soll,0 AS fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,0 AS RefLagerplanungID
FROM tmp_verfuegt WHERE fpBestellt_Soll<>0", new Parameter[0]);
            // This insert reads tmp_bestellt after the first one added rows, but those rows carry
            // fpVerfuegt_Soll 0, so none of them is copied back.
            dbConn.nonquery(@"INSERT INTO tmp_verfuegt (PIdx,BestellungID,BestellungArtikelPositionenID,VariantenID,fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2, LagerplatzID, RefLagerplanungID)
SELECT NULL,BestellungID,BestellungArtikelPositionenID,VariantenID,0 AS fpBestellt_Soll,fpVerfuegt_Soll,0 AS fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,0 AS RefLagerplanungID
FROM tmp_bestellt WHERE fpVerfuegt_Soll<>0", new Parameter[0]);
            // Both copies must run before these UPDATEs, because the UPDATEs zero the values being
            // copied.
            dbConn.nonquery(@"UPDATE tmp_bestellt SET fpVerfuegt_Soll=0 WHERE fpVerfuegt_Soll<>0", new Parameter[0]);
            dbConn.nonquery(@"UPDATE tmp_verfuegt SET fpBestellt_Soll=0 WHERE fpBestellt_Soll<>0", new Parameter[0]);
            // Rows that still hold a non-zero Leih quantity are kept, even once both Bestellt and
            // Verfuegt have been set to zero.
            dbConn.nonquery(@"DELETE FROM tmp_bestellt WHERE fpBestellt_Soll=0 AND fpVerfuegt_Soll=0 AND fpLeih_Soll=0", new Parameter[0]);
            dbConn.nonquery(@"DELETE FROM tmp_verfuegt WHERE fpBestellt_Soll=0 AND fpVerfuegt_Soll=0 AND fpLeih_Soll=0", new Parameter[0]);
        }
    }
}
