/*
 * Builds MySQL helper tables for a stock consistency check and compares stored stock totals with
 * what the data underneath them implies. GetArtikelLagerwerteAbweichnungen sums per-location stock
 * for each base article and returns the articles whose variant totals differ. Each Make_Tmp method
 * creates or empties a table through Make_TmpTable, inserts target quantities from documents or
 * production orders, and runs LagerplatzBereinigung on it. Most of them then match each row
 * against lagerplanung, set CheckTag, store RefLagerplanungID and bulk-set CheckTag2. Each one
 * raises its tmp flag and advances LagerKonsistenzForm, and DropTmpTables drops the tables and
 * clears the flags.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data;

using DatabaseLibrary;
using WindowsControlLibrary;

namespace LagerModul.Konsistenzcheck
{
    public partial class Lagerkonsistenz
    {
        #region GetArtikelLagerwerteAbweichnungVon()
        /// <summary>
        /// Returns one entry per base article and variant row whose stored fpBestand, fpBestellt or
        /// fpVerfuegt differs from the sum over all its location rows. fpProduziert is read but a
        /// difference there alone does not select a row. If the reader is null, an empty array
        /// comes back. When PROGRESS_DLG_HAS_OWN_THREAD is set, an abort before reading returns
        /// null and an abort while reading returns the rows collected so far.
        /// </summary>
        public ArtikelLagerwerteAbweichnung[] GetArtikelLagerwerteAbweichnungen()
        {
            List<ArtikelLagerwerteAbweichnung> liste = new List<ArtikelLagerwerteAbweichnung>();

            // When Format_ZuIgnorierendeLager returns text, the JOIN is put in front of it so the
            // exclusion becomes part of the lagerbereich join condition. Because that is an inner
            // join, location rows in excluded area types drop out of the sums. When it returns an
            // empty string, no join is added and every location counts.
            string qs = Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}");
            if (qs != "")
            {
                qs = " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" + qs;
            }

            // The derived table x sums lagervariante per BasisartikelID, only for variants with an
            // empty aAddon, VariantenID above 1 and bBestandfuehrung=1. The outer query joins x
            // back to each such variant of the same article and keeps only rows where at least one
            // of the three compared totals differs.
            string sql = "SELECT aArtikelnummer,abez,v.fpbestand,v.fpbestellt,v.fpverfuegt,v.fpProduziert,x.*\r\n"
                + " FROM basisartikel b, varianten v,\r\n"
                + " (SELECT SUM(lv.fpBestand) AS fpBestand2,SUM(lv.fpBestellt) AS fpBestellt2,SUM(lv.fpVerfuegt) AS fpVerfuegt2,SUM(lv.fpInProduktion) AS fpProduziert2,b.BasisartikelID AS bid\r\n"
                + " FROM lagervariante lv\r\n"
                + " JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID\r\n"
                    + " " + qs + " \r\n"
                + " JOIN varianten v ON lv.VariantenID=v.VariantenID AND v.aAddon='' AND v.VariantenID > 1\r\n"
                + " JOIN basisartikel b ON v.BasisartikelID=b.BasisartikelID AND b.bBestandfuehrung=1\r\n"
                + " GROUP BY b.BasisartikelID) x\r\n"
                + " WHERE v.aAddon='' AND v.BasisartikelID=b.BasisartikelID AND x.bid=b.BasisartikelID AND\r\n"
                + " (x.fpBestand2<>v.fpBestand OR x.fpBestellt2<>v.fpBestellt OR x.fpVerfuegt2<>v.fpVerfuegt)";
            using (DataReaderEx drx = dbConn.getResultReaderEx(sql))
            {
                if (drx != null)
                {
                    // In this mode the progress range is set to the row count before reading. An
                    // abort set at this point returns null, so callers must handle a null result
                    // as well as an array.
                    if (PROGRESS_DLG_HAS_OWN_THREAD) // bei Konsistenzprüfung integriert wird der PD durch Konsitenzprüfung angelegt
                    {
                        if (!ipd.Aborted)
                        {
                            ipd.SetEinzelMinimum(0);
                            ipd.SetEinzelMaximum(drx.Rows);
                            ipd.ResetEinzelProgress();
                            ipd.SetEinzelCaption("Analysiere Lagerwerte für Artikel");
                            Application.DoEvents();
                        }
                        else return null;
                    }
                    else Application.DoEvents();
                }

                int i = 0;
                ArtikelLagerwerteAbweichnung alwa;
                // The loop condition re-checks drx for null, so a null reader simply yields an
                // empty array.
                while (drx != null && drx.Read())
                {
                    alwa = new ArtikelLagerwerteAbweichnung();
                    alwa.Artikelnummer = drx.GetString("aArtikelnummer");
                    alwa.ArtikelBezeichnung = drx.GetString("aBez");
                    // eigentlich unnötig, aber muss man prüfen:
                    alwa.Bestand = drx.GetDecimal("fpBestand");
                    alwa.Verfügt = drx.GetDecimal("fpVerfuegt");
                    alwa.Bestellt = drx.GetDecimal("fpBestellt");
                    alwa.Produziert = drx.GetDecimal("fpProduziert");
                    // das eigentlich gesuchte:
                    alwa.Bestand2 = drx.GetDecimal("fpBestand2");
                    alwa.Verfügt2 = drx.GetDecimal("fpVerfuegt2");
                    alwa.Bestellt2 = drx.GetDecimal("fpBestellt2");
                    alwa.Produziert2 = drx.GetDecimal("fpProduziert2");
                    liste.Add(alwa);

                    if (PROGRESS_DLG_HAS_OWN_THREAD)
                    {
                        if (!ipd.Aborted)
                        {
                            // Progress moves in steps of ten. For 25 rows it advances at rows 10
                            // and 20 for a total of 20, and the last 5 rows are not reported.
                            if (++i % 10 == 0) ipd.IncrementEinzel(10);
                        }
                        else
                        {
                            // An abort while reading returns the partial list. The caller cannot
                            // tell it apart from a complete result.
                            return liste.ToArray();
                        }
                    }
                    Application.DoEvents();
                }
            }
            // The using block disposes the reader before the array is returned, on every path out
            // of the block.
            return liste.ToArray();
        }
        #endregion

        #region Private MethodenHelfer

        #region Drop_tmpTables()
        /// <summary>
        /// Drops every table named in tmpTables, with tmpTable placed in front of the TABLE
        /// keyword, then clears all eight tmp flags so later runs rebuild the tables.
        /// </summary>
        internal void DropTmpTables()
        {
            try
            {
                foreach (string t in tmpTables)
                {
                    // IF EXISTS lets a name in the list that was never created pass without error.
                    dbConn.nonquery("DROP " + tmpTable + "TABLE IF EXISTS " + t);
                }
                // The flags are reset only after every drop has succeeded. An exception in one
                // drop skips the remaining drops and leaves all flags set.
                this.tmpVerfügt = false;
                this.tmpBestellt = false;
                this.tmpBVwoBeleg = false;
                this.tmpRetoureEK = false;
                this.tmpRetoureVK = false;
                this.tmpReserviert = false;
                this.tmpInProduktion = false;
                this.tmpLagerplanung = false;
            }
            catch (Exception ex)
            {
                // The error is only traced and not rethrown, so callers keep running after a
                // failed drop.
                Trace.WriteLine(ex.Message, "Lagerkonsistenz::DropTmpTables");
            }
        }
        #endregion
        #region Make_TmpTable(xx)
        /// <summary>
        /// Every helper table shares this schema, so one table can take rows from different
        /// sources: orders, loan quantities, reservations, production and returns. PIdx is the
        /// auto-increment row key that the match loops use to write RefLagerplanungID back.
        /// DECIMAL(11,4) keeps four decimals, which is why the inserts discard quantities below
        /// 1E-4.
        /// </summary>
        private void Make_TmpTable(string TableName)
        {
            dbConn.nonquery("CREATE " + tmpTable + @"TABLE IF NOT EXISTS " + TableName + @"(
PIdx INT NOT NULL AUTO_INCREMENT,
BestellungID INT NOT NULL,
BestellungArtikelPositionenID INT NOT NULL,
VariantenID INT,
bBestandfuehrung TINYINT NOT NULL DEFAULT 0,
fpBestellt_Soll DECIMAL(11,4) NOT NULL,
fpVerfuegt_Soll DECIMAL(11,4) NOT NULL,
fpLeih_Soll DECIMAL(11,4) NOT NULL,
StklstPosID INT,
StklstPosID2 INT,
LagerplatzID INT,
RefLagerplanungID INT NOT NULL,
ePlanungTyp TINYINT NOT NULL DEFAULT 0,
eTag TINYINT NOT NULL DEFAULT 0,
FertigungsAuftragID INT,
PRIMARY KEY (PIdx),
KEY I_VariantenID (VariantenID),
KEY I_bBestandfuehrung (bBestandfuehrung),
KEY I_RefLagerplanungID (RefLagerplanungID)) ENGINE=MYISAM");
            // CREATE ... IF NOT EXISTS leaves an existing table of the same name in place with its
            // old structure. The TRUNCATE is what guarantees each run starts from an empty table.
            dbConn.nonquery("TRUNCATE TABLE " + TableName);
        }
        #endregion
        #region Make_TmpBestellt()
        /// <summary>
        /// With FirstRun set, this builds and fills tmp_bestellt and tmp_verfuegt. Without it, it
        /// assumes those tables exist and only matches their rows against lagerplanung. The
        /// first-run branch must therefore have run before a call with false.
        /// </summary>
        private void Make_TmpBestellt(bool FirstRun)
        {
            if (FirstRun)
            {
                this.Make_TmpTable("tmp_bestellt");

                // The two numbers are passed as a comma-separated list alongside bestelltPosTypen
                // for the first fill of tmp_bestellt.
                string intail_status = String.Format("{0},{1}",
                    -1073741822,
                    -1073741813);
                this.Make_TmpBestellt_HELPER(bestelltPosTypen, intail_status);

                intail_status = String.Format("{0},{1}",
                    -2147483646,
                    -2147483637);
                // A second fill uses a position type of 70 and a different pair of numbers.
                this.Make_TmpBestellt_HELPER_BS(70.ToString(), intail_status);

                // tmp_verfuegt is created after the tmp_bestellt inserts and before
                // _Bestellt_Verfügt_abgleichen runs. Location cleanup is then applied to both
                // tables before the object quantities are updated.
                this.Make_TmpTable("tmp_verfuegt");
                this._Bestellt_Verfügt_abgleichen();
                this.LagerplatzBereinigung("tmp_bestellt");
                this.LagerplatzBereinigung("tmp_verfuegt");
                this._update_TmpBestellt("fpObjBestellt_Soll", "fpBestellt_Soll");
            }
            else
            {
                // Walks tmp_bestellt row by row, using EOF and Next. Each row gets two lookups: a
                // type 1 planning row for the ordered quantity and a type 8 row for the loan
                // quantity.
                ZephirDataTable zephirTable = new ZephirDataTable(this.dbConn,
                    "SELECT * FROM tmp_bestellt");
                while (!zephirTable.EOF)
                {
                    // A match needs the same variant, the exact quantity fpBestellt_Soll, the
                    // location condition from Format_LagerplatzID, the document and the position.
                    // A planning row with any other quantity is not matched. The returned object
                    // is used as the LagerplanungID.
                    object i = this.dbConn.getScalar(""
                            // Lagerbuchung(Bestellt) vorhanden
                            // da Menge LagPlg muß jeweils das Maximum angegeben werden
                            // Menge=Bestellt_Soll ist das Maximum im Auftrag
                            + "SELECT LagerplanungID,ePlanungsTyp "
                            + "FROM lagerplanung "
                            + "WHERE "
                            + "ePlanungsTyp=1"
                            + " AND VariantenID="
                            + zephirTable.GetInt32("VariantenID").ToString()
                            + " AND fpMenge=" +
                            DbTools.ValueToDBValue(zephirTable.GetDecimal("fpBestellt_Soll"))
                            + Format_LagerplatzID(zephirTable.GetValue("LagerplatzID")) +
                            " AND WaWiBelegID=" + zephirTable.GetInt32("BestellungID").ToString() +
                            " AND WaWiBelegPosID=" +
                            zephirTable.GetInt32("BestellungArtikelPositionenID").ToString());
                    // A match sets CheckTag=1 on the planning row and links it to the helper row
                    // through PIdx.
                    if (i != null)
                    {
                        this.dbConn.nonquery("UPDATE lagerplanung SET CheckTag=1"
                            + " WHERE LagerplanungID=" + i.ToString());
                        this.dbConn.nonquery(
                              "UPDATE tmp_bestellt SET RefLagerplanungID="
                              + i.ToString()
                              + " WHERE PIdx=" + zephirTable.GetInt32("PIdx"));
                    }

                    // Same lookup for ePlanungsTyp=8, keyed on fpLeih_Soll. If both lookups match,
                    // this second one overwrites RefLagerplanungID, so a row keeps only the type 8
                    // link.
                    i = this.dbConn.getScalar(""
                                  + "SELECT LagerplanungID,ePlanungsTyp "
                                  + "FROM lagerplanung "
                                  + "WHERE ePlanungsTyp=8"
                                  + " AND VariantenID="
                                  + zephirTable.GetInt32("VariantenID").ToString()
                                  + " AND fpMenge=" + DbTools.ValueToDBValue(zephirTable.GetDecimal("fpLeih_Soll"))
                                  + Format_LagerplatzID(zephirTable.GetValue("LagerplatzID")) + " AND WaWiBelegID=" +
                                  zephirTable.GetInt32("BestellungID").ToString() + " AND WaWiBelegPosID=" +
                                  zephirTable.GetInt32("BestellungArtikelPositionenID").ToString());
                    if (i != null)
                    {
                        this.dbConn.nonquery("UPDATE lagerplanung SET CheckTag=8"
                                     + " WHERE LagerplanungID=" + i.ToString());
                        this.dbConn.nonquery("UPDATE tmp_bestellt SET RefLagerplanungID=" +
                                     i.ToString() + " WHERE PIdx=" +
                                     zephirTable.GetInt32("PIdx"));
                    }
                    zephirTable.Next();
                }

                // CheckTag2 is set only for linked rows with a non-zero quantity and
                // bBestandfuehrung=1. A row with both fpBestellt_Soll and fpLeih_Soll non-zero
                // first gets 1, and then the next update overwrites it with 8.
                dbConn.nonquery( // für die im Idealfall übereinstimmenden mengen der Lagerplanung CheckTag 1 setzen
                      "UPDATE lagerplanung lp,tmp_bestellt tb"
                      + "\r\n SET lp.CheckTag2=1"
                      + "\r\n WHERE lp.LagerplanungID=tb.RefLagerplanungID AND tb.fpBestellt_Soll<>0 AND tb.bBestandfuehrung=1");
                dbConn.nonquery( // für die im Idealfall übereinstimmenden mengen der Lagerplanung CheckTag 8 setzen
                      "UPDATE lagerplanung lp,tmp_bestellt tb"
                      + "\r\n SET lp.CheckTag2=8"
                      + "\r\n WHERE lp.LagerplanungID=tb.RefLagerplanungID AND tb.fpLeih_Soll<>0 AND tb.bBestandfuehrung=1");
            }
            // The flag is set in both branches, so a matching-only call also marks tmp_bestellt as
            // present.
            this.tmpBestellt = true;
            LagerKonsistenzForm.PerformStep();
        }
        #endregion
        /// <summary>
        /// Builds tmp_reserviert from two sources: the eTag=1 rows moved out of tmp_verfuegt, and
        /// the open quantities of production order positions with eTyp=6. tmp_verfuegt must already
        /// be filled, so this depends on Make_TmpBestellt(true) having run.
        /// </summary>
        private void Make_TmpReserviert()
        {
            Make_TmpTable("tmp_reserviert");

            #region fpReserviert, FA_Typ=Baugruppe
            // The copy writes fpBestellt_Soll as 0 and leaves ePlanungTyp at its default 0. The
            // DELETE that follows removes the same eTag=1 rows, so each of them ends up in only
            // one of the two tables.
            dbConn.nonquery("INSERT INTO tmp_reserviert (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,"
            + "\r\n fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID)"
                + "\r\nSELECT BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,"
                + "\r\n 0 AS fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID"
                + "\r\nFROM tmp_verfuegt"
                + "\r\nWHERE eTag=1"
            );
            // temporäre Tabelle nach Reserviert überführt
            // Tabelle ist zu löschen
            dbConn.nonquery("DELETE FROM tmp_verfuegt WHERE eTag=1");

            // Selektierung der Techposmatzuordnung der FA-Positionen
            string qs =
                "INSERT INTO tmp_reserviert (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,"
                + "\r\n  fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,ePlanungTyp,FertigungsAuftragID)"
                + "\r\n SELECT 0 AS BestellungID,0 AS BestellungArtikelPositionenID,"
                + "\r\n  v.VariantenID,ba.bBestandfuehrung,"
                + "\r\n  0 AS fpBestellt_Soll,(fap.fpSollmenge-fap.fpIstmenge) AS fpVerfuegt_Soll,0 AS fpLeih_Soll,"
                + "\r\n  0,0,zuo.LagerplatzID,3,fap.AuftragID"
                + "\r\n FROM fertigungsauftragsposition fap"
                + "\r\n JOIN fertigungsauftrag fa ON fap.AuftragID=fa.AuftragID"
                + "\r\n JOIN techposmatzuordnung zuo ON fap.TechPosMatID=zuo.TechPosMatZuordnungID"
                + "\r\n JOIN varianten v ON v.VariantenID=zuo.VariantenID"
                + "\r\n JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID"
                 // < < < < < < < < < Überprüfung des Root FA's, wenn vorhanden
                + "\r\n LEFT JOIN fertigungsauftrag fa2 ON fa.root=fa2.AuftragID"
                + "\r\n LEFT JOIN fertigungsauftrag fa3 ON fa2.root=fa3.AuftragID"
                + "\r\n LEFT JOIN fertigungsauftrag fa4 ON fa3.root=fa4.AuftragID"
                // Achtung: es wird kein IN Kriterium verwendet, da User-FA-Stati nicht berücksichtigt sind
                + "\r\n WHERE fa.eStatus=3"
                    + " AND fap.eTyp=6"
                // nur wenn Root-FA vorhanden, prüfen auf Status!!
                + "\r\n  AND (fa2.eStatus IS NULL OR fa2.eStatus=3)"
                + "\r\n  AND (fa3.eStatus IS NULL OR fa3.eStatus=3)"
                + "\r\n  AND (fa4.eStatus IS NULL OR fa4.eStatus=3)"
                + "\r\n HAVING ABS(fpVerfuegt_Soll)>=1E-4";
            // The target is fpSollmenge minus fpIstmenge, with ePlanungTyp 3, BestellungID 0 and
            // position 0. The LEFT JOINs climb three root levels, and any root that exists must
            // also have eStatus=3; a missing root yields NULL and passes. For example, target 5
            // and actual 5 gives 0, and HAVING drops that row. The HAVING can use the alias in
            // MySQL.
            dbConn.nonquery(qs);

            // Location cleanup runs before matching, so the lookups use the cleaned LagerplatzID.
            this.LagerplatzBereinigung("tmp_reserviert");

            ZephirDataTable zephirTable = new ZephirDataTable(this.dbConn,
                "SELECT * FROM tmp_reserviert");
            while (!zephirTable.EOF)
            {
                // Matches ePlanungsTyp=3 rows by variant, exact fpVerfuegt_Soll, location,
                // document and position. For rows from production orders, document and position
                // are compared against 0.
                object i = this.dbConn.getScalar(""
                              + "SELECT LagerplanungID FROM lagerplanung "
                              + "WHERE ePlanungsTyp=3"
                              + " AND VariantenID="
                              + zephirTable.GetInt32("VariantenID").ToString()
                              + " AND fpMenge=" + DbTools.ValueToDBValue(zephirTable.GetDecimal("fpVerfuegt_Soll"))
                              + Format_LagerplatzID(zephirTable.GetValue("LagerplatzID")) + " AND WaWiBelegID=" +
                              zephirTable.GetInt32("BestellungID").ToString() + " AND WaWiBelegPosID=" +
                              zephirTable.GetInt32("BestellungArtikelPositionenID").ToString());
                if (i != null)
                {
                    this.dbConn.nonquery("UPDATE lagerplanung SET CheckTag=3"
                                   + " WHERE LagerplanungID="
                                   + i.ToString());
                    this.dbConn.nonquery("UPDATE tmp_reserviert SET RefLagerplanungID=" +
                                   i.ToString() + " WHERE PIdx=" +
                                   zephirTable.GetInt32("PIdx"));
                }
                zephirTable.Next();
            }

            // The bulk update marks only linked rows with a non-zero reserved quantity and
            // bBestandfuehrung=1.
            dbConn.nonquery( // für die im Idealfall übereinstimmenden mengen der Lagerplanung CheckTag 3 setzen
                "UPDATE lagerplanung lp,tmp_reserviert tr"
                + "\r\n SET lp.CheckTag2=3"
                + "\r\n WHERE lp.LagerplanungID=tr.RefLagerplanungID AND tr.fpVerfuegt_Soll<>0 AND tr.bBestandfuehrung=1");

            #endregion

            tmpReserviert = true;
            LagerKonsistenzForm.PerformStep();
        }

        /// <summary>
        /// Fills tmp_inproduktion with the open quantities of eTyp=2 positions of production orders
        /// with eStatus=3, under the same three-level root status rule as in Make_TmpReserviert. It
        /// only fills the table and cleans locations, with no lagerplanung matching step.
        /// </summary>
        private void Make_TmpInProduktion()
        {
            Make_TmpTable("tmp_inproduktion");

            #region fp in Produktion
            // Variants are found through TechnologieID = fa.OriginalTechnologieID, so each variant
            // sharing that technology gets its own row. The quantity goes into fpVerfuegt_Soll
            // with ePlanungTyp 4.
            dbConn.nonquery("INSERT INTO tmp_inproduktion (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,"
                + "\r\n  fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,ePlanungTyp,FertigungsAuftragID)"
                + "\r\n SELECT 0,0,v.VariantenID,ba.bBestandfuehrung,"
                + "\r\n  0,(fap.fpSollmenge-fap.fpIstmenge) AS fpVerfuegt_Soll,0,0,0,fap.LagerplatzID,4,fap.AuftragID"
                + "\r\n FROM fertigungsauftragsposition fap"
                + "\r\n JOIN fertigungsauftrag fa ON fap.AuftragID=fa.AuftragID"
                + "\r\n JOIN varianten v ON v.TechnologieID=fa.OriginalTechnologieID"
                + "\r\n JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID"
                 // < < < < < < < < < Überprüfung des Root FA's, wenn vorhanden
                + "\r\n LEFT JOIN fertigungsauftrag fa2 ON fa.root=fa2.AuftragID"
                + "\r\n LEFT JOIN fertigungsauftrag fa3 ON fa2.root=fa3.AuftragID"
                + "\r\n LEFT JOIN fertigungsauftrag fa4 ON fa3.root=fa4.AuftragID"
                + "\r\n WHERE fa.eStatus=3"
                + " AND fap.eTyp=2"
                // nur wenn Root-FA vorhanden, prüfen auf Status!!
                + "\r\n  AND (fa2.eStatus IS NULL OR fa2.eStatus=3)"
                + "\r\n  AND (fa3.eStatus IS NULL OR fa3.eStatus=3)"
                + "\r\n  AND (fa4.eStatus IS NULL OR fa4.eStatus=3)"
                + "\r\n HAVING ABS(fpVerfuegt_Soll)>=1E-4");

            this.LagerplatzBereinigung("tmp_inproduktion");
            #endregion

            tmpInProduktion = true;
            LagerKonsistenzForm.PerformStep();
        }
        #endregion

        #region Make_TmpRetoure()
        /// <summary>
        /// The order matters: the EK call creates and empties tmp_retoure, and the VK call only
        /// appends to it.
        /// </summary>
        private void Make_TmpRetoure()
        {
            this.Make_TmpRetoureEK(false);
            this.Make_TmpRetoureVK(true);
        }

        //=========================== private void Make_TmpRetoureEK(bool NurInserts) ==========================
        private void Make_TmpRetoureEK(bool NurInserts)
        {
            // With NurInserts set, the table is neither created nor emptied, so rows already in
            // tmp_retoure stay.
            if (!NurInserts) this.Make_TmpTable("tmp_retoure"); // Tabellenstruktur anlegen

            #region fpBestellt_Soll,fpVerfuegt_Soll - EK, Retoure
                // Informationen in der Tabelle tmp_retoure ablegen
            string qs =
                "INSERT INTO tmp_retoure (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,"
                + "\r\n  fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,ePlanungTyp)"
                + "\r\n SELECT eb.BelegID,bap.BestellungArtikelPositionenID,"
                + "\r\n  IF(bap.ePositionsTyp=50,lk.VariantenID,v.VariantenID) AS VariantenID,ba.bBestandfuehrung,\r\n  ((bap.fpMenge - bap.fpAbgerufeneMenge)*IFNULL(sp1.fpMenge,1)*IFNULL(sp2.fpMenge,1)) AS fpBestellt_Soll,0,0,"
                + "\r\n  sp1.Stklst_PosID,sp2.Stklst_PosID,COALESCE(sp2.LagerplatzID,sp1.LagerplatzID,bap.LagerplatzID),7"
                + "\r\n FROM bestellungartikelpositionen bap"
                                               + "\r\n JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID"
                                               + "\r\n LEFT JOIN stklst_positionen sp1 ON sp1.StuecklistenID=bap.StuecklisteID AND sp1.StuecklistenID=99999999"
                                               + "\r\n LEFT JOIN stklst_positionen sp2 ON sp2.StuecklistenID=sp1.ArtikelID AND sp1.Art=20 # wenn Art=Stückliste, dann ist sie verschachtelt"
                + "\r\n LEFT JOIN lieferantenartikelstamm lk ON bap.LieferantenArtikelstammID=lk.LieferantenArtikelstammID"
                                               + "\r\n JOIN varianten v ON v.VariantenID=bap.ArtikelID OR v.VariantenID=sp1.ArtikelID OR v.VariantenID=sp2.ArtikelID"
                                               + "\r\n JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID"
                + "\r\n WHERE bap.ePositionsTyp IN({0}) AND bap.fpMenge>0 AND"
                + "\r\n  eb.BelegTyp IN({1},{2})" + sqlNurAbgeschlosseneBelege + " AND"
                + "\r\n  (v.VariantenID<>sp1.ArtikelID OR sp2.ArtikelID IS NULL)" // sorgt dafür, dass sich ein FIBU-Artikel nicht selbst bucht!
                + "\r\n HAVING ABS(fpBestellt_Soll)>=1E-4";
            // The open quantity is scaled by up to two levels of parts list quantities. For
            // example, 10 ordered, 4 called off, sp1 quantity 2 and no sp2 gives (10-4)*2*1 = 12.
            // The location comes from the innermost parts list position that has one, then the
            // outer one, then the order position. Each "# ..." MySQL comment ends at the following
            // \r\n, which keeps the next JOIN active.
            dbConn.nonquery(String.Format(qs, verfügtPosTypen, -1073741815, -1));

            // This second source reads quantities from einkaufartikelpositionen and tags rows with
            // -7 instead of 7. It fixes the position types at 10, 20 and 50, and the variant comes
            // straight from v.
            qs = // schon geliefert bei VLS, WE oder RG EK
                "INSERT INTO tmp_retoure (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,"
                + "\r\n  fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,ePlanungTyp)"
                + "\r\n SELECT eb.BelegID,bap.BestellungArtikelPositionenID,v.VariantenID,ba.bBestandfuehrung,"
                + "\r\n  ((eap.fpMenge-eap.fpAbgerufeneMenge)*IFNULL(sp1.fpMenge,1)*IFNULL(sp2.fpMenge,1)) AS fpBestellt_Soll,0,0,"
                + "\r\n  sp1.Stklst_PosID,sp2.Stklst_PosID,COALESCE(sp2.LagerplatzID,sp1.LagerplatzID,bap.LagerplatzID),-7"
                + "\r\n FROM bestellungartikelpositionen bap"
                                                + "\r\n JOIN einkaufartikelpositionen eap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID"
                                                + "\r\n JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID"
                                                + "\r\n LEFT JOIN stklst_positionen sp1 ON sp1.StuecklistenID=bap.StuecklisteID AND sp1.StuecklistenID=99999999"
                                                + "\r\n LEFT JOIN stklst_positionen sp2 ON sp2.StuecklistenID=sp1.ArtikelID AND sp1.Art=20 # wenn Art=Stückliste, dann ist sie verschachtelt"
                                                + "\r\n JOIN varianten v ON v.VariantenID=bap.ArtikelID OR v.VariantenID=sp1.ArtikelID OR v.VariantenID=sp2.ArtikelID"
                                                + "\r\n JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID"
                + "\r\n WHERE bap.ePositionsTyp IN(10,20,50) AND bap.fpMenge>0 AND" // auch Eigenlistungen Typ=50
                + "\r\n  eb.BelegTyp IN({1},{2})" + sqlNurAbgeschlosseneBelege + " AND"
                + "\r\n  (v.VariantenID<>sp1.ArtikelID OR sp2.ArtikelID IS NULL)" // sorgt dafür, dass sich ein FIBU-Artikel nicht selbst bucht!
                + "\r\n HAVING ABS(fpBestellt_Soll)>=1E-4";
            // The format arguments are the same, and String.Format ignores {0} because this query
            // does not contain it.
            dbConn.nonquery(String.Format(qs, verfügtPosTypen, -1073741815, -1));

            this.LagerplatzBereinigung("tmp_retoure");

            // This replaces fpBestellt_Soll with the object quantities, as with tmp_bestellt.
            this._update_TmpRetoure("fpObjBestellt_Soll", "fpBestellt_Soll"); // nicht ganz GMP, da auch Einkaufssplitte gelesen werden.
            #endregion

            // Matches each row against ePlanungsTyp=7 planning rows by exact fpBestellt_Soll,
            // variant, location, document and position.
            ZephirDataTable zephirTable = new ZephirDataTable(this.dbConn,
                "SELECT * FROM tmp_retoure");
            while (!zephirTable.EOF)
            {
                object retObj = this.dbConn.getScalar(""
                    // Lagerbuchung(Bestellt) vorhanden
                    // daher Menge LagPlg muß als jeweils als Maximum angegeben werden
                    // Menge=Bestellt_Soll ist das Maximum
                    + "SELECT LagerplanungID FROM lagerplanung WHERE ePlanungsTyp=7"
                    + " AND VariantenID=" + zephirTable.GetInt32("VariantenID").ToString()
                    + " AND fpMenge=" + DbTools.ValueToDBValue(zephirTable.GetDecimal("fpBestellt_Soll")) + Format_LagerplatzID(zephirTable.GetValue("LagerplatzID"))
                    + " AND WaWiBelegID=" + zephirTable.GetInt32("BestellungID").ToString()
                    + " AND WaWiBelegPosID=" + zephirTable.GetInt32("BestellungArtikelPositionenID").ToString());
                if (retObj != null)
                {
                    this.dbConn.nonquery("UPDATE lagerplanung SET CheckTag=7"
                                   + " WHERE LagerplanungID=" + retObj.ToString());
                    this.dbConn.nonquery("UPDATE tmp_retoure SET RefLagerplanungID=" + retObj.ToString()
                                   + " WHERE PIdx=" + zephirTable.GetInt32("PIdx"));
                }
                zephirTable.Next();
            }

            // Rows tagged -7 can also be linked here, because the loop filters on the lagerplanung
            // type and not on the helper row's ePlanungTyp.
            dbConn.nonquery( // für die im Idealfall übereinstimmenden mengen der Lagerplanung CheckTag 7 setzen
                "UPDATE lagerplanung lp,tmp_retoure tr"
                + "\r\n SET lp.CheckTag2=7"
                + "\r\n WHERE lp.LagerplanungID=tr.RefLagerplanungID AND tr.fpBestellt_Soll<>0 AND tr.bBestandfuehrung=1");

            // Only the EK flag is raised here, and the VK step raises its own flag and advances
            // the form a second time.
            tmpRetoureEK = true;
            LagerKonsistenzForm.PerformStep();
        }

        //=========================== private void Make_TmpRetoureVK(bool NurInserts) =========================
        private void Make_TmpRetoureVK(bool NurInserts)
        { // Retouren aus Lieferscheinen zurück ins Lager
            // Adds sales-side return rows to tmp_retoure. In the fixed call from Make_TmpRetoure
            // it appends to the EK rows.
            if (!NurInserts) this.Make_TmpTable("tmp_retoure");

            #region fpVerfuegt_Soll - VK, Retoure
                // Informationen in der Tabelle tmp_retoure ablegen
            string qs = "INSERT INTO tmp_retoure (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,"
                + "\r\n  fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,ePlanungTyp)"
                + "\r\n SELECT eb.BelegID,bap.BestellungArtikelPositionenID,\r\n  IF(bap.ePositionsTyp=50,lk.VariantenID,v.VariantenID) AS VariantenID,ba.bBestandfuehrung,\r\n  0,((bap.fpMenge-bap.fpAbgerufeneMenge)*IFNULL(sp1.fpMenge,1)*IFNULL(sp2.fpMenge,1)) AS fpVerfuegt_Soll,0,"
                + "\r\n  sp1.Stklst_PosID,sp2.Stklst_PosID,COALESCE(sp2.LagerplatzID,sp1.LagerplatzID,bap.LagerplatzID),6" +
                "\r\n FROM bestellungartikelpositionen bap"
                                                + "\r\n JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID"
                                                + "\r\n LEFT JOIN stklst_positionen sp1 ON sp1.StuecklistenID=bap.StuecklisteID AND sp1.StuecklistenID=99999999"
                                                + "\r\n LEFT JOIN stklst_positionen sp2 ON sp2.StuecklistenID=sp1.ArtikelID AND sp1.Art=20 # wenn Art=Stückliste, dann ist sie verschachtelt"
                + "\r\n LEFT JOIN lieferantenartikelstamm lk ON bap.LieferantenArtikelstammID=lk.LieferantenArtikelstammID"
                                                + "\r\n JOIN varianten v ON v.VariantenID=bap.ArtikelID OR v.VariantenID=sp1.ArtikelID OR v.VariantenID=sp2.ArtikelID"
                                                + "\r\n JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID"
                + "\r\n WHERE bap.ePositionsTyp IN({0}) AND bap.fpMenge>0 AND"
                + "\r\n  eb.BelegTyp IN({1},{2})" + sqlNurAbgeschlosseneBelege + " AND"
                + "\r\n  (v.VariantenID<>sp1.ArtikelID OR sp2.ArtikelID IS NULL)" // sorgt dafür, dass sich ein FIBU-Artikel nicht selbst bucht!
                + "\r\n HAVING ABS(fpVerfuegt_Soll)>=1E-4";
            // Same structure as the EK query, but the quantity goes into fpVerfuegt_Soll, the tag
            // is 6 and a different document type number is passed for {1}.
            dbConn.nonquery(String.Format(qs, verfügtPosTypen, -2147483639, -1));

            // The rows read from einkaufartikelpositionen get the tag -6.
            qs = // schon geliefert bei Auftragsbestätigung, Lieferschein
                "INSERT INTO tmp_retoure (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,"
                + "\r\n  fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,ePlanungTyp)"
                + "\r\n SELECT eb.BelegID,bap.BestellungArtikelPositionenID,v.VariantenID,ba.bBestandfuehrung,"
                + "\r\n  0,((eap.fpMenge-eap.fpAbgerufeneMenge)*IFNULL(sp1.fpMenge,1)*IFNULL(sp2.fpMenge,1)) AS fpVerfuegt_Soll,0,"
                + "\r\n  sp1.Stklst_PosID,sp2.Stklst_PosID,COALESCE(sp2.LagerplatzID,sp1.LagerplatzID,bap.LagerplatzID),-6"
                + "\r\n FROM bestellungartikelpositionen bap"
                                                + "\r\n JOIN einkaufartikelpositionen eap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID"
                                                + "\r\n JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID"
                                                + "\r\n LEFT JOIN stklst_positionen sp1 ON sp1.StuecklistenID=bap.StuecklisteID AND sp1.StuecklistenID=99999999"
                                                + "\r\n LEFT JOIN stklst_positionen sp2 ON sp2.StuecklistenID=sp1.ArtikelID AND sp1.Art=20 # wenn Art=Stückliste, dann ist sie verschachtelt"
                                                + "\r\n JOIN varianten v ON v.VariantenID=bap.ArtikelID OR v.VariantenID=sp1.ArtikelID OR v.VariantenID=sp2.ArtikelID"
                                                + "\r\n JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID"
                + "\r\n WHERE bap.ePositionsTyp IN(10,20,50) AND bap.fpMenge>0 AND" // auch Eigenlistungen Typ=50
                + "\r\n  eb.BelegTyp IN({1},{2})" + sqlNurAbgeschlosseneBelege + " AND"
                + "\r\n  (v.VariantenID<>sp1.ArtikelID OR sp2.ArtikelID IS NULL)" // sorgt dafür, dass sich ein FIBU-Artikel nicht selbst bucht!
                + "\r\n HAVING ABS(fpVerfuegt_Soll)>=1E-4";
            // The format arguments match the first VK query, and {0} is unused here.
            dbConn.nonquery(String.Format(qs, verfügtPosTypen, -2147483639, -1));

            // Cleanup and the object quantity update run over the whole table, so the EK rows
            // added earlier are processed again as well.
            this.LagerplatzBereinigung("tmp_retoure");

            this._update_TmpRetoure("fpObjVerfuegt_Soll", "fpVerfuegt_Soll");
            #endregion

            // The loop also visits the EK rows. Their fpVerfuegt_Soll is 0, so they can only match
            // type 6 planning rows with quantity 0.
            ZephirDataTable zephirTable = new ZephirDataTable(this.dbConn,
                "SELECT * FROM tmp_retoure");
            while (!zephirTable.EOF)
            {
                object retObj = this.dbConn.getScalar(""
                    // Lagerbuchung(Bestellt) vorhanden
                    // daher Menge LagPlg muß als jeweils als Maximum angegeben werden
                    // Menge=Bestellt_Soll ist das Maximum
                    + "SELECT LagerplanungID FROM lagerplanung WHERE ePlanungsTyp=6"
                    + " AND VariantenID=" + zephirTable.GetInt32("VariantenID").ToString()
                    + " AND fpMenge=" + DbTools.ValueToDBValue(zephirTable.GetDecimal("fpVerfuegt_Soll")) + Format_LagerplatzID(zephirTable.GetValue("LagerplatzID"))
                    + " AND WaWiBelegID=" + zephirTable.GetInt32("BestellungID").ToString()
                    + " AND WaWiBelegPosID=" + zephirTable.GetInt32("BestellungArtikelPositionenID").ToString());
                if (retObj != null)
                {
                    this.dbConn.nonquery("UPDATE lagerplanung SET CheckTag=6" + " WHERE LagerplanungID=" + retObj.ToString());
                    this.dbConn.nonquery("UPDATE tmp_retoure SET RefLagerplanungID=" + retObj.ToString() + " WHERE PIdx=" + zephirTable.GetInt32("PIdx"));
                }
                zephirTable.Next();
            }

            // The condition fpVerfuegt_Soll<>0 limits CheckTag2=6 to linked rows with a sales
            // return quantity.
            dbConn.nonquery( // für die im Idealfall übereinstimmenden mengen der Lagerplanung CheckTag 6 setzen
                "UPDATE lagerplanung lp,tmp_retoure tr"
                + "\r\n SET lp.CheckTag2=6"
                + "\r\n WHERE lp.LagerplanungID=tr.RefLagerplanungID AND tr.fpVerfuegt_Soll<>0 AND tr.bBestandfuehrung=1");

            // After both calls, tmpRetoureEK and tmpRetoureVK are both true and the form has
            // advanced by two steps.
            tmpRetoureVK = true;
            LagerKonsistenzForm.PerformStep();
        }

        #endregion
    }
}
