using DatabaseLibrary;

namespace LagerModul.Konsistenzcheck
{ 
    public partial class Lagerkonsistenz
    {

        #region Hilfsfunktionen zum Update der Reservierungen
        /// <summary>
        /// Reconciles the reservation rows in tmp_verfuegt with the locations actually booked for
        /// each order position. Axz names the quantity column of the query and Bxz the target
        /// column of the work table. First single articles are handled, then bill of materials
        /// positions without StklstPosID2.
        /// </summary>
        private void _update_TmpVerfügt(string Axz, string Bxz)
        {
            string querystr = @"SELECT bao.LagerplatzID,bap.fpMenge,
 SUM(IF(bao.fpMenge>0,bao.fpMenge,0)) AS {0},-SUM(IF(bao.fpMenge<0,bao.fpMenge,0)) AS fpObjVerfuegt_Leih
 FROM bestellungartikelpositionen bap
 JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID
 JOIN bestellungartikelobjekt bao ON bap.BestellungArtikelPositionenID=bao.BestellungArtikelPositionenID
 LEFT JOIN einkaufartikelobjekt eao ON bao.BestellungArtikelObjektID=eao.BestellungArtikelObjektID
 WHERE bap.BestellungArtikelPositionenID={1} AND eao.EinkaufArtikelObjektID IS NULL # nur noch nicht überführte Objekte auswerten
 GROUP BY bao.LagerplatzID";

            // Bestellte nicht lagerführende Artikel auf Soll-Reservierungen prüfen
            // Zunächst Reservierungen für Gegenstände
            ZephirDataTable dt_verfuegt = new ZephirDataTable(dbConn, "tmp_verfuegt",
                    "SELECT * FROM tmp_verfuegt WHERE StklstPosID IS NULL",
                    null,
                    new string[] { "PIdx" });
            while (!dt_verfuegt.EOF)
            {
                // Axz and the position id are put into the SQL text with string.Format. Axz must
                // therefore be a plain column name.
                ZephirDataTable dt = new ZephirDataTable(dbConn, string.Format(querystr, Axz, dt_verfuegt.GetInt32("BestellungArtikelPositionenID")));
                if (dt.RowCount > 0)
                {
                    dt.First();
                    decimal fp1 = dt.GetDecimal(Axz);
                    decimal fp2 = dt_verfuegt.GetDecimal(Bxz);
                    // fp1 is only capped and is never read afterwards. The decisions below compare
                    // fp2 with the single location quantities fpm.
                    if (fp1 > fp2) fp1 = fp2;
                    // Non-positive targets are skipped before any row is touched. This protects
                    // against tiny rest values and against negative quantities that would turn the
                    // split arithmetic around.
                    if (fp2 <= 0M) // vorkommen kann es evtl. wegen #31278 (1E-12 statt 0)
                    {
                        dt_verfuegt.Next();
                        continue;
                    }

                    int lagerplatzId = dt_verfuegt.GetNullsafeInt("LagerplatzID");
                    var nochNichtVerbucht = 0M;
                    dt.First();
                    while (!dt.EOF)
                    {
                        var fpm = dt.GetDecimal(Axz);
                        if (dt.GetNullsafeInt("LagerplatzID") != lagerplatzId)
                        {
                            // The reservation row is only moved to the other Lagerplatz when that
                            // Lagerplatz is the only result row and carries exactly the reserved
                            // quantity. Any other case adds a separate row for the other location
                            // and keeps the current one.
                            if ((dt.RowCount == 1) && (fpm == fp2)) // nur ein Lagerplatz, Lagerplatz muss geändert werden
                            {
                                dt_verfuegt["LagerplatzID"] = dt.GetNullsafeInt("LagerplatzID");
                            }
                            else // However, this is not correct, because the "ReserviertetMenge" may not be updated for the correct stocks
                                 // We have to force a "ReserviertetMenge" correction
                            {
                                var items = new ParameterArray(new Parameter[] { 
                                                     new Parameter("BestellungID"),
                                                     new Parameter("BestellungArtikelPositionenID"),
                                                     new Parameter("VariantenID"),
                                                     new Parameter("fpLeih_Soll"),
                                                     new Parameter("StklstPosID"),
                                                     new Parameter("StklstPosID2"),
                                                     new Parameter("bBestandfuehrung"),
                                                     new Parameter("LagerplatzID",dt.GetValue("LagerplatzID")),
                                                     new Parameter("RefLagerplanungID"),
                                                     new Parameter("eTag") });
                                // Add a reservation for the new lagerplatz
                                if (Bxz == "fpVerfuegt_Soll")
                                {
                                    items.Add(new Parameter(Bxz, fpm));
                                    items.Add(new Parameter("fpBestellt_Soll", 0));
                                }
                                else if (Bxz == "fpBestellt_Soll") // tritt bei retoure nicht auf, da diese quasi eine interne Buchung vom Variantenstck erfordert
                                {
                                    items.Add(new Parameter("fpVerfuegt_Soll", 0));
                                    items.Add(new Parameter(Bxz, fpm));
                                }
                                dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_verfuegt2 SELECT * FROM tmp_verfuegt WHERE FALSE");
                                dbConn.nonquery("TRUNCATE tmp_verfuegt2");
                                dbConn.InsertSelect("tmp_verfuegt2", "tmp_verfuegt",
                                                  "PIdx=" + dt_verfuegt.GetString("PIdx"),
                                                  items.ToArray());
                                // The copy in tmp_verfuegt2 is written back into tmp_verfuegt with
                                // the overridden columns, so the original reservation row stays
                                // and a second row for the other Lagerplatz is added. The
                                // temporary table is created empty from the same structure once
                                // per connection and truncated before each use, so it only ever
                                // holds the single row taken from PIdx.
                                dbConn.InsertSelect("tmp_verfuegt", "tmp_verfuegt2", null, items.ToArray());
                            }
                            // Quantities booked on other locations are summed here. When the own
                            // Lagerplatz is reached later, the remaining reservation becomes fp2
                            // minus this sum. For example, fp2 = 10 with 4 on another location
                            // leaves 6 on the own location.
                            nochNichtVerbucht += fpm;
                            // Removing the handled row lets RowCount reach 1 once only the own
                            // location is left, which enables the quantity adjustment in the else
                            // branch. The row is removed without calling Next, so the cursor
                            // stays on the following row, or goes back to the start at the end.
                            dt.RemoveRow();
                            if (dt.EOF && dt.RowCount > 0) // back to an own-location row passed over earlier
                                dt.First();
                        }
                        else
                        {
                            // The quantity is only adjusted once the own location is the last
                            // remaining result row. While other locations are still pending, the
                            // loop only advances, so every other location is counted before fp2 is
                            // reduced.
                            if (dt.RowCount == 1) // nur ein Lagerplatz wird auch vorgefunden, dann kann die Menge angepasst werden
                            {
                                // If the other locations already cover fp2 or more, this row has
                                // nothing left to reserve and is deleted. For example, fp2 = 5
                                // with 5 booked elsewhere deletes the row.
                                if (nochNichtVerbucht < fp2) // evtl. erscheint der Lagerplatz in einer weiteren Zeile
                                {
                                    var fpNeu = fp2 - nochNichtVerbucht;
                                    // Writing only on a real change avoids marking the row dirty
                                    // when nothing was booked elsewhere, for example fp2 = 8 with
                                    // nochNichtVerbucht = 0.
                                    if (fpNeu != fp2) // Wert hat sich markant geändert
                                        dt_verfuegt[Bxz] = fpNeu;
                                }
                                else // zu viele Reservierungen, wird aber in Folgezeile hinzugefügt, also einfach löschen
                                {
                                    dt_verfuegt.DeleteRow();
                                }
                                dt.RemoveRow();
                            }
                            dt.Next();
                        }
                    }
                    // When every result row was consumed, the outer row is advanced here. The
                    // final Next below covers both the case where no result row existed and the
                    // case where rows remain.
                    if (dt.RowCount == 0)
                    {
                        dt_verfuegt.Next();
                        continue;
                    }
                }
                dt_verfuegt.Next();

            }
            // Changes, deletions and moved locations are buffered in the data table and only
            // written back here, keyed by PIdx. The rows added through InsertSelect are already
            // written directly in the database.
            dt_verfuegt.Update();


            // Danach Reservierungen für StücklistenMenge
            querystr = @"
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
            // A missing Lagerplatz in the bill of materials data is treated as the standard
            // location, both in the query (the COALESCE with {3}) and for the reservation row in
            // lplId. Both sides must therefore use the same default, or every row would look
            // moved.
            int stdLagerpltzId = WaWi.Artikel.Lagerverwaltung.LagerEinrichtung.GetEinrichtung().Standardlager.ID;
            dt_verfuegt = new ZephirDataTable(dbConn, "tmp_verfuegt",
                   "SELECT * FROM tmp_verfuegt WHERE StklstPosID IS NOT NULL AND StklstPosID2 IS NULL",
                   null,
                   new string[] { "PIdx" });
            while (!dt_verfuegt.EOF)
            {
                ZephirDataTable dt = new ZephirDataTable(dbConn, string.Format(querystr,
                     Axz, dt_verfuegt.GetInt32("BestellungArtikelPositionenID"), dt_verfuegt.GetString("StklstPosID"), stdLagerpltzId));
                if (dt.RowCount > 0)
                {
                    dt.First();
                    var fp1 = dt.GetDecimal(Axz);
                    var fp2 = dt_verfuegt.GetDecimal(Bxz);
                    if (fp1 > fp2) fp1 = fp2;

                    if (fp2 <= 0M) // vorkommen kann es evtl. wegen #31278 (1E-12 statt 0)
                    {
                        dt_verfuegt.Next();
                        continue;
                    }

                    // The same default is applied to the reservation so that a NULL LagerplatzID
                    // compares equal to the query's COALESCE result.
                    int lplId = dt_verfuegt.IsDBNull("LagerplatzID") ? stdLagerpltzId : dt_verfuegt.GetInt32("LagerplatzID");
                    var nochNichtVerbucht = 0M;
                    dt.First();
                    while (!dt.EOF)
                    {
                        var fpm = dt.GetDecimal(Axz);
                        if (dt.GetNullsafeInt("LagerplatzID") != lplId)
                        {
                            // Unlike the single article pass, the sum is updated before the check.
                            // The single location move then only applies when that location alone
                            // covers all of fp2. In that case the quantity is also rewritten to
                            // fpm, which equals fp2 there.
                            nochNichtVerbucht += fpm;
                            // Zero or negative targets were already skipped above, so only
                            // positive targets run through the split logic.
                            if ((dt.RowCount == 1) && (fp2 == nochNichtVerbucht)) // nur ein Lagerplatz, Lagerplatz muss geändert werden
                            {
                                dt_verfuegt[Bxz] = fpm;
                                dt_verfuegt["LagerplatzID"] = dt.GetNullsafeInt("LagerplatzID");
                            }
                            else // However, this is not correct, because the "ReserviertetMenge" may not be updated for the correct stocks
                                 // We have to force a "ReserviertetMenge" correction
                            {
                                var items = new ParameterArray(new Parameter[] { 
                                     new Parameter("BestellungID"),
                                     new Parameter("BestellungArtikelPositionenID"),
                                     new Parameter("VariantenID"),
                                     new Parameter("fpLeih_Soll"),
                                     new Parameter("StklstPosID"),
                                     new Parameter("StklstPosID2"),
                                     new Parameter("bBestandfuehrung"),
                                     new Parameter("LagerplatzID",dt.GetValue("LagerplatzID")),
                                     new Parameter("RefLagerplanungID"),
                                     new Parameter("eTag") });
                                if (Bxz == "fpVerfuegt_Soll")
                                {
                                    items.Add(new Parameter(Bxz, fpm));
                                    items.Add(new Parameter("fpBestellt_Soll", 0));
                                }
                                else if (Bxz == "fpBestellt_Soll") // tritt bei retoure nicht auf, da diese quasi eine interne Buchung vom Variantenstck erfordert
                                {
                                    items.Add(new Parameter("fpVerfuegt_Soll", 0));
                                    items.Add(new Parameter(Bxz, fpm));
                                }
                                dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_verfuegt2 SELECT * FROM tmp_verfuegt WHERE FALSE");
                                dbConn.nonquery("TRUNCATE tmp_verfuegt2");
                                dbConn.InsertSelect("tmp_verfuegt2", "tmp_verfuegt", "PIdx=" + dt_verfuegt.GetString("PIdx"), items.ToArray());
                                dbConn.InsertSelect("tmp_verfuegt", "tmp_verfuegt2", null, items.ToArray());
                                dt_verfuegt[Bxz] = dt_verfuegt.GetDecimal(Bxz) - fpm;
                            }
                            // Every foreign location row is consumed, whether it was moved or
                            // duplicated, so the loop always ends once only the own location or no
                            // row is left.
                            dt.RemoveRow();
                            if (dt.EOF && dt.RowCount > 0) // back to an own-location row passed over earlier
                                dt.First();
                        }
                        else
                        {
                            if (dt.RowCount == 1) // nur ein Lagerplatz wird auch vorgefunden, dann kann die Menge angepasst werden
                            {
                                if (nochNichtVerbucht < fp2) // evtl. erscheint der Lagerplatz in einer weiteren Zeile
                                {
                                    var fpNeu = fp2 - nochNichtVerbucht;
                                    if (fpNeu != fp2) // Wert hat sich markant geändert
                                        dt_verfuegt[Bxz] = fpNeu;
                                }
                                else // zu viele Reservierungen, wird aber in Folgezeile hinzugefügt, also einfach löschen
                                {
                                    dt_verfuegt.DeleteRow();
                                }
                                dt.RemoveRow();
                            }
                            dt.Next();
                        }
                    }
                    if (dt.RowCount == 0)
                    {
                        dt_verfuegt.Next();
                        continue;
                    }
                }
                dt_verfuegt.Next();
            }
            dt_verfuegt.Update();
        }

        /// <summary>
        /// The same reconciliation is applied to tmp_retoure. The first pass works from the order
        /// objects of the same order, and the second pass works from purchase objects of documents
        /// that refer to the position.
        /// </summary>
        private void _update_TmpRetoure(string Axz, string Bxz)
        {
            // HAVING drops locations whose summed positive quantity is below 1E-4, so rounding
            // remainders never create split rows for returns.
            string querystr = @"SELECT bao.LagerplatzID,bap.fpMenge,
 SUM(IF(bao.fpMenge>0,bao.fpMenge,0)) AS {0}
 FROM bestellungartikelpositionen bap
 JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID
 JOIN bestellungartikelobjekt bao ON bap.BestellungArtikelPositionenID=bao.BestellungArtikelPositionenID
 LEFT JOIN einkaufartikelobjekt eao ON bao.BestellungArtikelObjektID=eao.BestellungArtikelObjektID
 WHERE bap.BestellungArtikelPositionenID={1} AND eao.EinkaufArtikelObjektID IS NULL # nur noch nicht überführte Objekte auswerten
 GROUP BY bao.LagerplatzID
 HAVING {0}>=1E-4";
            //zunächst für alle Artikel inkl. Stücklistenartikel. Danach die Ausweisungspositionen einzeln
            // Bestellte nicht lagerführende Artikel auf Soll-Reservierungen prüfen
            //Retourenpositionen verlieren die BestellungID, also prüfen, ob ein Objekt in der Retourenposition durch eine Ausweisungsposition ausgewiesen wird
            // Zunächst Bestellte für Gegenstände, dann für Varianten, von diesen dann Arrays bilden
            ZephirDataTable dt_retoure = new ZephirDataTable(dbConn, "tmp_retoure",
                    @"SELECT tr.*
 FROM tmp_retoure tr
 JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID=tr.BestellungArtikelPositionenID
 WHERE " + Bxz + "<>0 AND bap.BestellungID=tr.BestellungID",
                    null,
                    new string[] { "PIdx" });
            while (!dt_retoure.EOF)
            {
                ZephirDataTable dt = new ZephirDataTable(dbConn, string.Format(querystr, Axz, dt_retoure.GetInt32("BestellungArtikelPositionenID")));
                if (dt.RowCount > 0)
                {
                    dt.First();
                    var fp1 = dt.GetDecimal(Axz);
                    var fp2 = dt_retoure.GetDecimal(Bxz);
                    if (fp1 > fp2) fp1 = fp2;
                    if (fp2 <= 0M) // vorkommen kann es evtl. wegen #31278 (1E-12 statt 0)
                    {
                        dt_retoure.Next();
                        continue;
                    }

                    int lagerplatzId = dt_retoure.GetNullsafeInt("LagerplatzID");
                    var nochNichtVerbucht = 0M;
                    dt.First();
                    while (!dt.EOF)
                    {
                        var fpm = dt.GetDecimal(Axz);
                        if (dt.GetNullsafeInt("LagerplatzID") != lagerplatzId)
                        {
                            if ((dt.RowCount == 1) && (fpm == fp2)) // nur ein Lagerplatz, Lagerplatz muss geändert werden
                            {
                                dt_retoure["LagerplatzID"] = dt.GetNullsafeInt("LagerplatzID");
                            }
                            else // However, this is not correct, because the "ReserviertetMenge" may not be updated for the correct stocks
                            // We have to force a "ReserviertetMenge" correction
                            {
                                var items = new ParameterArray(new Parameter[] { 
                                     new Parameter("BestellungID"),
                                     new Parameter("BestellungArtikelPositionenID"),
                                     new Parameter("VariantenID"),
                                     new Parameter("fpLeih_Soll",0),
                                     new Parameter("StklstPosID"),
                                     new Parameter("StklstPosID2"),
                                     new Parameter("bBestandfuehrung"),
                                     new Parameter("LagerplatzID",dt.GetValue("LagerplatzID")),
                                     new Parameter("RefLagerplanungID") });
                                // Add a reservation for the new lagerplatz
                                if (Bxz == "fpBestellt_Soll")
                                {
                                    items.Add(new Parameter(Bxz, fpm));
                                    items.Add(new Parameter("fpVerfuegt_Soll", 0));
                                }
                                else if (Bxz == "fpVerfuegt_Soll") // tritt bei retoure nicht auf, da diese quasi eine interne Buchung vom Variantenstck erfordert
                                {
                                    items.Add(new Parameter("fpBestellt_Soll", 0));
                                    items.Add(new Parameter(Bxz, fpm));
                                }
                                // The helper table takes its structure from tmp_bestellt, not from
                                // tmp_retoure. The later InsertSelect from tmp_retoure into it
                                // therefore only works while both tables share the columns named
                                // in items.
                                dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_retoure2 SELECT * FROM tmp_bestellt WHERE FALSE");
                                dbConn.nonquery("TRUNCATE tmp_retoure2");
                                // The copy is filtered by the PIdx of the current row, so exactly
                                // one return row is duplicated with the new LagerplatzID and the
                                // quantity of this location.
                                dbConn.InsertSelect("tmp_retoure2", "tmp_retoure",
                                                  "PIdx=" + dt_retoure.GetString("PIdx"),
                                                  items.ToArray());
                                dbConn.InsertSelect("tmp_retoure", "tmp_retoure2", null, items.ToArray());
                            }
                            nochNichtVerbucht += fpm;
                            dt.RemoveRow();
                            if (dt.EOF && dt.RowCount > 0) // back to an own-location row passed over earlier
                                dt.First();
                        }
                        else
                        {
                            if (dt.RowCount == 1) // nur ein Lagerplatz wird auch vorgefunden, dann kann die Menge angepasst werden
                            {
                                if (nochNichtVerbucht < fp2) // evtl. erscheint der Lagerplatz in einer weiteren Zeile
                                {
                                    var fpNeu = fp2 - nochNichtVerbucht;
                                    if (fpNeu != fp2) // Wert hat sich markant geändert
                                        dt_retoure[Bxz] = fpNeu;
                                }
                                else // zu viele Reservierungen, wird aber in Folgezeile hinzugefügt, also einfach löschen
                                {
                                    dt_retoure.DeleteRow();
                                }
                                dt.RemoveRow();
                            }
                            dt.Next();
                        }
                    }
                    if (dt.RowCount == 0)
                    {
                        dt_retoure.Next();
                        continue;
                    }
                }
                dt_retoure.Next();
            }
            dt_retoure.Update();

            // Es müssen auch Retouren bcksichtigt werden, welche sich auf Ausweise-POs beziehen
            querystr = @"SELECT eao.LagerplatzID,bap.fpMenge,
 SUM(IF(eao.fpMenge>0,eao.fpMenge,0)) AS {0}
 FROM einkaufbeleg ebf
 JOIN einkaufartikelpositionen eap ON ebf.BelegID=eap.BelegID
 LEFT JOIN einkaufartikelobjekt eao ON eap.EinkaufArtikelPositionenID=eao.EinkaufArtikelPositionenID
 LEFT JOIN einkaufartikelobjekt eao2 ON eao.EinkaufArtikelObjektID=eao2.VorgaengerArtikelObjektID
 JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID
 WHERE bap.BestellungArtikelPositionenID={1} AND eao2.EinkaufArtikelObjektID IS NULL # nur noch nicht überführte Objekte auswerten
  AND ebf.BelegTyp={2}
 GROUP BY eao.LagerplatzID
 HAVING {0}>=1E-4";
            dt_retoure = new ZephirDataTable(dbConn, "tmp_retoure",
                    @"SELECT tr.*
 FROM tmp_retoure tr
 JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID=tr.BestellungArtikelPositionenID
 WHERE " + Bxz + "<>0 AND bap.BestellungID<>tr.BestellungID",
                    null,
                    new string[] { "PIdx" });
            while (!dt_retoure.EOF)
            {
                // BelegTyp is chosen by which quantity column is evaluated: one code is used when
                // Axz is fpObjBestellt_Soll and the other for every other column name. A new
                // column name would silently fall into the second branch.
                ZephirDataTable dt = new ZephirDataTable(dbConn, string.Format(querystr, Axz, dt_retoure.GetInt32("BestellungArtikelPositionenID"),
                         (Axz == "fpObjBestellt_Soll") ? -1073741815 
                                                       : -2147483639));
                if (dt.RowCount > 0)
                {
                    dt.First();
                    var fp1 = dt.GetDecimal(Axz);
                    var fp2 = dt_retoure.GetDecimal(Bxz);
                    if (fp1 > fp2) fp1 = fp2;
                    if (fp2 <= 0M) // vorkommen kann es evtl. wegen #31278 (1E-12 statt 0)
                    {
                        dt_retoure.Next();
                        continue;
                    }

                    int lagerplatzId = dt_retoure.GetNullsafeInt("LagerplatzID");
                    var nochNichtVerbucht = 0M;
                    dt.First();
                    while (!dt.EOF)
                    {
                        var fpm = dt.GetDecimal(Axz);
                        if (dt.GetNullsafeInt("LagerplatzID") != lagerplatzId)
                        {
                            if ((dt.RowCount == 1) && (fpm == fp2)) // nur ein Lagerplatz, Lagerplatz muss geändert werden
                            {
                                dt_retoure["LagerplatzID"] = dt.GetNullsafeInt("LagerplatzID");
                            }
                            else // However, this is not correct, because the "ReserviertetMenge" may not be updated for the correct stocks
                            // We have to force a "ReserviertetMenge" correction
                            {
                                var items = new ParameterArray(new Parameter[] { 
                                     new Parameter("BestellungID"),
                                     new Parameter("BestellungArtikelPositionenID"),
                                     new Parameter("VariantenID"),
                                     new Parameter("fpLeih_Soll",0),
                                     new Parameter("StklstPosID"),
                                     new Parameter("StklstPosID2"),
                                     new Parameter("bBestandfuehrung"),
                                     new Parameter("LagerplatzID",dt.GetValue("LagerplatzID")),
                                     new Parameter("RefLagerplanungID") });
                                // Add a reservation for the new lagerplatz
                                if (Bxz == "fpBestellt_Soll")
                                {
                                    items.Add(new Parameter(Bxz, fpm));
                                    items.Add(new Parameter("fpVerfuegt_Soll", 0));
                                }
                                else if (Bxz == "fpVerfuegt_Soll") // tritt bei retoure nicht auf, da diese quasi eine interne Buchung vom Variantenstck erfordert
                                {
                                    items.Add(new Parameter("fpBestellt_Soll", 0));
                                    items.Add(new Parameter(Bxz, fpm));
                                }
                                dbConn.nonquery("CREATE TEMPORARY TABLE IF NOT EXISTS tmp_retoure2 SELECT * FROM tmp_bestellt WHERE FALSE");
                                dbConn.nonquery("TRUNCATE tmp_retoure2");
                                dbConn.InsertSelect("tmp_retoure2", "tmp_retoure",
                                                  "PIdx=" + dt_retoure.GetString("PIdx"),
                                                  items.ToArray());
                                dbConn.InsertSelect("tmp_retoure", "tmp_retoure2", null, items.ToArray());
                            }
                            nochNichtVerbucht += fpm;
                            dt.RemoveRow();
                            if (dt.EOF && dt.RowCount > 0) // back to an own-location row passed over earlier
                                dt.First();
                        }
                        else
                        {
                            if (dt.RowCount == 1) // nur ein Lagerplatz wird auch vorgefunden, dann kann die Menge angepasst werden
                            {
                                if (nochNichtVerbucht < fp2) // evtl. erscheint der Lagerplatz in einer weiteren Zeile
                                {
                                    var fpNeu = fp2 - nochNichtVerbucht;
                                    if (fpNeu != fp2) // Wert hat sich markant geändert
                                        dt_retoure[Bxz] = fpNeu;
                                }
                                else // zu viele Reservierungen, wird aber in Folgezeile hinzugefügt, also einfach löschen
                                {
                                    dt_retoure.DeleteRow();
                                }
                                dt.RemoveRow();
                            }
                            dt.Next();
                        }
                    }
                    if (dt.RowCount == 0)
                    {
                        dt_retoure.Next();
                        continue;
                    }
                }
                dt_retoure.Next();

            }
            dt_retoure.Update();
        }
        #endregion
    }
}
