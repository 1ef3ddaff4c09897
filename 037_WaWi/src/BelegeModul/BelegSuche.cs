/*
 * Builds MySQL-style SQL text for searching purchase and sales documents (Belege) and for
 * following links between a document and the documents before or after it. The static class
 * BelegSuche holds the query builders. The four-argument project search and the two public search
 * overloads all end in the overload that takes artikelid. That overload assembles filters, joins
 * and a search-field condition into one or more SELECTs over EinkaufBeleg and joins them with
 * UNION. The other methods either return query text or run a query at once on
 * User.Current.Datenbankverbindung. Suchart is the set of search-field choices that picks which
 * columns the search term is matched against.
 */
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Linq;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using GeschäftspartnerModul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using BelegeModul;
using WaWi.Belege;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using BelegTypStatic = WindowsControlLibrary.Belege.BelegTyp;


namespace WaWi.Belege.Allgemein
{
    using Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner;
    using Ansprechpartner = WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner;

    #region Suchfunktionen
    /// <summary>
    /// Summary description for BelegSuche.
    /// </summary>
    public sealed class BelegSuche
    {
        /// <summary>
        /// The private constructor stops instances from being created, since every member of the
        /// class is static.
        /// </summary>
        private BelegSuche()
        {
        }

        /// <summary>
        /// Suche von Projektbelegen (ohne GUI-Antriggerung)
        /// </summary>
        public static string ProjektBelegeLaden(int projektID, ZephirDate von, ZephirDate bis)
        {
            // Project search with no text filter and no partner, contact or editor filter. It
            // covers both purchase and sales and includes archived, booked and completed
            // documents. It searches all fields over every document type (belegTyp 0) without the
            // LEF joins, so only the project and date range narrow the result.
            return BelegeLaden("", null, null, null, projektID, von, bis, WaWiBereich.EinkaufUndVerkauf, true, true, true, Suchart.AlleFelder, 0, null, LEFsuchmodus.KeineLEF);
        }

        /// <summary>
        /// Funktion zur Erstellung einer SQL-Abfrage für die eingegebenen
        /// Bestellungen.
        /// </summary>
        /// <param name="search">Suchbegriff.</param>
        /// <returns></returns>
        public static string BelegeLaden(string search, IBeleg überführungsZielbeleg, Geschäftspartner geschäftspartner, Benutzerverwaltung.User bearbeiter, int projektID,
                                         ZephirDate dateVon, ZephirDate dateBis, WaWiBereich bereich, bool archivierte, bool gebuchte, bool komplette, Suchart suchArt, BelegTyp belegTyp, Ansprechpartner ansprechpartner
            , LEFsuchmodus lefSuchmodus)
        {
            // Passes artikelid 0, which switches the article filter off, and
            // auchLieferantenartikel false to the full builder.
            return BelegeLaden(search, überführungsZielbeleg, geschäftspartner, bearbeiter, projektID, dateVon, dateBis, bereich, archivierte, gebuchte, komplette, suchArt, belegTyp, ansprechpartner, 0, false, lefSuchmodus);

        }

        /// <summary>
        /// Belegsuche des Suchpanels: wie oben; nurAbgeschlossene zeigt nur Belege mit abgeschlossenem Vorgang.
        /// Export-Suchmodus, Preisanfragen-Reiter und der letzte Schalter schränken die Abfrage nicht weiter ein.
        /// </summary>
        public static string BelegeLaden(string search, IBeleg überführungsZielbeleg, Geschäftspartner geschäftspartner, Benutzerverwaltung.User bearbeiter, int projektID,
                                         ZephirDate dateVon, ZephirDate dateBis, WaWiBereich bereich, bool archivierte, bool gebuchte, bool nurAbgeschlossene, bool komplette, Suchart suchArt, BelegTyp belegTyp, Ansprechpartner ansprechpartner
            , LEFsuchmodus lefSuchmodus, XMLsuchmodus xmlSuchmodus, bool preisanfragen, bool auchLieferantenartikel)
        {
            // Passing gebuchte || nurAbgeschlossene keeps the inner bGebucht=0 filter off when
            // only closed documents are wanted.
            string query = BelegeLaden(search, überführungsZielbeleg, geschäftspartner, bearbeiter, projektID, dateVon, dateBis, bereich, archivierte, gebuchte || nurAbgeschlossene, komplette, suchArt, belegTyp, ansprechpartner, 0, auchLieferantenartikel, lefSuchmodus);
            // The inner query is wrapped as a derived table so the closed-only filter applies to
            // the whole UNION result, not to each UNION part separately.
            if (nurAbgeschlossene)
                query = "SELECT * FROM (" + query + ") nurAbgeschlossene WHERE nurAbgeschlossene.bVorgangabgeschlossen=1";
            return query;
        }

        /// <summary>
        /// Builds the search SQL. The outer loop yields one or two query blocks that are joined by
        /// UNION. Inside each block, the LEF loop yields one or two SELECTs, again joined by UNION.
        /// Every SELECT shares the same WHERE filters and search condition and differs only in its
        /// joins. The column list depends only on belegTyp, which stays fixed across all passes, so
        /// every UNION part has the same columns.
        /// </summary>
        public static string BelegeLaden(string search, IBeleg überführungsZielbeleg, Geschäftspartner geschäftspartner, Benutzerverwaltung.User bearbeiter, int projektID,
                                         ZephirDate dateVon, ZephirDate dateBis, WaWiBereich bereich, bool archivierte, bool gebuchte, bool komplette, Suchart suchArt, BelegTyp belegTyp, Ansprechpartner ansprechpartner, int artikelid, bool auchLieferantenartikel
            , LEFsuchmodus lefSuchmodus)
        {
            string query = "";

            // Runs two passes when projektID > 0 and one otherwise. Pass 0 matches project
            // positions held directly on the document. Pass 1 matches documents whose purchase
            // positions point at project order positions.
            for (int j = projektID > 0 ? 2 : 1, t = 0; t < j; t++)
            {
                string joinBestellungArtikelPositionenProjektID = "";
                string btyp = "";
                // belegTyp 0 means any type; "1=1" keeps the WHERE clause valid, because the first
                // placeholder after "where" must never be empty.
                btyp = belegTyp == 0 ? "1=1" :
                        "belegTyp=" + (int)belegTyp;

                bool hatBestellungenAufgerufen = false;

                // When the search is for a transfer target, the allowed types are narrowed to that
                // target's predecessor types. For example, with belegTyp 0 and predecessors 3 and
                // 5, the loop builds "1=1 and(belegTyp=3 or belegTyp=5 or ".
                if (überführungsZielbeleg != null)
                {
                    btyp += " and(";
                    foreach (BelegTyp zcbt in überführungsZielbeleg.VorgängerBelegTypen())
                    {
                        btyp += "belegTyp=" + (int)zcbt + " or ";
                    }
                    // Cuts the trailing "or " left by the loop, so the example above ends as "1=1
                    // and(belegTyp=3 or belegTyp=5 )".
                    btyp = btyp.Substring(0, btyp.Length - 3);
                    btyp += ")";
                }

                // These optional filters are empty strings when their object is null. The target
                // document itself is excluded so it cannot be offered as its own source.
                string fbid = überführungsZielbeleg == null ? "" : " and p.belegID!=" + überführungsZielbeleg.ID;
                string gpID = geschäftspartner == null ? "" : " and p.GeschaeftspartnerID=" + geschäftspartner.ID;
                string anspid = ansprechpartner == null ? "" : " and p.AnspID=" + ansprechpartner.ID;
                string bearbeiterid = bearbeiter == null ? "" : " and p.BearbeiterID=" + bearbeiter.ID;
                string date = "";
                // Both date bounds are inclusive, and either may be null to leave that end open.
                if (dateVon != null)
                {
                    date = date + " and dateAusgang>=" + DbTools.DateToDBValue(dateVon.Date);
                }
                if (dateBis != null)
                {
                    date = date + " and dateAusgang<=" + DbTools.DateToDBValue(dateBis.Date);
                }
                string brsform = "";
                // The purchase/sales split tests one bit of BelegTyp: set for Einkauf, clear for
                // Verkauf. Any other bereich value, and any search with a transfer target, adds no
                // split.
                if (überführungsZielbeleg == null)
                {
                    if (bereich == WaWiBereich.Einkauf)
                    {
                        brsform = " and (BelegTyp&" + 1073741824 + ")!=0";
                    }
                    else if (bereich == WaWiBereich.Verkauf)
                    {
                        brsform = " and (BelegTyp&" + 1073741824 + ")=0";
                    }
                }

                // Only a valid project ID adds the join that filters positions by projektID. Both
                // branches use the alias bap, so later steps must not join bap again.
                if (DatensatzToolkit.IsValidID(projektID))
                {
                    if (t == 0)
                    {
                        // Pass 0 joins the document's own order positions carrying the project.
                        joinBestellungArtikelPositionenProjektID = "join bestellungartikelpositionen bap on bap.BestellungID=p.BelegID and bap.projektID=" + projektID;
                        hatBestellungenAufgerufen = true;
                    }
                    else
                    {
                        // Pass 1 goes from the document's purchase positions through their
                        // order-position link to order positions carrying the project.
                        joinBestellungArtikelPositionenProjektID = "join einkaufartikelpositionen eap on eap.BelegID=p.BelegID join bestellungartikelpositionen bap on bap.bestellungartikelpositionenID=eap.bestellungartikelpositionenID and bap.projektID=" + projektID;
                        hatBestellungenAufgerufen = true;
                    }
                }
                else
                {
                    // A single space keeps the join slot filled when no project filter applies.
                    joinBestellungArtikelPositionenProjektID = " ";
                }

                // The article filter reuses the bap join from the project step when there is one.
                // The "AND (...)" text is appended to the ON clause of that last join. Any
                // artikelid of 0 or less disables the filter.
                if (artikelid > 0)
                {
                    // Adds the bap join only if the project step did not already add it, because a
                    // second bap alias would make the SQL invalid.
                    if (!hatBestellungenAufgerufen)
                    {
                        joinBestellungArtikelPositionenProjektID += " JOIN BestellungArtikelPositionen bap ON bap.BestellungID=p.BelegID";
                    }
                    joinBestellungArtikelPositionenProjektID += " AND (bap.artikelid = " + artikelid;
                    if (auchLieferantenartikel)
                    {
                        joinBestellungArtikelPositionenProjektID += " OR bap.lieferantenartikelstammid IN " +
                            " (SELECT lieferantenartikelstammid FROM lieferantenartikelstamm WHERE variantenid = " +
                            artikelid + ")";
                    }
                    joinBestellungArtikelPositionenProjektID += ") ";
                    hatBestellungenAufgerufen = true;
                }
                string leff = "";

                // Mode LEFuaAaBs needs two SELECTs: one reaching LEF assignments through the
                // production-order link and one reaching them directly on the position. Every
                // other mode runs once.
                for (int j1 = lefSuchmodus == LEFsuchmodus.LEFuaAaBs ? 2 : 1, t1 = 0; t1 < j1; t1++)
                {
                    string leftbapJoin = "";
                    string leftbapJoin2 = "";
                    if (t1 == 1)
                    {
                        leff += " UNION "; // fa
                    }
                    
                    // As above, bap is joined here only when neither the project nor the article
                    // step has joined it. An inner join is used for LEFuaAaBs and a left join for
                    // LEFfaLagerEw.
                    if (!hatBestellungenAufgerufen)
                    {
                        if (lefSuchmodus == LEFsuchmodus.LEFuaAaBs)
                        {
                            leftbapJoin = " JOIN BestellungArtikelPositionen bap ON bap.BestellungID=p.BelegID";
                        }
                        else if (lefSuchmodus == LEFsuchmodus.LEFfaLagerEw)
                        {
                            leftbapJoin = " left JOIN BestellungArtikelPositionen bap ON bap.BestellungID=p.BelegID";
                        }
                    }
                    // LEFfaLagerEw left-joins both LEF paths and then, through leftbapJoin2, keeps
                    // only rows where both lefzuordnung lookups found nothing. The result is
                    // documents with positions that have no LEF assignment at all.
                    if (lefSuchmodus == LEFsuchmodus.LEFfaLagerEw)
                    {
                        // This condition is placed in the WHERE part ({7}), while the joins go
                        // into the FROM part ({9}).
                        leftbapJoin += " \r\n                        left JOIN feauftragbelegzuordnung fz ON fz.bestellungartikelpositionenid=bap.bestellungartikelpositionenid\r\n                        left JOIN lefzuordnung lefz ON fz.feauftragid=lefz.faid\r\n                        left JOIN lefzuordnung lefz2 ON bap.bestellungartikelpositionenid = lefz2.bestellungartikelpositionid "; leftbapJoin2 = "and lefz.lefzuordnungid is null and lefz2.lefzuordnungid is null";
                    }
                    else if (lefSuchmodus == LEFsuchmodus.LEFuaAaBs)
                    {
                        // Pass 0 reaches lefzuordnung through feauftragbelegzuordnung by
                        // production-order ID. Pass 1 matches lefzuordnung on the order position
                        // itself. Both use the alias lefz, which is why they must be separate
                        // SELECTs.
                        if (t1 == 0)
                            leftbapJoin +=
                            " \r\n                            JOIN feauftragbelegzuordnung fz ON fz.bestellungartikelpositionenid=bap.bestellungartikelpositionenid\r\n                            JOIN lefzuordnung lefz ON fz.feauftragid=lefz.faid "; // ua u. aa
                        else
                            leftbapJoin +=
                            " \r\n                            join lefzuordnung lefz ON bap.bestellungartikelpositionenid = lefz.bestellungartikelpositionid "; // bs
                    }
                    // The first half of the column list. It is split so the offer-only columns can
                    // be inserted in the middle.
                    leff += string.Format(@"select p.BelegTyp,p.BelegNummer,p.dateAusgang,p.aLieferantenBez,p.Kundennummer,p.Belegnummer2,p.fpGesamtwert,p.eBruttoNetto,concat(pe.aVname,' ',pe.aName)as bearbeiter,p.positionen,pr.aBezeichnung as projektbezeichnung,p.aObjektBez,p.aNotizen,z.aBezeichnung as zahlungsbedingung,p.dateFaellig,p.dateBestFaellig,v.aNummer as VertragNummer,p.bBestaetigt,",
                                         belegTyp);
                    // Offer columns appear for offer searches and for all-type searches. The
                    // matching join is added at 212 under the same condition.
                    if (belegTyp == BelegTypStatic.Angebot || belegTyp == 0)
                        leff += " anga.aBez as AngebotAblehnungsgrund, p.Chance, ";
                    leff += string.Format(@"p.dateFaellig2,p.fpSteuerBetrag,p.bWareErhalten,p.bRechnungErhalten,p.bVorgangabgeschlossen,p.bLieferfertig,p.bLieferfertigIndirekt,p.bGebucht,p.BelegID,p.GeschaeftspartnerID,p.eTypSchluessel,p.AnspID,p.eUBLXMLExportstatus,p.bBezahlt,p.fpBezahlt,IF(p.eBruttoNetto=1,p.fpGesamtwert,p.fpGesamtwert+p.fpSteuerBetrag) AS BetragBrutto,v1.aName AS Vertreter1,v2.aName AS Vertreter2,concat(bt.aVName,' ',bt.aName) AS Betreuer from EinkaufBeleg p
					
					left join user pe on pe.UserID=p.BearbeiterID
					left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID
					left join projekte pr on pr.ProjektID=p.DefaultProjektID
                    join anschrift an on an.AnschriftID=p.AnschriftID
					left join vertraege v on v.hauptbelegID=p.BelegID
					left join vertreter v1 on v1.VertreterID=p.DefaultVertreterID1
					left join vertreter v2 on v2.VertreterID=p.DefaultVertreterID2
					left join personal bt on bt.PersID=p.BetreuerID ",
                                         belegTyp);
                    // Left join, so documents without a rejection reason still appear, with a null
                    // reason.
                    if (belegTyp == BelegTypStatic.Angebot || belegTyp == 0)
                        leff += " left join AngebotAblehnungsgrund anga on anga.AngebotAblehnungsgrundID=p.AngebotAblehnungsgrundID ";
                    // Joins are emitted before "where" in the order project/article joins ({8}),
                    // then LEF joins ({9}). The filters follow in argument order {0} to {7}. Each
                    // filter except btyp starts with " and", so empty ones simply drop out.
                    leff += string.Format(@"{8} {9} where {0} {1} {2} {3} {4} {5} {6} {7}", btyp, brsform, gpID, anspid,
                                          fbid, date, bearbeiterid, leftbapJoin2, joinBestellungArtikelPositionenProjektID, leftbapJoin);


                    // Documents of type Int and Einkauf are hidden unless that exact type is being
                    // searched. With belegTyp 0, both are always excluded.
                    if (belegTyp != BelegTypStatic.Int)
                    {
                        leff += " and belegtyp!=" + (int)(BelegTypStatic.Int) + " ";
                    }
                    if (belegTyp != BelegTypStatic.Einkauf)
                    {
                        leff += " and belegtyp!=" + (int)(BelegTypStatic.Einkauf) + " ";
                    }
                    if (!archivierte)
                    {
                        leff += " and bArchiv=0";
                    }
                    // With komplette false, completed documents are filtered out. How they are
                    // filtered depends on the transfer target's type.
                    if (!komplette)
                    {
                        // A target that is not a main document and is not one of the listed
                        // delivery or goods types only accepts open sources. It also needs the
                        // sources whose invoice flag is still 0 for invoice targets, or whose
                        // goods flag is still 0 otherwise.
                        if (überführungsZielbeleg != null && !BelegTypen.IsHauptbeleg(überführungsZielbeleg.BelegTyp))
                        {
                            if (überführungsZielbeleg.BelegTyp != BelegTypStatic.Lieferschein
                                && überführungsZielbeleg.BelegTyp != BelegTypStatic.WareEinkauf
                                && überführungsZielbeleg.BelegTyp != BelegTypStatic.WareEinkaufAn
                                && überführungsZielbeleg.BelegTyp != BelegTypStatic.Wareneingang
                                && überführungsZielbeleg.BelegTyp != BelegTypStatic.WareVerkauf
                                && überführungsZielbeleg.BelegTyp != BelegTypStatic.WareVerkaufAn)
                            {
                                leff += " and (bVorgangAbgeschlossen=0)";

                                if (BelegTypen.IsRechnungsbeleg(überführungsZielbeleg.BelegTyp))
                                {
                                    leff += " and bRechnungErhalten=0";
                                }
                                else
                                {
                                    leff += " and bWareErhalten=0";
                                }
                            }
                            else
                            {
                                // Delivery and goods targets accept a source as long as either its
                                // goods or its invoice is still outstanding, regardless of the
                                // process-closed flag.
                                leff += " and (bRechnungErhalten=0 or bWareErhalten=0)";
                            }
                        }
                        else
                        {
                            // Without a target, or with a main-document target, only documents
                            // whose process is still open are kept.
                            leff += " and (bVorgangAbgeschlossen=0)";
                        }
                    }
                    // gebuchte false hides booked documents.
                    if (!gebuchte)
                    {
                        leff += " and bGebucht=0";
                    }
                    // The search condition is always appended after this " and". Every Suchart
                    // branch must therefore produce a condition, or throw.
                    leff += " and ";

                    // Each Suchart maps to a fixed column list passed to
                    // SucheToolkit.GetSuchString with the raw search text. AlleFelder covers the
                    // number, partner, address, note, object and contract columns.
                    if (suchArt == Suchart.AlleFelder)
                    {
                        leff += SucheToolkit.GetSuchString(new string[] { "p.Kundennummer", "p.aLieferantenBez", "an.aStrasse", "an.aOrt", "an.aPLZ", "p.BelegNummer", "p.BelegNummer2", "p.aNotizen", "p.aObjektBez", "v.aNummer" }, search);
                    }
                    else if (suchArt == Suchart.Lieferort)
                    {
                        leff += SucheToolkit.GetSuchString(new string[] { "an.aStrasse", "an.aOrt", "an.aPLZ" }, search);
                    }
                    else if (suchArt == Suchart.Nummer)
                    {
                        leff += SucheToolkit.GetSuchString(new string[] { "p.BelegNummer" }, search);
                    }
                    else if (suchArt == Suchart.Nummer2)
                    {
                        leff += SucheToolkit.GetSuchString(new string[] { "p.BelegNummer2" }, search);
                    }
                    else if (suchArt == Suchart.Bemerkung)
                    {
                        leff += SucheToolkit.GetSuchString(new string[] { "p.aNotizen" }, search);
                    }
                    else if (suchArt == Suchart.Objekt)
                    {
                        leff += SucheToolkit.GetSuchString(new string[] { "p.aObjektBez" }, search);
                    }
                    else if (suchArt == Suchart.FirmBez)
                    {
                        leff += SucheToolkit.GetSuchString(new string[] { "p.aLieferantenBez" }, search);
                    }
                    else if (suchArt == Suchart.Kundennummer)
                    {
                        leff += SucheToolkit.GetSuchString(new string[] { "p.Kundennummer" }, search);
                    }
                    else if (suchArt == Suchart.Vertrag)
                    {
                        // "*" on contract search becomes LIKE '%'. Because LIKE on NULL is not
                        // true, this keeps only documents that have a contract row from the left
                        // join.
                        if (search == "*")
                        {
                            leff += "(v.aNummer like '%') ";
                        }
                        else
                        {
                            leff += SucheToolkit.GetSuchString(new string[] { "v.aNummer" }, search);
                        }
                    }
                    else throw new System.ApplicationException(Sprachtools.Translate("Diese Suchoption wird noch nicht unterstützt"));

                    // Project and LEF joins attach position rows, which repeats a document once
                    // per matching position. Grouping by belegID folds them back to one row per
                    // document.
                    if (DatensatzToolkit.IsValidID(projektID) || lefSuchmodus != LEFsuchmodus.KeineLEF)
                    {
                        leff += " group by p.belegID ";
                    }
                }
                // The first outer pass sets the query. A second pass is appended with UNION, which
                // also removes documents found by both project paths.
                if (query == "")
                {
                    query = leff;
                }
                else
                {
                    query = query + " UNION " + leff;
                }
            }
            return query;
        }

        public static string HauptBelegeQuery(int folgebelegID)
        {
            // Finds the main documents behind a follow-up document. The query starts from the
            // follow-up's purchase positions, follows each to its order position, and reaches that
            // position's order document b. GROUP BY bap.bestellungID returns one row per main
            // document, even when several positions point to it. The user table name comes from
            // User.Current.table.
            string query1 = "SELECT b.*, pr.aBezeichnung AS projektbezeichnung, " +
                                " CONCAT(u.aVname,' ',u.aName) AS bearbeiter, CONCAT(an.aVname,' ',an.aName) AS ansp, z.aBezeichnung AS zahlungsbedingung, v.aNummer AS VertragNummer," +
                                " IF(b.eBruttoNetto=1,b.fpGesamtwert,b.fpGesamtwert+b.fpSteuerBetrag) AS BetragBrutto, v1.aName AS Vertreter1, v2.aName AS Vertreter2, CONCAT(bt.aVName,' ',bt.aName) AS Betreuer" +
                            " FROM EinkaufArtikelPositionen eap " +
                                " JOIN EinkaufBeleg p ON p.belegID=" + folgebelegID + " AND p.belegID=eap.belegID" +
                                " JOIN BestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID" +
                                " JOIN Einkaufbeleg b ON b.BelegID=bap.BestellungID" +
                                " LEFT JOIN " + User.Current.table + " u ON u.UserID=b.BearbeiterID" +
                            " LEFT JOIN Ansprechpartner an ON an.AnspID=b.AnspID" +
                                " LEFT JOIN Zahlungsbedingungen z ON z.zbedID=b.zahlungsbedID" +
                                " LEFT JOIN Projekte pr ON pr.ProjektID=b.DefaultProjektID" +
                                " LEFT JOIN Vertraege v ON v.hauptbelegID=b.BelegID" +
                                " LEFT JOIN vertreter v1 ON v1.VertreterID=b.DefaultVertreterID1 LEFT JOIN vertreter v2 ON v2.VertreterID=b.DefaultVertreterID2 LEFT JOIN personal bt ON bt.PersID=b.BetreuerID" +
                            " GROUP BY bap.bestellungID";
            return query1;
        }

        /// <summary>
        /// Wenn ein (Auftrag oder Bestellung) gefunden werden soll
        /// </summary>
        /// <param name="hauptbelegID"></param>
        /// <returns></returns>
        public static string AuftragOderBestellungQuery(int hauptbelegID)
        {
            // Loads one document by ID with nearly the same column set as the search result. It
            // has no WHERE filters beyond the ID, so archived, booked or completed documents are
            // returned too.
            string query = "SELECT b.BelegTyp,b.BelegNummer,b.dateAusgang,b.aLieferantenBez,b.Kundennummer,b.Belegnummer2,b.fpGesamtwert,b.eBruttoNetto,CONCAT(u.aVname,' ',u.aName)AS bearbeiter,b.positionen,pr.aBezeichnung AS projektbezeichnung,b.aObjektBez,b.aNotizen,b.bBestaetigt,z.aBezeichnung AS zahlungsbedingung,b.dateFaellig,b.dateBestFaellig,v.aNummer AS VertragNummer,b.dateFaellig2,b.fpSteuerBetrag,b.bWareErhalten,b.bRechnungErhalten,b.bVorgangabgeschlossen,b.bLieferfertig,b.bLieferfertigIndirekt,b.bGebucht,b.BelegID,b.GeschaeftspartnerID,b.AnspID,b.eUBLXMLExportstatus,b.bBezahlt,b.fpBezahlt,IF(b.eBruttoNetto=1,b.fpGesamtwert,b.fpGesamtwert+b.fpSteuerBetrag) AS BetragBrutto,v1.aName AS Vertreter1,v2.aName AS Vertreter2,CONCAT(bt.aVName,' ',bt.aName) AS Betreuer FROM EinkaufBeleg b JOIN anschrift an ON an.AnschriftID=b.AnschriftID LEFT JOIN " + User.Current.table + " u ON u.UserID=b.BearbeiterID LEFT JOIN Zahlungsbedingungen z ON z.zbedID=b.zahlungsbedID LEFT JOIN projekte pr ON pr.ProjektID=b.DefaultProjektID LEFT JOIN vertraege v ON v.hauptbelegID=b.BelegID LEFT JOIN vertreter v1 ON v1.VertreterID=b.DefaultVertreterID1 LEFT JOIN vertreter v2 ON v2.VertreterID=b.DefaultVertreterID2 LEFT JOIN personal bt ON bt.PersID=b.BetreuerID WHERE b.belegid =" + hauptbelegID;
            return query;
        }

        /// <summary>
        /// Holt die IDs der Folgebelege zu einem angegebenen Hauptbeleg
        /// </summary>
        /// <param name="hauptbelegID"></param>
        /// <param name="belegTyp"></param>
        /// <returns></returns>
        public static List<int> LoadFolgeBelegeIDsZuHauptbeleg(int hauptbelegID, BelegTyp belegTyp)
        {
            List<int> res = new List<int>();
            // DISTINCT keeps each follow-up document once, even when several of its positions
            // reference positions of the main document.
            string sql = "SELECT DISTINCT b.belegID FROM einkaufbeleg b JOIN einkaufartikelpositionen eap ON eap.belegid=b.belegid AND b.belegtyp JOIN bestellungartikelpositionen bap ON eap.bestellungartikelpositionenid=bap.bestellungartikelpositionenid AND bap.bestellungid=" + hauptbelegID;
            // belegTyp 0 returns follow-up documents of every type.
            if (belegTyp != 0)
            {
                sql += " AND b.belegtyp=" + (int)belegTyp;
            }
            // The reader is disposed by the using block, including when reading throws. The IDs
            // come back in the order the database returns them, since there is no ORDER BY.
            using (IDataReaderEx rdr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (rdr.Read())
                {
                    res.Add(rdr.GetInt32("belegID"));
                }
            }

            return res;
        }

        /// <summary>
        /// Wenn Folgebelege (die einen bestimmten Auftrag als Vorgänger haben) gefunden werden sollen
        /// </summary>
        /// <param name="bestellungID"></param>
        /// <returns></returns>
        public static string FolgeBelegeQuery(int bestellungID, bool komplette, string condition)
        {
            // The same column list and joins are reused in all four UNION parts, so their columns
            // line up.
            string fields = "b.BelegTyp, b.BelegNummer, b.dateAusgang, b.aLieferantenBez, b.Kundennummer, b.BelegNummer2, b.fpGesamtwert, b.eBruttoNetto, concat(u.aVname, ' ', u.aName) AS Bearbeiter,concat(an.aVname, ' ', an.aName) as Ansp, b.Positionen, pr.aBezeichnung AS Projektbezeichnung, b.aObjektBez, b.aNotizen, b.bBestaetigt, z.aBezeichnung AS Zahlungsbedingung, b.dateFaellig, b.dateBestFaellig, v.aNummer AS VertragNummer, b.BelegID, b.dateFaellig2, b.bWareErhalten, b.bRechnungErhalten, b.fpSteuerbetrag, b.bVorgangAbgeschlossen, b.bLieferfertig, b.bLieferfertigIndirekt, b.eTypSchluessel, b.eUBLXMLExportstatus, b.bBezahlt, b.fpBezahlt, IF(b.eBruttoNetto=1, b.fpGesamtwert, b.fpGesamtwert+b.fpSteuerBetrag) AS BetragBrutto, v1.aName AS Vertreter1, v2.aName AS Vertreter2, concat(bt.aVName, ' ', bt.aName) AS Betreuer ";
            string kompLicht;
            if (komplette)
                kompLicht = "";
            else  // nur unabgeschlossene
                kompLicht = " AND bVorgangabgeschlossen=0";
            // condition is raw SQL. It is appended with AND to every UNION part, like the
            // completeness filter, because each SELECT has its own WHERE.
            if (!String.IsNullOrEmpty(condition))
                kompLicht += " AND " + condition;

            string joins = "LEFT JOIN vertraege v ON v.hauptbelegID=b.BelegID LEFT JOIN " + User.Current.table + " u ON u.UserID=b.BearbeiterID LEFT JOIN Zahlungsbedingungen z ON z.zbedID=b.zahlungsbedID LEFT JOIN projekte pr ON pr.ProjektID=b.DefaultProjektID LEFT JOIN ansprechpartner an ON an.AnspID=b.AnspID LEFT JOIN vertreter v1 ON v1.VertreterID=b.DefaultVertreterID1 LEFT JOIN vertreter v2 ON v2.VertreterID=b.DefaultVertreterID2 LEFT JOIN personal bt ON bt.PersID=b.BetreuerID ";
            // Part 1: purchase documents whose positions point at positions of document
            // bestellungID.
            string query1 = string.Format("SELECT {0}FROM EinkaufBeleg b JOIN EinkaufArtikelpositionen e ON e.BelegID=b.BelegID JOIN BestellungArtikelPositionen p ON p.BestellungArtikelPositionenID=e.BestellungArtikelPositionenID {1}WHERE p.bestellungID={2}", fields, joins, bestellungID);
            query1 += kompLicht + " UNION ";
            // Part 2: order-side documents whose positions name a position of bestellungID as
            // their predecessor.
            query1 += string.Format("SELECT {0}FROM EinkaufBeleg b JOIN BestellungArtikelPositionen e ON e.BestellungID=b.BelegID JOIN BestellungArtikelPositionen p ON p.BestellungArtikelPositionenID=e.VorgaengerArtikelPositionenID {1}WHERE p.bestellungID={2}", fields, joins, bestellungID);
            query1 += kompLicht + " UNION ";
            // Part 3: treats bestellungID as a purchase document. It finds other purchase
            // documents whose positions share an order position with it, and excludes the document
            // itself.
            query1 += string.Format("SELECT {0}FROM EinkaufBeleg b JOIN EinkaufArtikelpositionen e ON e.BelegID=b.BelegID JOIN EinkaufArtikelpositionen p ON p.BestellungArtikelPositionenID=e.BestellungArtikelPositionenID {1}WHERE p.BelegID={2} and p.belegID!=b.BelegID", fields, joins, bestellungID);
            query1 += kompLicht + " UNION ";
            // Part 4: order-side documents that hold the positions which bestellungID's positions
            // name as their predecessor. The final kompLicht closes this part without a further
            // UNION.
            query1 += string.Format("SELECT {0}FROM EinkaufBeleg b JOIN BestellungArtikelPositionen e ON e.BestellungID=b.BelegID JOIN BestellungArtikelPositionen p ON p.VorgaengerArtikelPositionenID=e.BestellungArtikelPositionenID {1}WHERE p.bestellungID={2}", fields, joins, bestellungID);
            query1 += kompLicht;

            return query1;
        }

        /// <summary>
        /// Wenn Folgebelege (die einen bestimmten Beleg als Vorgänger haben) gefunden werden sollen
        /// </summary>
        /// <param name="bestellArtikelPositionID"></param>
        /// <param name="folgeBelegTyp"></param>
        /// <returns></returns>
        public static List<FolgeArtikelPosition> FolgeBelegPositionenFinden(int bestellArtikelPositionID, BelegTyp folgeBelegTyp)
        {
            List<FolgeArtikelPosition> retList = new List<FolgeArtikelPosition>();

            // Matches purchase positions of the requested type that reference the given order
            // position. The type filter sits in the join condition, so positions on documents of
            // other types never join.
            string query1 = "SELECT eap.einkaufArtikelPositionenID FROM EinkaufArtikelpositionen eap" +
            " JOIN einkaufBeleg eb ON eap.BelegID = eb.BelegID AND eb.BelegTyp = " + (int)folgeBelegTyp + 
            " WHERE eap.BestellungArtikelPositionenID = " + bestellArtikelPositionID;

            DatabaseLibrary.ZephirDataTable ztb = new DatabaseLibrary.ZephirDataTable(User.Current.Datenbankverbindung, query1);
            // ZephirDataTable is read with an EOF/Next cursor. Each row's position ID becomes a
            // FolgeArtikelPosition built for User.Current. No rows gives an empty list.
            while (!ztb.EOF)
            {
                retList.Add(new FolgeArtikelPosition(User.Current, ztb.GetInt32("einkaufArtikelPositionenID")));
                ztb.Next();
            }

            return retList;
        }
    }
    #endregion
}

namespace BelegeModul
{
    #region Suchart
    /// <summary>
    /// Suchoptionen für die Belegsuche.
    /// </summary>
    public class Suchart: EnumWrapper
    {		
        /// <summary>
        /// The private constructor means the static fields below are the only instances. Each one
        /// pairs a numeric ID with the label passed to EnumWrapper.
        /// </summary>
        private Suchart(int id, string bez):
            base(id, bez)
        {
        }
		
        /// <summary>
        /// Looks up the instance through EnumWrapper by ID and casts the result to Suchart.
        /// </summary>
        public static Suchart GetByID(int val)
        {
            return (Suchart)EnumWrapper.GetByID(typeof(Suchart),val);
        }

        public static Suchart[] GetValues()
        {
            return (Suchart[])EnumWrapper.GetValues(typeof(Suchart));
        }

        /// <summary>
        /// The IDs used are 1 to 4 and 6 to 10. BelegeLaden handles each of these values and throws
        /// for any other Suchart.
        /// </summary>
        public static readonly Suchart AlleFelder= new Suchart(1,"Alle Felder");
        public static readonly Suchart Nummer= new Suchart(2,"Belegnummer");
        public static readonly Suchart Nummer2= new Suchart(3,"Belegnummer 2");
        public static readonly Suchart Objekt=new Suchart(4, "Objektbez.");
        public static readonly Suchart Bemerkung=new Suchart(6,"Bemerkung");
        public static readonly Suchart Lieferort=new Suchart(7,"Adresse");
        public static readonly Suchart FirmBez=new Suchart(8,"Firma");
        public static readonly Suchart Kundennummer=new Suchart(9,"GP-Nummer");
        public static readonly Suchart Vertrag = new Suchart(10, "Vertrag");
		
    }
    #endregion 
}
