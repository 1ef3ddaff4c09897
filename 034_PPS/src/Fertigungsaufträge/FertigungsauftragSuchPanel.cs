/*
 * Builds the MySQL query text for this panel's production-order search from the state of its
 * checkboxes and picker controls. SucheNach assembles one SELECT over fertigungsauftrag and its
 * main position, adds joins and WHERE terms for each active filter, and ends with GROUP BY
 * f.AuftragID so that each order gives one row. An article can be chosen together with the
 * Baugruppen option and a material or external-service match. In that case the query is built
 * twice, once for direct matches and once for parent technologies, and the two are joined with
 * UNION. The method may save the search settings first, and it returns an empty builder when a
 * percentage field fails validation.
 */
using System;
using DatabaseLibrary;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using Logistik;
using WindowsControlLibrary.Misc;


namespace PPS.Fertigungsaufträge
{

    public partial class FertigungsauftragSuchPanel : WindowsControlLibrary.SuchPanel
    {
        /// <summary>
        /// Returns the query text. suchSB is the user's search text, felder picks the column it is
        /// matched against, and art restricts f.eArt unless it is -1. The WHERE clause is a chain
        /// in which each optional filter ends with a dangling AND. The condition from the felder
        /// switch must come last to close that chain, and every term after it starts with AND.
        /// </summary>
        private StringBuilder SucheNach(string suchSB, eSuchFelder felder, int art, bool drucken)
        {
            // Sets the archive scope. With archive unchecked the scope is Lebend. With archive
            // checked and at least one status box checked it is LebendUndArchiv, and with archive
            // checked alone it is Archiv. In this method only Lebend adds a filter (f.barchiv and
            // fapHauptpos.barchiv = 0).
            WindowsControlLibrary.Interfaces.eArchivSuche suche = WindowsControlLibrary.Interfaces.eArchivSuche.Lebend;
            if (cbArchiviert.Checked)
                suche = (cbAusgesteuert.Checked || cbTerminiert.Checked || cbDisponiert.Checked || cbErstellt.Checked
                       || cbEingesteuert.Checked || cbAbgeschlossen.Checked)
                       ? WindowsControlLibrary.Interfaces.eArchivSuche.LebendUndArchiv
                       : WindowsControlLibrary.Interfaces.eArchivSuche.Archiv;

            // Saving happens before the field validation below, so the settings are stored even
            // when the search is then abandoned.
            if (cbEinstellungenSpeichern.Checked)
            {
                speichereSuchEinstellungen();
            }

            // An invalid minimum or maximum percentage stops the build here, and an empty builder
            // is returned instead of a query.
            if (!(tbFertiggestelltZuMin.ValidateAndAcceptChanges())) return new StringBuilder();
            if (!(tbFertiggestelltZuMax.ValidateAndAcceptChanges())) return new StringBuilder();

            var sb = new StringBuilder();
            // schleife is the number of passes. It is 2 when an article is chosen, Baugruppen is
            // checked and Material or Fremdleistungen is checked, otherwise 1. Example: with an
            // article set and Material and Baugruppen checked, pass k = 0 builds the direct
            // material match and pass k = 1 the parent-technology match. Each pass builds a fresh
            // query.
            for (int schleife = (cbMaterial.Checked || cbFremdleistungen.Checked) && cbBaugruppen.Checked && ucMaterial.Artikel != null ? 2 : 1, k = 0; k < schleife; k++)
            {
                var query = new StringBuilder();
                // FertigProzent is (Istmenge + Mehrarbeit) / Sollmenge * 100 of the main position,
                // or 0 when Sollmenge is 0; for Soll 200, Ist 150 and Mehrarbeit 10 it gives 80.
                // Arbeitsschritt uses GROUP_CONCAT ordered by positionID descending and
                // SUBSTRING_INDEX with count 1 to take the entry of the highest work step with
                // fpistmenge > 0. That entry holds the count of non-deleted type-1 positions up to
                // that step, the literal text AgAnzahl, the position number and the work-step
                // name.
                query.Append("SELECT f.bFertigungsauftragTyp, f.eStatus, f.aAuftragnummer,t.aBezeichnung, f.aBez2, t.aTechnologienummer, v.aArtikelNummer2, ")
                    .AppendQueryLine("f.aZeichnungsNummer,")
                    .AppendQueryLine("f.aVersion,")
                    .AppendQueryLine("b.abez AS Werkbereich,")
                    .AppendQueryLine("f.dateAngelegt,")
                    .AppendQueryLine("COUNT(DISTINCT(fap.PositionID)) AS Positionen,")
                    .AppendQueryLine("f.bArchiv,")
                    .AppendQueryLine("IF(fapHauptpos.fpSollmenge != 0, COALESCE(((fapHauptpos.fpIstmenge + fapHauptpos.fpMehrarbeit) / fapHauptpos.fpSollmenge),")
                    .AppendQueryLineMitTabs(2, "0) * 100,")
                    .AppendQueryLineMitTabs(2, "0) AS FertigProzent,")
                    .AppendQueryLine("f.fpSollmenge, f.fpZusatzmenge,")
                    .AppendQueryLine("(fapHauptpos.fpIstmenge+fapHauptpos.fpMehrarbeit) AS fpGutmenge,")
                    .AppendQueryLine("fapHauptpos.fpNacharbeit, fapHauptpos.fpAusschuss, fapHauptpos.fpEingelagert,")
                    .AppendQueryLine("f.dateFruehester,  f.dateEingesteuert, f.dateFertiggestellt,")
                    .AppendQueryLine("f.bMaterialschein, f.bLohnschein, f.bKooperation,")
                    .AppendQueryLine("f.bDurchlauf, f.dateWunschstart, f.dateWunschFertig,")
                    .AppendQueryLine("MIN(bap.dateLieferfrist) AS dateLieferfrist,")
                    .AppendQueryLine("kd.aFirm1, eb.belegnummer,CONCAT(uBea.aName,' ',uBea.aVName) AS Bearbeiter, ")
                    .AppendQueryLine("CONCAT(uErst.aName,' ',uErst.aVName) AS erstelltvon,")
                    .AppendQueryLine("fapHauptpos.fpfortschritt AS fortschritt,")
                    .AppendQueryLine("fapHauptpos.fpIstmengeWE AS fpGutmengeWE,")
                    .AppendQueryLine("fapHauptpos.fpNacharbeitWE, fapHauptpos.fpAusschussWE,")
                    .AppendQueryLine("f.AuftragID, f.eArt, f.dateSpaetester, f.bMuster,")
                    .AppendQueryLine(" f.fpSollmengeWE, f.fpZusatzmengeWE,")
                    .AppendQueryLine("COUNT(fap.AuftragID) AS AgAnzahl, ")
                    .AppendQueryLine("SUBSTRING_INDEX(GROUP_CONCAT(CASE WHEN fap.fpistmenge > 0 THEN CONCAT((SELECT COUNT(*) - SUM(CASE WHEN fapgeloeschtid IS NOT NULL THEN 1 ELSE 0 END) FROM fertigungsauftragsposition WHERE auftragid = fap.auftragid AND etyp = 1 AND positionID <= fap.positionID), \" / \" ,\"AgAnzahl\", \" - \" ,fap.apositionsnummer, \" \", ag.aBezeichnung) ELSE NULL END ORDER BY fap.positionID DESC SEPARATOR '@%y&@6$Q'), '@%y&@6$Q', 1) AS Arbeitsschritt");
                // CustomColumns goes straight after the fixed select list and before FROM.
                query.AppendQueryLine(CustomColumns);
                // The comma join is wrapped in parentheses so that, under MySQL precedence rules,
                // the ON clauses of the following JOINs can refer to f. The WHERE clause later
                // ties fapHauptpos to f and to the position without an OberpositionID.
                query.AppendQueryLine("FROM (fertigungsauftrag f, fertigungsauftragsposition fapHauptpos)")
            .AppendQueryLine("JOIN technologie t ON f.TechnologieID = t.TechnologieID");

                
                if (!(cbArchiviert.Checked))
                {
                    // This sits right after the technologie JOIN, so it becomes part of that
                    // join's ON clause and filters t.
                    query.AppendQueryLineMitTabs(2, "AND t.bArchiv = 0 ");
                }

                // Work area, user and variant are LEFT JOINs, so orders without them still appear
                // with NULL in those columns.
                query.AppendQueryLine("LEFT JOIN werkbereich wb ON f.WerkbereichID = wb.WerkbereichID")
            .AppendQueryLine("LEFT JOIN bereiche b ON b.WerkbereichID = wb.WERKBEREICHID");

                query.AppendQueryLine("LEFT JOIN " + User.table + " uBea ON uBea.UserID=f.Bearbeiter")
                    .AppendQueryLine("LEFT JOIN " + User.table + " uErst ON uErst.UserID=f.ErstelltVon")
                    .AppendQueryLine("LEFT JOIN varianten v ON v.aartikelnummer = t.atechnologienummer")
                    ;
                // With a customer chosen, the assignment table is inner-joined on that customer's
                // ID, so only orders assigned to that customer remain. Otherwise it is a LEFT JOIN
                // that keeps all orders and only feeds bap, eb and kd.
                if (ucKunde.Kunde != null)
                {
                    query.AppendQueryLine("JOIN feauftragbelegzuordnung fabz ON fabz.FeAuftragID = f.AuftragID")
                        .AppendQueryLineMitTabs(2, "AND fabz.kundenID = ")
                        .Append(ucKunde.Kunde.ID);
                }
                else
                {
                    query.AppendQueryLine("LEFT JOIN feauftragbelegzuordnung fabz ON fabz.FeAuftragID=f.AuftragID");
                }

                // bap feeds MIN(dateLieferfrist), which the HAVING clause near the end can filter
                // on.
                query.AppendQueryLine("LEFT JOIN bestellungartikelpositionen bap ON bap.BestellungArtikelPositionenID=fabz.BestellungArtikelPositionenID");
                query.AppendQueryLine("LEFT JOIN fertigungsauftragsposition fap ON");
                // When archive is unchecked, archived work-step positions are left out of the fap
                // join, so the counts and the current step use only non-archived positions.
                if (!(cbArchiviert.Checked))
                {
                    query.AppendSpace_L("fap.barchiv=0")
                         .AppendQueryLineMitTabs(2, "AND");
                }
                // Only type-1 positions that are not deleted join as fap, and the counts and the
                // Arbeitsschritt column are built from these rows.
                query
                   .AppendSpace_L("f.AuftragID=fap.AuftragID AND fap.etyp = 1 ")
                   .AppendQueryLineMitTabs(2, "AND fap.fapgeloeschtid IS NULL");
                // A chosen resource adds inner joins that keep only orders having a position
                // (fapRes) that points at that resource. Each branch joins the resource's own
                // table by RessourcenHeaderID and requires the position type the code pairs with
                // it: 12 for Maschinenpool, 11 for Arbeitskraftpool, 4 for Arbeitskraft, 13 for
                // Arbeitskraftgruppe, 3 for Maschine and 5 for Werkzeuge. A resource of any other
                // type adds no join.
                if (ucRessource.Ressource != null)
                {
                    // Both pool branches go through PoolRessourcen, so a position matches when its
                    // component is a pool that the resource header is listed under; eTyp separates
                    // machine pools from worker pools.
                    if (ucRessource.Typ == WindowsControlLibrary.Strukturen.StrukturTyp.Maschinenpool)
                    {
                        query.AppendQueryLine("JOIN PoolRessourcen pr ON pr.ressourcenheaderid = ").Append(ucRessource.Ressource.RessourcenHeaderID)
                             .AppendQueryLine("JOIN fertigungsauftragsposition fapRes ON").Append(cbArchiviert.Checked ? "" : " fapRes.barchiv=0 AND")
                             .AppendSpace_L("fapRes.auftragid=f.auftragid")
                             .AppendQueryLineMitTabs(2, "AND fapRes.eTyp=12")
                             .AppendQueryLineMitTabs(2, "AND fapRes.komponentenid=pr.PoolID")
                             .AppendQueryLineMitTabs(2, "AND fapRes.fapgeloeschtid IS NULL");
                    }
                    else if (ucRessource.Typ == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraftpool)
                    {
                        query.AppendQueryLine("JOIN PoolRessourcen pr ON pr.ressourcenheaderid = ").Append(ucRessource.Ressource.RessourcenHeaderID)
                             .AppendQueryLine("JOIN fertigungsauftragsposition fapRes ON").Append(cbArchiviert.Checked ? "" : " fapRes.barchiv=0 AND")
                             .AppendSpace_L("fapRes.auftragid=f.auftragid")
                             .AppendQueryLineMitTabs(2, "AND fapRes.eTyp = 11")
                             .AppendQueryLineMitTabs(2, "AND fapRes.komponentenid = pr.PoolID")
                             .AppendQueryLineMitTabs(2, "AND fapRes.fapgeloeschtid IS NULL");
                    }
                    else if (ucRessource.Typ == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft)
                    {
                        // Here the component is compared with the resource's own arbeitskraftid
                        // rather than a pool, and the same pattern follows for groups, machines
                        // and tools.
                        query.AppendQueryLine("JOIN arbeitskraft a ON a.ressourcenheaderid = ").Append(ucRessource.Ressource.RessourcenHeaderID).Append(" ")
                             .AppendQueryLine("JOIN fertigungsauftragsposition fapRes ON").Append(cbArchiviert.Checked ? "" : " fapRes.barchiv=0 AND")
                             .AppendSpace_L("fapRes.auftragid=f.auftragid")
                             .AppendQueryLineMitTabs(2, "AND fapRes.eTyp=4")
                             .AppendQueryLineMitTabs(2, "AND fapRes.komponentenid=a.arbeitskraftid ")
                             .AppendQueryLineMitTabs(2, "AND fapRes.fapgeloeschtid IS NULL ");
                    }
                    else if (ucRessource.Typ == WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraftgruppe)
                    {
                        query.AppendQueryLine("JOIN arbeitskraftgruppe akg ON akg.ressourcenheaderid=").Append(ucRessource.Ressource.RessourcenHeaderID).Append(" ")
                             .AppendQueryLine("JOIN fertigungsauftragsposition fapRes ON").Append(cbArchiviert.Checked ? "" : " fapRes.barchiv=0 AND")
                             .AppendSpace_L("fapRes.auftragid=f.auftragid")
                             .AppendQueryLineMitTabs(2, "AND fapRes.eTyp=13")
                             .AppendQueryLineMitTabs(2, "AND fapRes.komponentenid=akg.arbeitskraftgruppenid ")
                             .AppendQueryLineMitTabs(2, "AND fapRes.fapgeloeschtid IS NULL");
                    }
                    else if (ucRessource.Typ == WindowsControlLibrary.Strukturen.StrukturTyp.Maschine)
                    {
                        query.AppendQueryLine("JOIN maschine m ON m.ressourcenheaderid=").Append(ucRessource.Ressource.RessourcenHeaderID).Append(" ")
                             .AppendQueryLine("JOIN fertigungsauftragsposition fapRes ON").Append(cbArchiviert.Checked ? "" : " fapRes.barchiv=0 AND")
                             .AppendSpace_L("fapRes.auftragid=f.auftragid")
                             .AppendQueryLineMitTabs(2, "AND fapRes.eTyp=3")
                             .AppendQueryLineMitTabs(2, "AND fapRes.komponentenid=m.maschinenid")
                             .AppendQueryLineMitTabs(2, "AND fapRes.fapgeloeschtid IS NULL");
                    }
                    else if (ucRessource.Typ == WindowsControlLibrary.Strukturen.StrukturTyp.Werkzeuge)
                    {
                        query.AppendQueryLine("JOIN werkzeug w ON w.ressourcenheaderid=").Append(ucRessource.Ressource.RessourcenHeaderID).Append(" ")
                             .AppendQueryLine("JOIN fertigungsauftragsposition fapRes ON").Append(cbArchiviert.Checked ? "" : " fapRes.barchiv=0 AND")
                             .AppendSpace_L("fapRes.auftragid=f.auftragid")
                             .AppendQueryLineMitTabs(2, "AND fapRes.eTyp=5")
                             .AppendQueryLineMitTabs(2, "AND fapRes.komponentenid=w.werkzeugid")
                             .AppendQueryLineMitTabs(2, "AND fapRes.fapgeloeschtid IS NULL");
                    }
                }
                // The tpmz.VariantenID condition further down needs this material-assignment join.
                // The join is added in exactly the passes where that condition is: single-pass
                // runs and pass 0 of a two-pass run.
                if (ucMaterial.Artikel != null && cbMaterial.Checked)
                {
                    if (!(cbBaugruppen.Checked) || k == 0)
                    {
                        query.AppendQueryLine("LEFT JOIN techposmatzuordnung tpmz ON tpmz.OberTechnologieID=t.TechnologieID ");
                    }
                }

                // fremdleistungvorher records that techp is already joined in this pass, so the
                // work-step filter below does not join techposition a second time under the same
                // alias.
                bool fremdleistungvorher = false;
                if (ucMaterial.Artikel != null && cbFremdleistungen.Checked)
                {
                    if (!(cbBaugruppen.Checked) || k == 0)
                    {
                        query.AppendQueryLine("JOIN techposition techp ON techp.TechnologieID = t.TechnologieID ");
                        fremdleistungvorher = true;
                    }
                }

                // A chosen work step keeps only orders whose technology has a position pointing at
                // a work step with that number. When techp is already present, only an SQL comment
                // is written in place of the join.
                if (ucAG.Arbeitsgang != null)
                {
                    query.AppendQueryLine(fremdleistungvorher ? "/* techposition added in previous line */" : "JOIN techposition techp ON techp.TechnologieID = t.TechnologieID")
                        .AppendQueryLine("JOIN arbeitsgang ag1 ON techp.komponentid=ag1.arbeitsgangid ")
                        .AppendQueryLineMitTabs(2, "AND ag1.aArbeitsgangnummer =")
                        .AppendValueToQuery(ucAG.Arbeitsgang.ArbeitsgangNummer);
                }
                // Keeps only orders with an external-service position whose purchase-order line
                // has a called-off quantity above 0 and belongs to a purchasing document of type
                // Bestellung. The delivery-date range further down filters on feb.
                if (cbFremdleistungGeliefert.Checked)
                {
                    query
                        .AppendQueryLine("JOIN fremdleistung fl ON fl.FAPID=fap.PositionID ")
                        .AppendQueryLine("JOIN bestellungartikelpositionen bapfl ON bapfl.BestellungArtikelPositionenID=fl.BAPID")
                        .AppendQueryLineMitTabs(2, "AND bapfl.fpAbgerufeneMenge>0")
                        .AppendQueryLine("JOIN einkaufartikelpositionen eap ON eap.BestellungArtikelPositionenID=bapfl.BestellungArtikelPositionenID ")
                        .AppendQueryLine("JOIN einkaufbeleg feb ON feb.BelegID=eap.BelegID ")
                        .AppendQueryLineMitTabs(2, "AND feb.BelegTyp=").Append((int)WindowsControlLibrary.Belege.BelegTyp.Bestellung);


                }






                // The WHERE clause starts here with the join terms for fapHauptpos and
                // t.kopienummer > 0. It ends in a dangling AND that the next filter or the search
                // condition completes.
                query
                    .AppendQueryLine("LEFT JOIN einkaufbeleg eb ON fabz.wawibelegid= eb.belegID ")
                    .AppendQueryLine("LEFT JOIN kunden kd ON eb.geschaeftspartnerID=kd.kundenID ")
                    .AppendQueryLine("LEFT JOIN arbeitsgang ag ON ag.ArbeitsgangID = fap.komponentenid ")
                    .AppendQueryLine("WHERE f.AuftragID=fapHauptpos.AuftragID ")
                    .AppendQueryLineMitTabs(2, "AND fapHauptpos.OberpositionID IS NULL")
                    .AppendQueryLineMitTabs(2, "AND t.kopienummer > 0")
                    .AppendQueryLineMitTabs(2, "AND");

                // Only the Lebend scope filters on archive flags; with LebendUndArchiv or Archiv,
                // both live and archived orders pass this point.
                if (suche == WindowsControlLibrary.Interfaces.eArchivSuche.Lebend)
                {
                    query.AppendSpace_L("f.barchiv = 0")
                         .AppendQueryLineMitTabs(2, "AND fapHauptpos.barchiv = 0")
                         .AppendQueryLineMitTabs(2, "AND");
                }

                // The id list of parent technologies applies to Baugruppen-only searches and to
                // pass 1. The direct material or external-service conditions apply to single-pass
                // runs and to pass 0.
                if (ucMaterial.Artikel != null)
                {
                    if ((!(cbMaterial.Checked) && !(cbFremdleistungen.Checked)) || (k == 1))
                    {
                        if (cbBaugruppen.Checked)
                        {
                            // The list starts with 0 so it stays valid when no IDs are added; for
                            // IDs 5 and 9 it becomes t.TechnologieID IN (0, 5, 9) followed by AND.
                            query.AppendSpace_L("t.TechnologieID IN (0");

                            // cbRekursiv is passed on to GetOberTechnologieIDs together with the
                            // variant ID of the chosen article.
                            ArrayList obertechids = BaugruppenPosition.GetOberTechnologieIDs(ucMaterial.Artikel.VariantenID, cbRekursiv.Checked, true);
                            // Lists of up to six IDs are written on one line.
                            if (obertechids != null && obertechids.Count <= 6 && obertechids != null && obertechids.Count > 0)
                            {
                                foreach (object obertechnologieid in obertechids)
                                {
                                    query.AppendSpace_R(",").Append(obertechnologieid);
                                }
                                query.Append(")")
                                    .AppendQueryLineMitTabs(2, "AND ");
                            }
                            else if (obertechids != null && obertechids.Count > 6 && obertechids != null && obertechids.Count > 0)
                            {
                                int counter = 0;
                                for (int i = 0; i < obertechids.Count; i++)
                                {
                                    if (i % 5 == 0)
                                    {
                                        counter++;
                                        query.AppendSpace_R(",").AppendSpace_L("/*")
                                            .Append(counter)
                                            .Append("*/")
                                            .AppendQueryLineMitTabs(5, "")
                                            .Append(obertechids[i]);
                                    }
                                    else
                                    {
                                        query.AppendSpace_R(",")
                                            .Append(obertechids[i]);
                                    }
                                }
                                counter++;
                                query.AppendSpace_R(")")
                                    .AppendSpace_L("/*")
                                    .Append(counter)
                                    .Append("*/")
                                    .AppendQueryLineMitTabs(2, "AND ");
                            }
                            else
                            {
                                // With a null or empty result the list is just IN (0), so only a
                                // technology with ID 0 could match.
                                query.Append(")")
                                    .AppendQueryLineMitTabs(2, "AND ");
                            }
                        }
                    }
                    // With Material only, the technology must have a material assignment to the
                    // chosen article's ID, using the tpmz join added above.
                    if (cbMaterial.Checked && !(cbFremdleistungen.Checked))
                    {

                        if (!(cbBaugruppen.Checked) || k == 0)
                        {
                            query.AppendSpace_L("tpmz.VariantenID = ")
                                 .Append(ucMaterial.Artikel.ID)
                                 .AppendQueryLineMitTabs(2, "AND ");
                        }
                    }
                    else if (!(cbMaterial.Checked) && cbFremdleistungen.Checked)
                    {
                        // With external service only, a technology position must be listed in
                        // fremdleistungtechposzuo for the chosen article number, which goes
                        // through EscapeAndConvert4SB before insertion.
                        if (!(cbBaugruppen.Checked) || k == 0)
                        {
                            query.AppendSpace_L("techp.positionid")
                                .AppendQueryLineMitTabs(3, "IN (")
                                .AppendQueryLineMitTabs(4, "SELECT techposid")
                                .AppendQueryLineMitTabs(4, "FROM fremdleistungtechposzuo")
                                .AppendQueryLineMitTabs(4, "WHERE aArtikelNummer =")
                                .AppendValueToQuery(WindowsControlLibrary.Misc.Extensions.EscapeAndConvert4SB(ucMaterial.Artikel.Artikelnummer))
                                .AppendQueryLineMitTabs(3, "")
                                .AppendSpaces(3)
                                .Append(")")
                                .AppendQueryLineMitTabs(2, "AND ");
                        }
                    }
                    else if (cbMaterial.Checked && cbFremdleistungen.Checked)
                    {
                        // With both checked, either condition is enough, so they are joined by OR
                        // inside one pair of parentheses to keep the AND chain intact.
                        if (!(cbBaugruppen.Checked) || k == 0)
                        {
                            query.AppendSpace_L("( techp.positionid")
                                .AppendQueryLineMitTabs(3, "IN (")
                                .AppendQueryLineMitTabs(4, "SELECT techposid")
                                .AppendQueryLineMitTabs(4, "FROM fremdleistungtechposzuo")
                                .AppendQueryLineMitTabs(4, "WHERE aArtikelNummer =")
                                .AppendValueToQuery(WindowsControlLibrary.Misc.Extensions.EscapeAndConvert4SB(ucMaterial.Artikel.Artikelnummer))
                                .AppendQueryLineMitTabs(3, "")
                                .AppendSpaces(3)
                                .Append(")")
                                .AppendQueryLineMitTabs(2, "OR tpmz.VariantenID = ").Append(ucMaterial.Artikel.ID)
                                .Append(")")
                                .AppendQueryLineMitTabs(2, "AND ");
                        }
                    }

                }

                // The Bearbeiter and Ersteller filters apply only for IDs above 0. Although uBea
                // and uErst are left-joined, these terms drop orders without a matching user.
                if (ucBearbeiter.DatensatzID > 0)
                {
                    query.AppendSpace_L("uBea.UserID = ").Append(ucBearbeiter.DatensatzID)
                        .AppendQueryLineMitTabs(2, "AND ");
                }
                if (ucErsteller.DatensatzID > 0)
                {
                    query.AppendSpace_L(" uErst.UserID = ").Append(ucErsteller.DatensatzID)
                        .AppendQueryLineMitTabs(2, "AND ");
                }

                // An empty search text is replaced by "*" before it reaches the search toolkit.
                // The switch below always appends a condition, which closes the AND chain.
                if (suchSB == "") suchSB = "*";
                // The named field values match the text against one column each; AU_NR, NONE and
                // any other value go to the default block.
                switch (felder)
                {
                    case eSuchFelder.TECH_NR:
                        query.Append(WindowsControlLibrary.SucheToolkit.GetSuchStringBuilderMitTabs(2,
                            new List<StringBuilder> { new StringBuilder().Append("t.aTechnologienummer") },
                            suchSB));
                        break;

                    case eSuchFelder.ZEICH_NR:
                        query.Append(WindowsControlLibrary.SucheToolkit.GetSuchStringBuilderMitTabs(2,
                            new List<StringBuilder> { new StringBuilder().Append("f.aZeichnungsNummer") },
                            suchSB));
                        break;

                    case eSuchFelder.BEZ:
                        query.Append(WindowsControlLibrary.SucheToolkit.GetSuchStringBuilderMitTabs(2,
                            new List<StringBuilder> { new StringBuilder().Append("t.aBezeichnung") },
                            suchSB));
                        break;

                    case eSuchFelder.WAWI_AU_NR:
                        query.Append(WindowsControlLibrary.SucheToolkit.GetSuchStringBuilderMitTabs(2,
                            new List<StringBuilder> { new StringBuilder().Append("eb.belegnummer") },
                            suchSB));
                        break;

                    case eSuchFelder.WERKBEREICH:
                        query.Append(WindowsControlLibrary.SucheToolkit.GetSuchStringBuilderMitTabs(2,
                            new List<StringBuilder> { new StringBuilder().Append("b.aBez") },
                            suchSB));
                        break;

                    case eSuchFelder.ARTIKEL_NR_2:
                        query.Append(WindowsControlLibrary.SucheToolkit.GetSuchStringBuilderMitTabs(2,
                            new List<StringBuilder> { new StringBuilder().Append("v.aArtikelnummer2") },
                            suchSB));
                        break;

                    case eSuchFelder.NONE:
                    default:
                        {
                            var cond = new StringBuilder();

                            // tmp is the lowercased search text. auftragcondbuilder is that text
                            // with f, l, u and a removed and then trimmed, falling back to "*"
                            // when nothing is left; for example, "F 42" lowers to "f 42" and
                            // strips to "42".
                            var tmp = new StringBuilder().Append(suchSB).ToLower();
                            var auftragcondbuilder = new StringBuilder().Append(tmp.Replace("f", "").Replace("l", "").Replace("u", "").Replace("a", "").Trim());
                            if (auftragcondbuilder.IsEmpty()) auftragcondbuilder.Append("*");
                            int arts = 0;

                            var auftragcond = new StringBuilder().Append("))");

                            // Each of f, l and u found in tmp appends an eArt term (0, 1 and 2
                            // respectively) to auftragcond and counts into arts.
                            if (tmp.IndexOf("f") > -1)
                            {
                                auftragcond.Append(")AND(f.eArt=0))"); ++arts;
                            }
                            if (tmp.IndexOf("l") > -1)
                            {
                                auftragcond.Append(")AND(f.eArt=1))"); ++arts;
                            }
                            if (tmp.IndexOf("u") > -1)
                            {
                                auftragcond.Append(")AND(f.eArt=2))"); ++arts;
                            }

                            // With fewer than two type letters, the condition gets two
                            // alternatives. One matches the full text against the search columns,
                            // the other matches the stripped number against f.aAuftragnummer
                            // together with the eArt term. With two or more letters, only the
                            // first alternative is written.
                            if (arts < 2) cond.Append("((");

                            // AU_NR matches the full text against the order number alone. Every
                            // other value in this block matches it against seven columns: order
                            // number, technology number, name, drawing number, document number,
                            // work area and second article number.
                            if (felder == eSuchFelder.AU_NR)
                            {
                                var li = new List<StringBuilder>();
                                li.Add(new StringBuilder().Append("f.aAuftragnummer"));
                                cond.Append(WindowsControlLibrary.SucheToolkit.GetSuchStringBuilder(li, suchSB));
                            }
                            else
                            {
                                var li = new List<StringBuilder>();
                                li.Add(new StringBuilder().Append("f.aAuftragnummer"));
                                li.Add(new StringBuilder().Append("t.aTechnologienummer"));
                                li.Add(new StringBuilder().Append("t.aBezeichnung"));
                                li.Add(new StringBuilder().Append("f.aZeichnungsNummer"));
                                li.Add(new StringBuilder().Append("eb.belegnummer"));
                                li.Add(new StringBuilder().Append("b.aBez"));
                                li.Add(new StringBuilder().Append("v.aArtikelnummer2"));
                                cond.Append(WindowsControlLibrary.SucheToolkit.GetSuchStringBuilderMitTabs(2, li, suchSB));
                            }

                            if (arts < 2)
                            {
                                var li = new List<StringBuilder>();
                                li.Add(new StringBuilder().Append("f.aAuftragnummer"));
                                cond.Append(")OR(")
                                    .Append(WindowsControlLibrary.SucheToolkit.GetSuchStringBuilderMitTabs(2, li, auftragcondbuilder.ToString()))
                                    .Append(auftragcond);
                            }

                            // This condition completes the dangling AND left by the filters above.
                            query.AppendQueryLineMitTabs(2, cond);
                        }
                        break;
                }

                // Abgeschlossen and archive together decide the closed-status filter. With neither
                // checked, closed orders are excluded; with only archive checked, closed orders
                // are excluded unless they are archived. With only Abgeschlossen checked, archived
                // orders are excluded, and with both checked no term is added.
                if (!((cbAbgeschlossen.Checked)) && !((cbArchiviert.Checked)))
                {
                    query.AppendQueryLineMitTabs(2, "AND f.eStatus != ")
                    .Append(WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Abgeschlossen.ID);
                }

                if (!((cbAbgeschlossen.Checked)) && (cbArchiviert.Checked))
                {
                    query.AppendQueryLineMitTabs(2, "AND (f.eStatus != ")
                        .Append(WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Abgeschlossen.ID)
                        .AppendQueryLineMitTabs(3, "OR f.bArchiv= ").Append((DbTools.ValueToDBValue((true)))).Append(")");
                }

                if ((cbAbgeschlossen.Checked) && !(cbArchiviert.Checked))
                {
                    query.AppendQueryLineMitTabs(2, "AND f.bArchiv=").Append(DbTools.ValueToDBValue(false));
                }
                // art -1 means no type restriction; any other value is matched against f.eArt
                // through the search toolkit.
                if (art != -1)
                {
                    var li = new List<StringBuilder>();
                    li.Add(new StringBuilder().Append("f.eArt"));

                    query.AppendQueryLineMitTabs(2, "AND ")
                        .Append(WindowsControlLibrary.SucheToolkit.GetSuchStringBuilder(li, art.ToString()));
                }
                // Each unchecked status box removes orders in that status, so with all five of
                // these boxes unchecked, only orders in other statuses remain.
                if (!((cbErstellt.Checked)))
                {
                    query.AppendQueryLineMitTabs(2, "AND f.eStatus != ")
                        .Append(WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Erstellt.ID);
                }
                if (!((cbDisponiert.Checked)))
                {
                    query.AppendQueryLineMitTabs(2, "AND f.eStatus != ")
                        .Append(WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Disponiert.ID);
                }
                if (!((cbTerminiert.Checked)))
                {
                    query.AppendQueryLineMitTabs(2, "AND f.eStatus != ")
                        .Append(WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Terminiert.ID);
                }
                if (!((cbEingesteuert.Checked)))
                {
                    query.AppendQueryLineMitTabs(2, "AND f.eStatus != ")
                        .Append(WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert.ID);
                }
                if (!((cbAusgesteuert.Checked)))
                {
                    query.AppendQueryLineMitTabs(2, "AND f.eStatus != ")
                        .Append(WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Ausgesteuert.ID);
                }
                // Both date filters are upper bounds only: dateEinzusteuernBis up to the chosen
                // day and dateSpaetester up to the chosen value.
                if (ucEinzusteuern.ZephirValue != null)
                {
                    query.AppendQueryLineMitTabs(2, "AND")
                        .Append(" f.dateEinzusteuernBis")
                        .Append(" <= ")
                        .Append(DbTools.ValueToDBValue(ucEinzusteuern.ZephirValue.Date));
                }
                if (ucFertig.ZephirValue != null)
                {
                    query.AppendQueryLineMitTabs(2, "AND f.dateSpaetester <= ").Append(DbTools.ValueToDBValue(ucFertig.ZephirValue));
                }

                // The Angebote tab limits to bFertigungsauftragTyp 0 and the Struktur tab to 1;
                // other tabs add no type term.
                if (tabControl1.SelectedTab == tabAngebote)
                {
                    query.AppendQueryLineMitTabs(2, "AND f.bFertigungsauftragTyp = ")
                         .Append(0);
                }
                else if (tabControl1.SelectedTab == tabStruktur)
                {
                    query.AppendQueryLineMitTabs(2, "AND f.bFertigungsauftragTyp = ")
                         .Append(1);
                }

                // The percentage filter repeats the FertigProzent formula in WHERE, because MySQL
                // does not accept select-list aliases there.
                if (tbFertiggestelltZuMin.Text != "")
                {
                    decimal minProzent;
                    // If parsing fails, TryParse leaves 0. The value is written with
                    // InvariantCulture, so 12,5 entered under a German current culture becomes
                    // 12.5 in the SQL.
                    decimal.TryParse(tbFertiggestelltZuMin.Text, out minProzent);
                    query.AppendQueryLineMitTabs(2, "AND ( IF(fapHauptpos.fpSollmenge!=0, ")
                        .Append("COALESCE(((fapHauptpos.fpIstmenge+fapHauptpos.fpMehrarbeit)/fapHauptpos.fpSollmenge)*100),0) >=")
                        .Append(minProzent.ToString(System.Globalization.CultureInfo.InvariantCulture))
                        .AppendSpace_L(")");
                }

                if (tbFertiggestelltZuMax.Text != "")
                {
                    decimal maxProzent;
                    decimal.TryParse(tbFertiggestelltZuMax.Text, out maxProzent);
                    query.AppendQueryLineMitTabs(2, "AND (IF(fapHauptpos.fpSollmenge!=0, ")
                        .Append("COALESCE(((fapHauptpos.fpIstmenge+fapHauptpos.fpMehrarbeit)/fapHauptpos.fpSollmenge)*100),0) <=")
                        .Append(maxProzent.ToString(System.Globalization.CultureInfo.InvariantCulture))
                        .AppendSpace_L(")");
                }

                // The delivery-date range uses the purchasing document joined for delivered
                // external services, so it only applies when that option is checked.
                if (cbFremdleistungGeliefert.Checked)
                {
                    if (ucFLLiefVon.ZephirValue != null)
                    {
                        query.Append(" AND feb.dateErstellung >= ")
                            .Append(DbTools.ValueToDBValue(ucFLLiefVon.ZephirValue.Date));
                    }
                    if (ucFLLiefBis.ZephirValue != null)
                    {
                        query.Append(" AND feb.dateErstellung <= ")
                            .Append(DbTools.ValueToDBValue(ucFLLiefBis.ZephirValue.Date));
                    }
                }

                // Grouping by order collapses the rows multiplied by the position and assignment
                // joins into one row per order.
                query.AppendQueryLine("GROUP BY f.AuftragID ");

                // HAVING is used because dateLieferfrist is the MIN aggregate over the grouped
                // rows.
                if (ucLiefernBis.ZephirValue != null)
                {
                    query.AppendQueryLine("HAVING dateLieferfrist <= ")
                        .Append(DbTools.ValueToDBValue(ucLiefernBis.ZephirValue.Date));
                }

                // In two passes, pass 0 wraps its query as derived table table1 followed by UNION,
                // and pass 1 appends its query as table2; MySQL needs an alias for each derived
                // table. UNION drops identical rows, so an order whose row is the same in both
                // passes appears once.
                switch (schleife)
                {
                    case 2:
                        {
                            switch (k)
                            {
                                case 0:
                                    sb.Append("SELECT *")
                                        .AppendSpace_L("FROM (")
                                        .AppendQueryLine(query)
                                        .Append(") AS table1")
                                        .AppendQueryLine("/*******************************************************/")
                                        .AppendQueryLine("UNION")
                                        .AppendQueryLine("/*******************************************************/");
                                    break;
                                case 1:
                                    sb.AppendQueryLine("SELECT *")
                                        .AppendSpace_L("FROM (")
                                        .AppendQueryLine(query)
                                        .Append(") AS table2");
                                    break;
                            }
                        }
                        break;
                    case 1:
                        {
                            switch (k)
                            {
                                case 0:
                                    // A single pass returns its query directly, so sb is only used
                                    // for the two-pass union.
                                    return query;
                            }
                        }
                        break;
                }
            }

            // Reached only after the two-pass loop and returns the combined UNION text.
            return sb;
        }
    }
}
