/*
 * Rebuilds the lagerplanung table from the consistency check's temporary tables and then writes
 * the corrected target quantities into lagervariante. Planning rows that a tmp_ table already
 * references are tagged with a per-table code in CheckTag2. Each tmp_ entry without such a
 * reference gets a new planning row, and rows left untagged are then deleted. After that the
 * method walks zdtLVDiff, a data table held by this class, and inserts or updates one
 * lagervariante row per storage location and variant. zdtLVDiff, the tmp_ tables and the CheckTag
 * column must all be filled before this runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;

using WaWi.Artikel.Lagerverwaltung.Lagerplanung;

namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
    /// <summary>
    /// Enthält alle Konsistenzcheck-Funktionen für die Lagerabteilung
    /// </summary>
    public partial class Lagerkonsistenz
    {
        #region Korrekturfunktion1 - firstmatch
        /// <summary>
        /// Korreturfunktion1 - firstmatch
        /// </summary>
        private bool korrektur_FirstMatch()
        {
            // Clearing CheckTag2 first lets the final deletes tell this run's matches apart from
            // rows tagged in an earlier run; without it, stale tags would keep orphaned rows
            // alive.
            dbConn.nonquery("UPDATE lagerplanung SET CheckTag2=0");
            // Tags every planning row referenced by a temp table with that table's code, and the
            // codes equal the CheckTag2 the insert loops below write for the same table. The
            // updates run in sequence, so a row referenced from several tables keeps the last
            // code: one linked from tmp_bestellt and tmp_reserviert ends with 3.
            string sql = "UPDATE lagerplanung p,{0} x SET CheckTag2={1} WHERE p.LagerplanungID=x.RefLagerplanungID";
            dbConn.nonquery(string.Format(sql, "tmp_bestellt", 1));
            dbConn.nonquery(string.Format(sql, "tmp_verfuegt", 2));
            dbConn.nonquery(string.Format(sql, "tmp_reserviert", 3));
            // tmp_retoure and the loan quantities are not tagged here, so existing planning rows
            // of types 6, 7 and 8 escape the first delete at the end only when CheckTag is set.
            dbConn.nonquery(string.Format(sql, "tmp_inproduktion", 4));
            // !!!Wir haben keine firstmatches von Retoure
            ZephirDataTable zdtSub = new ZephirDataTable(dbConn,
                "SELECT tp.*,eb.BelegNummer AS aBelegnummer,eb.BelegTyp,IFNULL(k.aFirm1,'') AS aGeschaeftspartner,eb.dateErstellung,bap.dateLieferfrist,\n" +
                " fa.aAuftragNummer,fa.eArt,fa.dateEingesteuert\n" +
                " FROM tmp_inproduktion tp\n" +
                " LEFT JOIN einkaufbeleg eb ON tp.BestellungID=eb.BelegID\n" +
                " LEFT JOIN kunden k ON eb.GeschaeftspartnerID=k.KundenID\n" +
                " LEFT JOIN bestellungartikelpositionen bap ON tp.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\n" +
                " LEFT JOIN fertigungsauftrag fa ON tp.FertigungsAuftragID=fa.AuftragID\n" +
                "WHERE tp.RefLagerplanungID=0 AND tp.fpVerfuegt_Soll>0 AND tp.VariantenID IS NOT NULL");
            // Handles production entries that have no planning row yet (RefLagerplanungID=0), a
            // positive quantity and a variant. Because all joins are LEFT JOINs, entries without a
            // purchase document still appear and are treated as production orders.
            while (!zdtSub.EOF)
            {
                // Geschäftspartnerbelege lagern den Namen aus; bei Fertigungsaufträgen hinterlegen wir die Auftrag-Nummer
                ZephirDate dateErstellung;
                ZephirDate dateLieferfrist;
                string aBelegnummer;
                object oBestID;
                object oBestPosID;
                // A null creation date means the einkaufbeleg join found nothing, so the number
                // and dates come from the fertigungsauftrag row instead.
                if (zdtSub.IsDBNull("dateErstellung")) // Belegart Fertigungsauftrag!
                {
                    // The document number becomes the order type abbreviation, a space and the
                    // order number; with no eArt the prefix is empty and only the order number
                    // remains. Both document IDs stay null because there is no purchase document,
                    // and the due date is set equal to the release date.
                    aBelegnummer = zdtSub.IsDBNull("eArt") ? "" : WindowsControlLibrary.Interfaces.FertigungsauftragArt.GetAuftragArtKürzel(zdtSub.GetInt32("eArt")) + " ";
                    aBelegnummer += zdtSub.GetString("aAuftragNummer");
                    dateErstellung = zdtSub.GetZephirDate("dateEingesteuert");
                    dateLieferfrist = dateErstellung;
                    oBestID = null;
                    oBestPosID = null;
                }
                else
                {
                    // Null here marks that the insert uses the raw aBelegnummer column from the
                    // query instead of a built number.
                    aBelegnummer = null;
                    dateErstellung = zdtSub.GetZephirDate("dateErstellung");
                    dateLieferfrist = zdtSub.GetZephirDate("dateLieferfrist");
                    oBestID = zdtSub.GetInt32("BestellungID");
                    oBestPosID = zdtSub.GetInt32("BestellungArtikelPositionenID");
                }
                // Either date can still be null, for example a production order without a release
                // date or a position without a delivery deadline; both then fall back to the
                // current time, so the insert always gets a date.
                if (dateErstellung == null) dateErstellung = DateTime.Now;
                if (dateLieferfrist == null) dateLieferfrist = DateTime.Now;
                // Planning type and CheckTag2 are both 4, so the new row counts as matched and
                // survives the deletes at the end. FertigungsAuftragID is read through
                // GetNullsafeInt because purchase-document entries may carry none.
                dbConn.InsertValues("lagerplanung",
                    new Parameter("fpMenge", zdtSub.GetDecimal("fpVerfuegt_Soll")),
                        new Parameter("WaWiBelegID", oBestID),
                        new Parameter("WaWiBelegPosID", oBestPosID),
                        new Parameter("VariantenID", zdtSub.GetInt32("VariantenID")),
                        new Parameter("LagerplatzID", zdtSub.GetValue("LagerplatzID")),

                        new Parameter("aGeschaeftspartner", zdtSub.GetString("aGeschaeftspartner")),
                        new Parameter("aBelegnummer", aBelegnummer == null ? zdtSub.GetString("aBelegnummer") : aBelegnummer),

                        new Parameter("dateErstellt", dateErstellung),
                        new Parameter("dateTermin", dateLieferfrist),
                        new Parameter("FertigungsAuftragID", zdtSub.GetNullsafeInt("FertigungsAuftragID")),
                        new Parameter("ePlanungstyp", 4),
                        new Parameter("ePrioritaet", 0),
                        new Parameter("CheckTag2", 4)
                    );

                zdtSub.Next();
            }

            // Ordered quantities become planning type 1. This query uses inner joins, so an entry
            // whose document, customer or position row is absent is skipped and gets no planning
            // row; the same holds for the allocated, loan and return queries below.
            zdtSub = new ZephirDataTable(dbConn,
                "SELECT tb.*,eb.BelegNummer AS aBelegnummer,eb.BelegTyp,k.aFirm1 AS aGeschaeftspartner,eb.dateErstellung,bap.dateLieferfrist\n" +
                " FROM tmp_bestellt tb\n" +
                " JOIN einkaufbeleg eb ON tb.BestellungID=eb.BelegID\n" +
                " JOIN kunden k ON eb.GeschaeftspartnerID=k.KundenID\n" +
                " JOIN bestellungartikelpositionen bap ON tb.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\n" +
                " WHERE tb.RefLagerplanungID=0 AND tb.fpBestellt_Soll>0 AND tb.VariantenID IS NOT NULL");
            while (!zdtSub.EOF)
            {
                // Dates are taken straight from the document and position with no current-time
                // fallback, unlike the production and reservation loops.
                dbConn.InsertValues("lagerplanung",
                    new Parameter("fpMenge", zdtSub.GetDecimal("fpBestellt_Soll")),
                        new Parameter("WaWiBelegID", zdtSub.GetInt32("BestellungID")),
                        new Parameter("WaWiBelegPosID", zdtSub.GetInt32("BestellungArtikelPositionenID")),
                        new Parameter("VariantenID", zdtSub.GetInt32("VariantenID")),
                        new Parameter("LagerplatzID", zdtSub.GetValue("LagerplatzID")),

                        new Parameter("aGeschaeftspartner", zdtSub.GetString("aGeschaeftspartner")),
                        new Parameter("aBelegnummer", Format_Belegnummer(zdtSub)),

                        new Parameter("dateErstellt", zdtSub.GetDateTime("dateErstellung")),
                        new Parameter("dateTermin", zdtSub.GetDateTime("dateLieferfrist")),
                        new Parameter("ePlanungstyp", 1),
                        new Parameter("ePrioritaet", 0),
                        new Parameter("CheckTag2", 1)
                    );

                zdtSub.Next();
            }

            try
            {
                // Allocated quantities become planning type 2. StklstPosID takes StklstPosID2 and
                // falls back to StklstPosID when that is null, and the result is stored on the
                // planning row.
                zdtSub = new ZephirDataTable(dbConn,
                    "SELECT tv.*,COALESCE(StklstPosID2,StklstPosID) AS StklstPosID,eb.BelegNummer AS aBelegnummer,eb.BelegTyp,k.aFirm1 AS aGeschaeftspartner,eb.dateErstellung,bap.dateLieferfrist\n" +
                    " FROM tmp_verfuegt tv\n" +
                    " JOIN einkaufbeleg eb ON tv.BestellungID=eb.BelegID\n" +
                    " JOIN kunden k ON eb.GeschaeftspartnerID=k.KundenID\n" +
                    " JOIN bestellungartikelpositionen bap ON tv.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\n" +
                    " WHERE tv.RefLagerplanungID=0 AND tv.fpVerfuegt_Soll>0 AND tv.VariantenID IS NOT NULL");
                while (!zdtSub.EOF)
                {
                    dbConn.InsertValues("lagerplanung",
                        new Parameter("fpMenge", zdtSub.GetDecimal("fpVerfuegt_Soll")),
                            new Parameter("WaWiBelegID", zdtSub.GetInt32("BestellungID")),
                            new Parameter("WaWiBelegPosID", zdtSub.GetInt32("BestellungArtikelPositionenID")),
                            new Parameter("VariantenID", zdtSub.GetInt32("VariantenID")),
                            new Parameter("LagerplatzID", zdtSub.GetValue("LagerplatzID")),
                            new Parameter("StklstPosID", zdtSub.GetValue("StklstPosID")),
                            new Parameter("aGeschaeftspartner", zdtSub.GetString("aGeschaeftspartner")),
                            new Parameter("aBelegnummer", Format_Belegnummer(zdtSub)),

                            new Parameter("dateErstellt", zdtSub.GetDateTime("dateErstellung")),
                            new Parameter("dateTermin", zdtSub.GetDateTime("dateLieferfrist")),
                            new Parameter("ePlanungstyp", 2),
                            new Parameter("ePrioritaet", 0),
                            new Parameter("CheckTag2", 2)
                        );

                    zdtSub.Next();
                }

                zdtSub = new ZephirDataTable(dbConn,
                    "SELECT tb.*,COALESCE(StklstPosID2,StklstPosID) AS StklstPosID,eb.BelegNummer AS aBelegnummer,eb.BelegTyp,IFNULL(k.aFirm1,'') AS aGeschaeftspartner,\n" +
                    " eb.dateErstellung,bap.dateLieferfrist,fa.aAuftragNummer,fa.eArt,fa.dateEingesteuert\n" +
                    " FROM tmp_reserviert tb\n" +
                    " LEFT JOIN einkaufbeleg eb ON tb.BestellungID=eb.BelegID\n" +
                    " LEFT JOIN kunden k ON eb.GeschaeftspartnerID=k.KundenID\n" +
                    " LEFT JOIN bestellungartikelpositionen bap ON tb.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\n" +
                    " LEFT JOIN fertigungsauftrag fa ON tb.FertigungsAuftragID=fa.AuftragID\n" +
                    " WHERE tb.RefLagerplanungID=0 AND tb.fpVerfuegt_Soll>0 AND tb.VariantenID IS NOT NULL");
                // Reservations can come from purchase documents or from production orders, hence
                // the LEFT JOINs and the same production-order branch as in the first loop. A
                // missing customer gives an empty partner name through IFNULL.
                while (!zdtSub.EOF)
                {
                    // Geschäftspartnerbelege lagern den Namen aus; bei Fertigungsaufträgen hinterlegen wir die Auftrag-Nummer
                    ZephirDate dateErstellung;
                    ZephirDate dateLieferfrist;
                    string aBelegnummer;
                    object oBestID;
                    object oBestPosID;
                    // makeUpdate stays false for purchase documents, so their entries are always
                    // inserted; iNumUpdates receives the count of rows the update changed.
                    bool makeUpdate = false;
                    int iNumUpdates = 0;

                    if (zdtSub.IsDBNull("dateErstellung")) // Belegart Fertigungsauftrag!
                    {
                        // Same production-order handling as in the first loop; in addition, a
                        // non-zero BestellungID on such an entry switches to updating existing
                        // reserved rows.
                        aBelegnummer = zdtSub.IsDBNull("eArt") ? "" : WindowsControlLibrary.Interfaces.FertigungsauftragArt.GetAuftragArtKürzel(zdtSub.GetInt32("eArt")) + " ";
                        aBelegnummer += zdtSub.GetString("aAuftragNummer");
                        dateErstellung = zdtSub.GetZephirDate("dateEingesteuert");
                        dateLieferfrist = dateErstellung;
                        oBestID = null;
                        oBestPosID = null;
                        makeUpdate = zdtSub.GetNullsafeInt("BestellungID") != 0;  // Man kann nur für einen "historischen" Bestand ein Update machen, d.h. wenn bei einer nicht verfügten Bestellung verfügte Menge übernommen wurde
                    }
                    else
                    {
                        aBelegnummer = null;
                        dateErstellung = zdtSub.GetZephirDate("dateErstellung");
                        dateLieferfrist = zdtSub.GetZephirDate("dateLieferfrist");
                        oBestID = zdtSub.GetInt32("BestellungID");
                        oBestPosID = zdtSub.GetInt32("BestellungArtikelPositionenID");
                    }
                    if (dateErstellung == null) dateErstellung = DateTime.Now;
                    if (dateLieferfrist == null) dateLieferfrist = DateTime.Now;

                    // MinimalTool speichert für ein Teil der Belege die verfügte Menge (Quersummierung über alle Mengen bzw WL), für den anderen Teil die Gesamtmenge aller Mengen
                    // Dazu muß bei den Belegen, die nur die Gesamtmenge speichern, für alle Varianten nach einer Lagerplanung mit den Parametern Typ=Reserviert
                    // gesucht werden und die ev. gefundene Menge aktualisiert werden. Ev. nicht gefundene Eintragungen werden neu angelegt
                    if (makeUpdate) iNumUpdates = dbConn.UpdateValues("lagerplanung", string.Format("MatPosID={0} AND LagerplatzID={1} AND VariantenID={2} AND ePlanungstyp={3}", zdtSub.GetInt32("BestellungID"), zdtSub.GetInt32("LagerplatzID"), zdtSub.GetInt32("VariantenID"), (int)LagerplanungsTyp.Reserviert),
                                               new Parameter("fpMenge", zdtSub.GetDecimal("fpVerfuegt_Soll")),
                                                    new Parameter("CheckTag2", 3));
                    // The update before this matches reserved rows by MatPosID equal to the
                    // BestellungID, plus storage location and variant, and overwrites their
                    // quantity. An insert follows only when no update was tried or it changed zero
                    // rows, so each entry ends as either updated rows or one new row, never both.
                    if (!makeUpdate || iNumUpdates == 0)
                        dbConn.InsertValues("lagerplanung",
                            new Parameter("fpMenge", zdtSub.GetDecimal("fpVerfuegt_Soll")),
                                new Parameter("WaWiBelegID", oBestID),
                                new Parameter("WaWiBelegPosID", oBestPosID),
                                new Parameter("VariantenID", zdtSub.GetInt32("VariantenID")),
                                new Parameter("LagerplatzID", zdtSub.GetValue("LagerplatzID")),

                                new Parameter("aGeschaeftspartner", zdtSub.GetString("aGeschaeftspartner")),
                                new Parameter("aBelegnummer", aBelegnummer == null ? Format_Belegnummer(zdtSub) : aBelegnummer),

                                new Parameter("dateErstellt", dateErstellung),
                                new Parameter("dateTermin", dateLieferfrist),
                                new Parameter("FertigungsAuftragID", zdtSub.IsDBNull("FertigungsAuftragID") ? null : (object)zdtSub.GetInt32("FertigungsAuftragID")),
                                new Parameter("ePlanungstyp", (int)LagerplanungsTyp.Reserviert),
                                new Parameter("ePrioritaet", 0),
                                new Parameter("CheckTag2", 3)
                        );

                    zdtSub.Next();
                }

                // Loan quantities are read from tmp_bestellt a second time, now filtered on
                // fpLeih_Soll, and become planning type 8. An entry with both an ordered and a
                // loan quantity therefore yields two planning rows, types 1 and 8.
                zdtSub = new ZephirDataTable(dbConn,
                    "SELECT tb.*,eb.BelegNummer AS aBelegnummer,eb.BelegTyp,k.aFirm1 AS aGeschaeftspartner,eb.dateErstellung,bap.dateLieferfrist\n" +
                    " FROM tmp_bestellt tb\n" +
                    " JOIN einkaufbeleg eb ON tb.BestellungID=eb.BelegID\n" +
                    " JOIN kunden k ON eb.GeschaeftspartnerID=k.KundenID\n" +
                    " JOIN bestellungartikelpositionen bap ON tb.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\n" +
                    " WHERE tb.RefLagerplanungID=0 AND tb.fpLeih_Soll>0 AND tb.VariantenID IS NOT NULL");
                while (!zdtSub.EOF)
                {
                    dbConn.InsertValues("lagerplanung",
                        new Parameter("fpMenge", zdtSub.GetDecimal("fpLeih_Soll")),
                            new Parameter("WaWiBelegID", zdtSub.GetInt32("BestellungID")),
                            new Parameter("WaWiBelegPosID", zdtSub.GetInt32("BestellungArtikelPositionenID")),
                            new Parameter("VariantenID", zdtSub.GetInt32("VariantenID")),
                            new Parameter("LagerplatzID", zdtSub.GetValue("LagerplatzID")),

                            new Parameter("aGeschaeftspartner", zdtSub.GetString("aGeschaeftspartner")),
                            new Parameter("aBelegnummer", Format_Belegnummer(zdtSub)),

                            new Parameter("dateErstellt", zdtSub.GetDateTime("dateErstellung")),
                            new Parameter("dateTermin", zdtSub.GetDateTime("dateLieferfrist")),
                            new Parameter("ePlanungstyp", 8),
                            new Parameter("ePrioritaet", 0),
                            new Parameter("CheckTag2", 8)
                        );

                    zdtSub.Next();
                }

                // Returns are split by quantity column: fpBestellt_Soll becomes planning type 7
                // here and fpVerfuegt_Soll becomes type 6 in the next loop, so one return entry
                // can produce both rows.
                zdtSub = new ZephirDataTable(dbConn,
                    "SELECT tb.*,COALESCE(StklstPosID2,StklstPosID) AS StklstPosID,eb.BelegNummer AS aBelegnummer,eb.BelegTyp,k.aFirm1 AS aGeschaeftspartner,eb.dateErstellung,bap.dateLieferfrist\n" +
                    " FROM tmp_retoure tb\n" +
                    " JOIN einkaufbeleg eb ON tb.BestellungID=eb.BelegID\n" +
                    " JOIN kunden k ON eb.GeschaeftspartnerID=k.KundenID\n" +
                    " JOIN bestellungartikelpositionen bap ON tb.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\n" +
                    " WHERE tb.RefLagerplanungID=0 AND tb.fpBestellt_Soll>0 AND tb.VariantenID IS NOT NULL");
                while (!zdtSub.EOF)
                {
                    dbConn.InsertValues("lagerplanung",
                        new Parameter("fpMenge", zdtSub.GetDecimal("fpBestellt_Soll")),
                            new Parameter("WaWiBelegID", zdtSub.GetInt32("BestellungID")),
                            new Parameter("WaWiBelegPosID", zdtSub.GetInt32("BestellungArtikelPositionenID")),
                            new Parameter("VariantenID", zdtSub.GetInt32("VariantenID")),
                            new Parameter("LagerplatzID", zdtSub.GetValue("LagerplatzID")),
                            new Parameter("StklstPosID", zdtSub.GetValue("StklstPosID")),
                            new Parameter("aGeschaeftspartner", zdtSub.GetString("aGeschaeftspartner")),
                            new Parameter("aBelegnummer", Format_Belegnummer(zdtSub)),

                            new Parameter("dateErstellt", zdtSub.GetDateTime("dateErstellung")),
                            new Parameter("dateTermin", zdtSub.GetDateTime("dateLieferfrist")),
                            new Parameter("ePlanungstyp", 7),
                            new Parameter("ePrioritaet", 0),
                            new Parameter("CheckTag2", 7)
                        );

                    zdtSub.Next();
                }

                // Same return entries as the loop above, selected this time by a positive
                // allocated quantity.
                zdtSub = new ZephirDataTable(dbConn,
                    "SELECT tb.*,COALESCE(StklstPosID2,StklstPosID) AS StklstPosID,eb.BelegNummer AS aBelegnummer,eb.BelegTyp,k.aFirm1 AS aGeschaeftspartner,eb.dateErstellung,bap.dateLieferfrist\n" +
                    " FROM tmp_retoure tb\n" +
                    " JOIN einkaufbeleg eb ON tb.BestellungID=eb.BelegID\n" +
                    " JOIN kunden k ON eb.GeschaeftspartnerID=k.KundenID\n" +
                    " JOIN bestellungartikelpositionen bap ON tb.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID\n" +
                    " WHERE tb.RefLagerplanungID=0 AND tb.fpVerfuegt_Soll>0 AND tb.VariantenID IS NOT NULL");
                while (!zdtSub.EOF)
                {
                    dbConn.InsertValues("lagerplanung",
                        new Parameter("fpMenge", zdtSub.GetDecimal("fpVerfuegt_Soll")),
                            new Parameter("WaWiBelegID", zdtSub.GetInt32("BestellungID")),
                            new Parameter("WaWiBelegPosID", zdtSub.GetInt32("BestellungArtikelPositionenID")),
                            new Parameter("VariantenID", zdtSub.GetInt32("VariantenID")),
                            new Parameter("LagerplatzID", zdtSub.GetValue("LagerplatzID")),
                            new Parameter("StklstPosID", zdtSub.GetValue("StklstPosID")),
                            new Parameter("aGeschaeftspartner", zdtSub.GetString("aGeschaeftspartner")),
                            new Parameter("aBelegnummer", Format_Belegnummer(zdtSub)),

                            new Parameter("dateErstellt", zdtSub.GetDateTime("dateErstellung")),
                            new Parameter("dateTermin", zdtSub.GetDateTime("dateLieferfrist")),
                            new Parameter("ePlanungstyp", 6),
                            new Parameter("ePrioritaet", 0),
                            new Parameter("CheckTag2", 6)
                        );

                    zdtSub.Next();
                }

                // *** Lückenfüller löschen
                dbConn.nonquery("DELETE FROM lagerplanung WHERE CheckTag=0 AND CheckTag2=0");
                // The first delete removes rows that neither the earlier check (CheckTag) nor this
                // run (CheckTag2) marked. This second delete is stricter for types 2 and 3: such
                // rows are removed whenever this run did not mark them, even if CheckTag is set.
                // Every row inserted above carries a non-zero CheckTag2 and so survives both
                // deletes.
                dbConn.nonquery("DELETE FROM lagerplanung WHERE ePlanungsTyp IN (2,3) AND CheckTag2=0");
            }
            catch (Exception)
            {
                throw;
            }
            // First() rewinds zdtLVDiff so the loop covers every row no matter where its cursor
            // stands.
            zdtLVDiff.First();
            while (!zdtLVDiff.EOF)
            {
                // Next() has to run before continue, otherwise the loop would stay on the same row
                // forever.
                if (zdtLVDiff.IsDBNull("LagerplatzID") || zdtLVDiff.GetInt32("LagerplatzID") == 0)
                {
                    // lagervariante wird bewegt abgeglichen. Mengen auf null geht nur hier. Außerdem ist das "kein" Lagerplatz
                    zdtLVDiff.Next();
                    continue;
                }
                // Ab jetzt immer die Variablen verwenden - nicht mehr die aus dem Resultset!!!
                ParameterArray paLV = new ParameterArray(
                        new Parameter("fpBestellt", zdtLVDiff.GetNullsafeDecimal("fpBestellt_Soll")),
                        new Parameter("fpVerfuegt", zdtLVDiff.GetNullsafeDecimal("fpVerfuegt_Soll")),
                        new Parameter("fpInProduktion", zdtLVDiff.GetNullsafeDecimal("fpInProduktion_Soll")),
                        new Parameter("fpReserviert", zdtLVDiff.GetNullsafeDecimal("fpReserviert_Soll") == decimal.Zero ? null : (object)zdtLVDiff.GetValue("fpReserviert_Soll")),
                        new Parameter("fpRetoureEK", zdtLVDiff.GetNullsafeDecimal("fpRetoureEK_Soll") == decimal.Zero ? null : (object)zdtLVDiff.GetValue("fpRetoureEK_Soll")),
                        new Parameter("fpRetoureVK", zdtLVDiff.GetNullsafeDecimal("fpRetoureVK_Soll") == decimal.Zero ? null : (object)zdtLVDiff.GetValue("fpRetoureVK_Soll")));
                // Ordered, allocated and in-production quantities are written as read through
                // GetNullsafeDecimal. Reserved and both return quantities are written as NULL when
                // they read as zero: fpReserviert_Soll 0 stores NULL, 5 stores 5. A null
                // LagervarianteID means no lagervariante exists yet for this location and variant,
                // so a full row is inserted.
                if (zdtLVDiff.IsDBNull("LagervarianteID"))
                {
                    // New rows start with zero minimum, norm, maximum and actual stock, an empty
                    // remark and not locked; bInventur starts at 0 and is set again by the final
                    // statement.
                    paLV.AddRange(
                            new Parameter("LagerplatzID", zdtLVDiff.GetValue("LagerplatzID")),
                            new Parameter("VariantenID", zdtLVDiff.GetInt32("VariantenID")),
                            new Parameter("fpMinBestand", 0),
                            new Parameter("fpNormBestand", 0),
                            new Parameter("fpMaxBestand", 0),
                            new Parameter("fpBestand", 0),
                            new Parameter("aBemerkung", ""),
                            new Parameter("bInventur", 0), // bewusst hier schon die Korrektur machen
                            new Parameter("bGesperrt", 0)
                        );
                    dbConn.InsertValues("lagervariante", paLV.ToArray());
                }
                else
                {
                    // Existing rows receive only the six quantity columns, so stock levels, limits
                    // and flags stay as they are.
                    dbConn.UpdateValues("lagervariante", "LagervarianteID=" + zdtLVDiff.GetInt32("LagervarianteID"), paLV.ToArray());
                }
                zdtLVDiff.Next();
            }
            // bInventur noch aktualisieren
            dbConn.nonquery("UPDATE lagervariante lv, inventurvariante iv, inventur i\n SET lv.bInventur=IF(i.eStatus=1,1,0)\n WHERE lv.VariantenID=iv.VariantenID AND iv.InventurID=i.InventurID");
            // The statement before this sets bInventur to 1 for each variant linked to an
            // inventory with eStatus 1 and to 0 for variants linked only to inventories in another
            // status. Variants with no inventurvariante row keep their value. The method returns
            // true on every path that completes, and exceptions are not handled within it.
            return true;
        }
        #endregion
    }
}
