/*
 * Loads LEFzuordnung objects for the scheduling board in four database passes. The first builds
 * one large query over lefzuordnung, joined with variant, base article, production order, order
 * position, voucher, work step and filing data, and shaped by the search type and the two WHERE
 * fragments. It turns each accepted row into an object stored in a SortedList keyed by
 * lefzuordnungID. The second pass attaches voucher assignments reached through
 * feauftragbelegzuordnung and keeps them in a buffer keyed by assignment id. The last two passes
 * use those keys in batches of 500: one loads the day entries from lefzuordnungtag, and one
 * divides the buffered assignments' quantities by purchase factors.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Interfaces;
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using DatabaseLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;

using BelegeModul;

using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary.SpecialControls.Einheiten;

#pragma warning disable 1591                        // Kein xml-Kommentar für öffentlichen Typ oder Element

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    public partial class LEFzuordnung : IFertigungsauftragGetter, IDatensatz, IDatabaseRow
    {

        /// <summary>
        /// Returns ergebnis.Values, ordered by ascending lefzuordnungID. When referenz is given,
        /// the row data is written into that object, the read loop stops after the first accepted
        /// row, and an exception is thrown if no row was accepted. When meldungsListe is not null,
        /// the leffehler join is added and the list receives the error options found. where and
        /// whereBeleg are pasted into the SQL text as they are, and an empty string means no
        /// condition.
        /// </summary>
        private static IList<LEFzuordnung> Load(LEFzuordnung referenz, string where, string whereBeleg, int arbeitsgangID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, LEFsuchtyp suchTyp)
        {
            // Keyed by id so that repeated rows for one assignment are taken only once: the OR
            // join on leffehler and the UNION part can both produce them. Keys are read by index
            // later when the ids are batched into IN lists.
            SortedList<int, LEFzuordnung> ergebnis = new SortedList<int, LEFzuordnung>();
            // Keyed by the feauftragbelegzuordnung zuordnungid, so assignments of the same
            // production order share one LEFbelegZuordnung instance. The purchase factor pass then
            // divides each instance exactly once.
            SortedList<int, LEFbelegZuordnung> belegeZuordnungenBuffer = new SortedList<int, LEFbelegZuordnung>();

            string query;

            // Extra condition appended to the ON clause of the fertigungsauftrag join. Only the
            // three order search types set it, which limits the join to production orders of type
            // Normal.
            string fakIDsuchqueryFA = "";

            // Extra WHERE condition chosen by the search type. It is ANDed with the other
            // conditions when nWhere is built.
            string faIDsuche = "";

            // Prefix for the voucher position and voucher joins in the first SELECT. It is either
            // empty, giving an inner join, or "LEFT ".
            string fakIDsuchquery = "";

            // Only when there is no voucher filter and the search is not for offers do these joins
            // become LEFT, which keeps assignments without a directly linked voucher position.
            // Otherwise they stay inner, so every row needs such a position.
            if (whereBeleg == "" && suchTyp != LEFsuchtyp.ANGEBOTE)
                fakIDsuchquery = "LEFT ";

            // Prefix for the production order and order position joins. It stays empty, giving
            // inner joins, for the three order search types, so those searches return only
            // assignments that have a production order.
            string suchqueryPlusArtikelVariante = "";

            // The three ALLES types make these joins LEFT, so assignments without a production
            // order still appear.
            if (suchTyp == LEFsuchtyp.ALLES)
                suchqueryPlusArtikelVariante = "LEFT ";
            else if (suchTyp == LEFsuchtyp.ALLES_ABGESCHLOSSEN)
                suchqueryPlusArtikelVariante = "LEFT ";
            else if (suchTyp == LEFsuchtyp.ALLES_NICHT_ABGESCHLOSSEN)
                suchqueryPlusArtikelVariante = "LEFT ";
            // The three order search types get identical SQL. The split into open and closed
            // happens later, in the row filter inside the read loop.
            if (suchTyp == LEFsuchtyp.AUFTRÄGE)
            {
                faIDsuche = "lefz.faid IS NOT NULL";
                fakIDsuchqueryFA = " AND fa.bFertigungsauftragTyp=" + (int)FertigungsauftragTyp.Normal + " ";
            }
            if (suchTyp == LEFsuchtyp.AUFTRÄGE_ABGESCHLOSSEN)
            {
                faIDsuche = "lefz.faid IS NOT NULL";
                fakIDsuchqueryFA = " AND fa.bFertigungsauftragTyp=" + (int)FertigungsauftragTyp.Normal + " ";
            }
            if (suchTyp == LEFsuchtyp.AUFTRÄGE_NICHT_ABGESCHLOSSEN)
            {
                faIDsuche = "lefz.faid IS NOT NULL";
                fakIDsuchqueryFA = " AND fa.bFertigungsauftragTyp=" + (int)FertigungsauftragTyp.Normal + " ";
            }

            // Offers need a direct voucher position link but no production order, so the order
            // joins are LEFT here.
            if (suchTyp == LEFsuchtyp.ANGEBOTE)
            {
                suchqueryPlusArtikelVariante = "LEFT ";
                faIDsuche = "lefz.bestellungartikelpositionid IS NOT NULL";
            }

            string faidsuchqueryagid = "";

            // With a work step id, both arbeitsgang joins stay inner so the condition appended
            // below removes non-matching rows. Without one, they are LEFT so that assignments
            // without a work step are kept.
            if (arbeitsgangID > 0)
                faidsuchqueryagid = "";
            else
                faidsuchqueryagid = "LEFT ";



            // The column list must stay identical to the one in the UNION part below, in both
            // count and order, or the UNION fails. The agStamm join looks up the work step with
            // the same number and kopienummer 0, and its id is later used as stammagid for the
            // colour.
            query = "SELECT lefz.*, lefa.eTyp AS ablagetyp, el.eigenleistungid, v.aartikelnummer, v.abez AS artbez, ag.abezeichnung AS agbez,b.fpkurs,b.ebruttonetto,s.fpsteuersatz, ";
            // The optionen column exists only when the leffehler join is added, and both depend on
            // the same meldungsListe check.
            query += meldungsListe == null ? "" : "fehler.optionen AS optionen, ";
            query += "fa.dateWunschFertig, fa.eart AS faeart, fa.aauftragnummer AS fanummer, fa.estatus AS faestatus, agStamm.arbeitsgangid AS stammagid, v.fpekpmanuell, " +
                    "ag.arbeitsgangid AS agid, fa.bFertigungsauftragTyp, ag.aarbeitsgangnummer AS aagnummer, fap.fpMengeAGSoll, " +
                    "fap.fpsollmenge AS fapsoll, fap.fpsollmengewe AS fapsollwe, fap.fpistmenge AS fapist, fap.fpistmengewe AS fapistwe, fap.fpmehrarbeit AS fapmehr, fap.fpmehrarbeitwe AS fapmehrwe, " +
                    "b.alieferantenbez, " +
                    "b.kundennummer, b.belegnummer, b.belegtyp, p.bestellungartikelpositionenid, p.fpGesamtpreis, p.fpmenge AS fpMengeBeleg, p.dateLieferfrist, p.dateFaellig2, p.abelegpositionsnummer, " +
                    "ba.fpFaktorVKzuPPS, ba.ppseinheitid, " +
                    "fap.aPositionsnummer, fap.fapgeloeschtid, fa.fpSollmenge AS fasoll, fa.fpSollmengeWE AS fasollWE, fa.fpZusatzmenge AS fazusatz, fa.fpZusatzmengeWE AS fazusatzWE, fa.azeichnungsnummer " +
                    "FROM lefzuordnung lefz " +
                    "JOIN varianten v on v.variantenid=lefz.variantenid " +
                    "JOIN basisartikel ba on v.basisartikelid=ba.basisartikelid " + suchqueryPlusArtikelVariante + "JOIN fertigungsauftrag fa ON fa.auftragid = lefz.faid " + fakIDsuchqueryFA +
                    suchqueryPlusArtikelVariante + "JOIN fertigungsauftragsposition fap ON fap.positionid = lefz.fapagid " +
                    fakIDsuchquery + "JOIN bestellungartikelpositionen p ON p.bestellungartikelpositionenid = lefz.bestellungartikelpositionid " +
                    fakIDsuchquery + "JOIN einkaufbeleg b ON p.bestellungid=b.belegid " +
                    faidsuchqueryagid + "JOIN arbeitsgang ag ON ag.arbeitsgangid=lefz.arbeitsgangid " +
                    faidsuchqueryagid + "JOIN arbeitsgang agStamm ON ag.aarbeitsgangnummer = agStamm.aarbeitsgangnummer AND agStamm.kopienummer = 0 ";

            // This text lands right after the agStamm join's ON clause, so it becomes part of that
            // join condition. Because the join is inner in this case, only assignments whose work
            // step's kopienummer-0 entry has this id remain.
            if (arbeitsgangID > 0)
                query += "AND agStamm.arbeitsgangid=" + arbeitsgangID + " ";

            // Vor allem für die Leistung der Suchtypenauswertung einfach nach Eigenleistungen rausgenommen, da der Eigenleistungskatalog deaktiviert ist
            query += "LEFT JOIN eigenleistung el ON el.arbeitsgangid=lefz.arbeitsgangid ";
            // The OR condition can match several error rows for one assignment. The resulting
            // duplicate rows are skipped by the ContainsKey check in the read loop.
            if (meldungsListe != null)
                query += "LEFT JOIN leffehler fehler ON fehler.fapagID=lefz.fapagID OR fehler.BestellungArtikelPositionID=lefz.BestellungArtikelPositionID ";

            query += "LEFT JOIN lefablage lefa ON lefa.lefAblageID=lefz.lefAblageID " +
                     "LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid ";

            // Combines all non-empty conditions with AND. Example: where "a=1", whereBeleg "b=2"
            // and search AUFTRÄGE give "((a=1) AND (b=2)) AND (lefz.faid IS NOT NULL)".
            string nWhere = "";

            if (where != "")
            {
                nWhere = where;
            }
            if (whereBeleg != "")
            {
                nWhere = nWhere == "" ? whereBeleg : "(" + nWhere + ") AND (" + whereBeleg + ")";
            }
            if (faIDsuche != "")
            {
                nWhere = nWhere == "" ? faIDsuche : "(" + nWhere + ") AND (" + faIDsuche + ")";
            }
            if (nWhere != "")
            {
                query += " WHERE " + nWhere;
            }


            // With a voucher filter, a second SELECT adds assignments that have no direct voucher
            // position. They are reached through the order's feauftragbelegzuordnung, and the
            // position's article must equal the assignment's variant. All its order joins are
            // inner, and it reuses nWhere, so whereBeleg may refer to the p and b aliases in both
            // parts. The UNION drops rows that are identical.
            if (whereBeleg != "")
            {
                query += " UNION SELECT lefz.*, lefa.eTyp AS ablagetyp, el.eigenleistungid, v.aartikelnummer, v.abez AS artbez, ag.abezeichnung AS agbez,b.fpkurs,b.ebruttonetto,s.fpsteuersatz, ";
                query += meldungsListe == null ? "" : "fehler.optionen AS optionen, ";
                query += "fa.dateWunschFertig, fa.eart AS faeart, fa.aauftragnummer AS fanummer, fa.estatus AS faestatus, agStamm.arbeitsgangid AS stammagid, v.fpekpmanuell, " +
                    "ag.arbeitsgangid AS agid, fa.bFertigungsauftragTyp, ag.aarbeitsgangnummer AS aagnummer, " +
                    "fap.fpMengeAGSoll, fap.fpsollmenge AS fapsoll, fap.fpsollmengewe AS fapsollwe, fap.fpistmenge AS fapist, fap.fpistmengewe AS fapistwe, fap.fpmehrarbeit AS fapmehr, fap.fpmehrarbeitwe AS fapmehrwe, " +
                    "b.alieferantenbez, " +
                    "b.kundennummer, b.belegnummer, b.belegtyp, p.bestellungartikelpositionenid, p.fpGesamtpreis, p.fpmenge AS fpMengeBeleg, p.dateLieferfrist, p.dateFaellig2, p.abelegpositionsnummer, " +
                    "ba.fpFaktorVKzuPPS, ba.ppseinheitid, " +
                    "fap.aPositionsnummer, fap.fapgeloeschtid, fa.fpSollmenge AS fasoll, fa.fpSollmengeWE AS fasollWE, fa.fpZusatzmenge AS fazusatz, fa.fpZusatzmengeWE AS fazusatzWE, fa.azeichnungsnummer " +
                    "FROM lefzuordnung lefz " +
                    "JOIN varianten v on v.variantenid=lefz.variantenid AND lefz.bestellungartikelpositionid IS NULL " +
                    "JOIN basisartikel ba on v.basisartikelid=ba.basisartikelid " +
                    "JOIN fertigungsauftrag fa ON fa.auftragid=lefz.faid " + fakIDsuchqueryFA +
                    "JOIN fertigungsauftragsposition fap ON fap.positionid = lefz.fapagid " +
                    "JOIN feauftragbelegzuordnung fz ON fz.feauftragid=lefz.faid " +
                    "JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=v.variantenid " +
                    "JOIN einkaufbeleg b ON p.bestellungid=b.belegid " +
                    faidsuchqueryagid + "JOIN arbeitsgang ag ON ag.arbeitsgangid=lefz.arbeitsgangid " +
                    faidsuchqueryagid + "JOIN arbeitsgang agStamm ON ag.aarbeitsgangnummer = agStamm.aarbeitsgangnummer AND agStamm.kopienummer = 0 ";

                // Same work step restriction as in the first SELECT, again appended to the agStamm
                // join condition.
                if (arbeitsgangID > 0)
                    query += "AND agStamm.arbeitsgangid=" + arbeitsgangID + " ";

                // Vor allem für die Leistung der Suchtypenauswertung einfach nach Eigenleistungen rausgenommen, da der Eigenleistungskatalog deaktiviert ist
                query += "LEFT JOIN eigenleistung el ON el.arbeitsgangid=lefz.arbeitsgangid ";
                if (meldungsListe != null)
                    query += "LEFT JOIN leffehler fehler ON fehler.fapagID=lefz.fapagID OR fehler.BestellungArtikelPositionID=lefz.BestellungArtikelPositionID ";

                query += "LEFT JOIN lefablage lefa ON lefa.lefAblageID=lefz.lefAblageID " +
                           "LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid " +
                           "WHERE " + nWhere;
            }
            // Holds the closed state derived from the order position quantities. It is stored on
            // each accepted object as zeiterfassungAbgeschlossenFA.
            bool gesamtAbgeschlossen = true;

            using (IDataReaderEx rReaderZ = User.Current.Datenbankverbindung.getResultReaderEx(query, new Parameter[0]))
            {
                while (rReaderZ.Read())
                {
                    // Skips ids already taken and rows whose order position has fapgeloeschtid
                    // set. When the position join found no row, that column is NULL and the row
                    // passes this check.
                    if (!ergebnis.ContainsKey(rReaderZ.GetInt32("lefzuordnungID")) && rReaderZ.IsDBNull("fapgeloeschtid"))
                    {
                        // A row without a production order gets the enum's default value here.
                        FertigungsauftragTyp type = rReaderZ.IsDBNull("bFertigungsauftragTyp") ? default(FertigungsauftragTyp) : (FertigungsauftragTyp)rReaderZ.GetInt32("bFertigungsauftragTyp");

                        //Auftrag
                        if (type == FertigungsauftragTyp.Normal)
                        {
                            if (suchTyp == LEFsuchtyp.ANGEBOTE)
                                continue;
                        }
                        else
                        {
                            if (suchTyp == LEFsuchtyp.AUFTRÄGE)
                                continue;
                            if (suchTyp == LEFsuchtyp.AUFTRÄGE_ABGESCHLOSSEN)
                                continue;
                            if (suchTyp == LEFsuchtyp.AUFTRÄGE_NICHT_ABGESCHLOSSEN)
                                continue;
                        }


                        // A new object is created for each accepted row unless referenz is given,
                        // in which case that object is filled and the loop ends after the first
                        // accepted row.
                        LEFzuordnung cloneZuordnung = referenz == null ? new LEFzuordnung(faGetter, nutzerEinstellungen) : referenz;
                        // Without an order type, the row counts as own work when an eigenleistung
                        // row exists for the work step. Otherwise the bEigenleistung column of
                        // lefzuordnung decides.
                        bool istEigenleistung = rReaderZ.IsDBNull("bFertigungsauftragTyp") ? !rReaderZ.IsDBNull("eigenleistungid") : rReaderZ.GetInt16("bEigenleistung") == 1;

                        if (!rReaderZ.IsDBNull("fpekpmanuell"))
                            cloneZuordnung.ekpManuell = rReaderZ.GetDecimal("fpekpmanuell");

                        //Menge für die VKE ermitteln
                        if (!rReaderZ.IsDBNull("fasollwe") && !rReaderZ.IsDBNull("fazusatzwe") && !rReaderZ.IsDBNull("ppseinheitid") && !rReaderZ.IsDBNull("fpekpmanuell"))
                        {
                            try
                            {
                                WertEinheit we = (WE.GetWertEinheit(rReaderZ, "fasoll") + WE.GetWertEinheit(rReaderZ, "fazusatz"));
                                we.ConvertTo(EinheitenTabelle.GetEinheitByID(rReaderZ.GetInt32("ppseinheitid")));
                                if (rReaderZ.GetDecimal("fpFaktorVKzuPPS") > 0)
                                    cloneZuordnung.prodMengeVKE = we.Wert / rReaderZ.GetDecimal("fpFaktorVKzuPPS");
                            }
                            catch { }

                        }

                        //Prüfung ob AG offen ist
                        if (!rReaderZ.IsDBNull("fapsollwe") && !rReaderZ.IsDBNull("fapistwe") && !rReaderZ.IsDBNull("fapmehrwe"))
                        {
                            try
                            {
                                WertEinheit fapgesamt = (WE.GetWertEinheit(rReaderZ, "fapsoll") - WE.GetWertEinheit(rReaderZ, "fapmehr"));
                                fapgesamt = fapgesamt - WE.GetWertEinheit(rReaderZ, "fapist");

                                gesamtAbgeschlossen = fapgesamt.Wert <= 0;
                            }
                            catch { }
                        }
                        else
                            gesamtAbgeschlossen = true;


                        //Wenn der User Manuel Abgeschlossen hat
                        LEFabgeschlossen erfassungAbgeschlossen = (LEFabgeschlossen)rReaderZ.GetInt16("eZeiterfassungAbgesschossen");

                        //Korrektur/Änderung für die Neue Funktion werden die Offenes AG's nicht löschend aus den Daten sondern wird aus der Bedingung raus gelöset
                        if (erfassungAbgeschlossen == LEFabgeschlossen.AUTOMATISCH_JA && !gesamtAbgeschlossen)
                        {
                            erfassungAbgeschlossen = LEFabgeschlossen.AUTOMATISCH_NEIN;
                        }

                        if (erfassungAbgeschlossen == LEFabgeschlossen.AUTOMATISCH_NEIN && gesamtAbgeschlossen)
                        {
                            erfassungAbgeschlossen = LEFabgeschlossen.AUTOMATISCH_JA;
                        }




                        // A row is kept if its order type is not Normal, or if it is neither on a
                        // machine nor in a filing of type 1, or if it passes the open/closed
                        // filter. So only Normal orders on a machine or in a type 1 filing are
                        // filtered by state. Example: under ALLES_NICHT_ABGESCHLOSSEN, a machine
                        // row with state JA is dropped and one with NEIN is kept. Search types
                        // without an open/closed variant keep every row.
                        if (type != FertigungsauftragTyp.Normal ||
                            !((rReaderZ.GetNullsafeInt("lefMaschineID") > 0) || (!rReaderZ.IsDBNull("ablagetyp") && rReaderZ.GetInt16("ablagetyp") == 1))
                            ||
                            (!((suchTyp == LEFsuchtyp.ALLES_NICHT_ABGESCHLOSSEN || suchTyp == LEFsuchtyp.AUFTRÄGE_NICHT_ABGESCHLOSSEN) && (erfassungAbgeschlossen == LEFabgeschlossen.JA || erfassungAbgeschlossen == LEFabgeschlossen.AUTOMATISCH_JA))
                             &&
                             !((suchTyp == LEFsuchtyp.ALLES_ABGESCHLOSSEN || suchTyp == LEFsuchtyp.AUFTRÄGE_ABGESCHLOSSEN) && (erfassungAbgeschlossen == LEFabgeschlossen.NEIN || erfassungAbgeschlossen == LEFabgeschlossen.AUTOMATISCH_NEIN))))
                        {
                            // Columns without an alias, such as anzahlMitarbeiter, bBearbTyp,
                            // aBezeichnung or dateEndeUTC, come from lefz.*.
                            cloneZuordnung.agID = rReaderZ.GetNullsafeInt("agid");
                            cloneZuordnung.anzahlMitarbeiter = rReaderZ.GetInt32("anzahlMitarbeiter");
                            cloneZuordnung.artikelBezeichnung = rReaderZ.GetString("artbez");
                            cloneZuordnung.artikelNummer = rReaderZ.GetString("aartikelnummer");
                            cloneZuordnung.bearbTyp = (Bearbeitungstyp)rReaderZ.GetInt16("bBearbTyp");
                            cloneZuordnung.belegPosID = rReaderZ.GetNullsafeInt("BestellungArtikelPositionID");
                            cloneZuordnung.bezAG = rReaderZ.GetNullsafeString("agbez");
                            cloneZuordnung.bezeichnung = rReaderZ.GetString("aBezeichnung");
                            // The order label is the order kind's abbreviation followed by the
                            // order number, and it is set only when both columns are present.
                            if (!rReaderZ.IsDBNull("faeart") && !rReaderZ.IsDBNull("fanummer"))
                                cloneZuordnung.bezFA = FertigungsauftragArt.GetByID(rReaderZ.GetInt32("faeart")).Kürzel + rReaderZ.GetString("fanummer");
                            cloneZuordnung.endeZeitUTC = rReaderZ.GetDateTime("dateEndeUTC");
                            cloneZuordnung.fertigungsauftragTyp = type;
                            // Without a production order, the status falls back to Erstellt.
                            cloneZuordnung.fertigungsauftragStatus = rReaderZ.IsDBNull("faestatus") ? FertigungsauftragStatus.Erstellt : FertigungsauftragStatus.GetByID(rReaderZ.GetInt32("faestatus"));
                            cloneZuordnung.faID = rReaderZ.GetNullsafeInt("faID");
                            cloneZuordnung.fapAgID = rReaderZ.GetNullsafeInt("fapagID");
                            cloneZuordnung.id = rReaderZ.GetInt32("lefzuordnungID");
                            cloneZuordnung.IsEigenleistung = istEigenleistung;
                            cloneZuordnung.kommentar = rReaderZ.GetString("akommentar");
                            cloneZuordnung.lefAblageID = rReaderZ.GetNullsafeInt("lefAblageID");
                            cloneZuordnung.lefMaschineID = rReaderZ.GetNullsafeInt("lefMaschineID");
                            // The cast to int drops any fractional part of the target quantity.
                            cloneZuordnung.mengeAGsoll = (int)rReaderZ.GetNullsafeDecimal("fpMengeAGSoll");
                            cloneZuordnung.nettoMinutenAGEL = rReaderZ.GetInt32("dauerNettoAGorig");
                            // Keeps the net duration between 1 minute and the upper bound given
                            // here. This guarantees a positive span for the date clamping further
                            // down.
                            cloneZuordnung.nettoMinuten = Math.Max(1, Math.Min(1052640, rReaderZ.GetInt32("dauerNettoVorab")));
                            cloneZuordnung.nummerAG = rReaderZ.GetString("aagNummer");
                            // Without an order position, the position label comes from
                            // lefzuordnung's own apositionAGinFA column.
                            cloneZuordnung.PositionAGinFA = cloneZuordnung.fapAgID == 0 ? rReaderZ.GetString("apositionAGinFA") : rReaderZ.GetString("aPositionsnummer");
                            cloneZuordnung.preisFL = rReaderZ.GetDecimal("fpPreis");
                            //Umrechnung in Stellen ohne Rundungen
                            cloneZuordnung.tsMaschNettoRatioFeiertag = Math.Max(0.0, Math.Min(1.0, rReaderZ.GetInt32("tsMaschNettoRatioFeiertag") * 0.000001));
                            cloneZuordnung.tsMaschNettoRatioSamstag = Math.Max(0.0, Math.Min(1.0, rReaderZ.GetInt32("tsMaschNettoRatioSamstag") * 0.000001));
                            cloneZuordnung.tsMaschNettoRatioSonntag = Math.Max(0.0, Math.Min(1.0, rReaderZ.GetInt32("tsMaschNettoRatioSonntag") * 0.000001));
                            cloneZuordnung.tsMaschNettoRatioWerktag = Math.Max(0.01, Math.Min(1.0, rReaderZ.GetInt32("tsMaschNettoRatioWerktag") * 0.000001));
                            cloneZuordnung.startZeitUTC = rReaderZ.GetDateTime("dateStartUTC");
                            cloneZuordnung.variantenID = rReaderZ.GetInt32("variantenid");
                            cloneZuordnung.zeiterfassungAbgeschlossenFA = gesamtAbgeschlossen;
                            cloneZuordnung.ZeiterfassungAbgeschlossenManuell = erfassungAbgeschlossen == LEFabgeschlossen.JA || erfassungAbgeschlossen == LEFabgeschlossen.AUTOMATISCH_JA;
                            cloneZuordnung.ZeiterfassungAusFA = erfassungAbgeschlossen == LEFabgeschlossen.KEIN_WERT || erfassungAbgeschlossen == LEFabgeschlossen.AUTOMATISCH_JA;
                            // etyp is lefzuordnung's own type column; the filing type was selected
                            // under the alias ablagetyp so the two do not clash.
                            cloneZuordnung.zuordTyp = (LEFzuordnungTyp)rReaderZ.GetInt16("etyp");


                            // Any machine id forces the type MASCHINE, whatever etyp held.
                            if (cloneZuordnung.lefMaschineID > 0)
                                cloneZuordnung.zuordTyp = LEFzuordnungTyp.MASCHINE;

                            //Fügt Infos für den 2ten Block vorgezogen ein
                            //vorbeugen der bestehenden Probleme

                            if (cloneZuordnung.belegPosID > 0)
                            {
                                cloneZuordnung.faEnde = DateTime.MinValue;
                            }
                            else if (!rReaderZ.IsDBNull("dateWunschFertig"))
                            {
                                cloneZuordnung.faEnde = rReaderZ.GetDateTime("dateWunschFertig");
                            }

                            cloneZuordnung.zeichnungsnummer = rReaderZ.GetNullsafeString("azeichnungsnummer");

                            // Clamps start and end into MINDATE..MAXDATE while keeping at least
                            // nettoMinuten between them, and the order of these steps matters.
                            // Example: start MAXDATE minus 10 minutes with 60 net minutes gives
                            // start MAXDATE minus 60. The last check then raises end to MAXDATE.
                            if (cloneZuordnung.startZeitUTC < LeitstandEF.MINDATE)
                            {
                                cloneZuordnung.startZeitUTC = LeitstandEF.MINDATE;
                            }
                            if (cloneZuordnung.startZeitUTC > LeitstandEF.MAXDATE.AddMinutes(-cloneZuordnung.nettoMinuten))
                            {
                                cloneZuordnung.startZeitUTC = LeitstandEF.MAXDATE.AddMinutes(-cloneZuordnung.nettoMinuten);
                            }
                            if (cloneZuordnung.endeZeitUTC < LeitstandEF.MINDATE.AddMinutes(cloneZuordnung.nettoMinuten))
                            {
                                cloneZuordnung.endeZeitUTC = LeitstandEF.MINDATE.AddMinutes(cloneZuordnung.nettoMinuten);
                            }
                            if (cloneZuordnung.endeZeitUTC > LeitstandEF.MAXDATE)
                            {
                                cloneZuordnung.endeZeitUTC = LeitstandEF.MAXDATE;
                            }
                            if (cloneZuordnung.endeZeitUTC < cloneZuordnung.startZeitUTC.AddMinutes(cloneZuordnung.nettoMinuten))
                            {
                                cloneZuordnung.endeZeitUTC = cloneZuordnung.startZeitUTC.AddMinutes(cloneZuordnung.nettoMinuten);
                            }

                            // Error entries for work steps use the positive fapAgID as key, and
                            // those for voucher positions use the negative belegPosID, so both
                            // kinds share one list without colliding. The first row seen for a key
                            // wins.
                            if (meldungsListe != null && !rReaderZ.IsDBNull("optionen"))
                            {
                                if (cloneZuordnung.fapAgID > 0)
                                {
                                    if (!meldungsListe.ContainsKey(cloneZuordnung.fapAgID))
                                    {
                                        meldungsListe.Add(cloneZuordnung.fapAgID, new LEFfehlerArbeitsgang(cloneZuordnung.fapAgID, 0, rReaderZ.GetInt32("optionen")));
                                    }

                                }
                                else
                                {
                                    if (cloneZuordnung.belegPosID > 0)
                                    {
                                        if (!meldungsListe.ContainsKey(-cloneZuordnung.belegPosID))
                                        {
                                            meldungsListe.Add(-cloneZuordnung.belegPosID, new LEFfehlerArbeitsgang(0, cloneZuordnung.belegPosID, rReaderZ.GetInt32("optionen")));
                                        }
                                    }
                                }
                            }

                            // Direct voucher position of this row. Unit price is total divided by
                            // quantity, then divided by fpkurs when that is not zero, and when
                            // ebruttonetto is 0 the tax share is divided out. Example: 238 for
                            // quantity 2 gives 119, and with 19 percent tax that becomes 100. A
                            // quantity of 0 leaves the total as the price.
                            if (!rReaderZ.IsDBNull("belegtyp"))
                            {
                                decimal preis = rReaderZ.GetDecimal("fpGesamtpreis");

                                if (rReaderZ.GetDecimal("fpMengeBeleg") > 0)
                                    preis /= rReaderZ.GetDecimal("fpMengeBeleg");

                                var buffer = rReaderZ.GetNullsafeDecimal("fpkurs");
                                if (buffer != 0)
                                    preis /= buffer;

                                if (!rReaderZ.IsDBNull("ebruttonetto") && rReaderZ.GetInt16("ebruttonetto") == 0)
                                {
                                    var buffer2 = 1 + 0.01m * rReaderZ.GetNullsafeDecimal("fpsteuersatz");
                                    if (buffer2 != 0)
                                        preis /= buffer2;
                                }


                                // The voucher quantity is expressed in sales units by dividing by
                                // the base article's sales-to-PPS factor, when that factor is
                                // positive.
                                decimal menge = rReaderZ.GetDecimal("fpMengeBeleg");

                                if (rReaderZ.GetDecimal("fpFaktorVKzuPPS") > 0)
                                    menge /= rReaderZ.GetDecimal("fpFaktorVKzuPPS");


                                DateTime lieferfrist = rReaderZ.GetDateTime("dateLieferfrist");
                                // For this one voucher type, the due date is taken from
                                // dateFaellig2 instead of the delivery deadline, and it becomes
                                // MinValue when that column is NULL.
                                if (rReaderZ.GetInt32("belegtyp") == -2147483647)
                                {
                                    if (rReaderZ.IsDBNull("dateFaellig2"))
                                        lieferfrist = DateTime.MinValue;
                                    else
                                        lieferfrist = rReaderZ.GetDateTime("dateFaellig2");
                                }



                                // Created with id 0 and not put into belegeZuordnungenBuffer, so
                                // the purchase factor pass below never adjusts this assignment.
                                cloneZuordnung.belegZuordnungen.Add(
                                    new LEFbelegZuordnung(0,
                                    rReaderZ.GetInt32("bestellungartikelpositionenid"),
                                    rReaderZ.GetString("abelegpositionsnummer"),
                                    BelegeToolkit.BelegTypKurzzeichen((BelegTyp)rReaderZ.GetInt32("belegtyp")) + rReaderZ.GetInt64("belegnummer"),
                                    rReaderZ.GetString("kundennummer"),
                                    rReaderZ.GetString("alieferantenbez"),
                                    preis,
                                    menge,
                                    rReaderZ.GetInt32("variantenid"),
                                    lieferfrist));
                            }
                            cloneZuordnung.deleted = false;

                            // The colour comes from the production order or from the kopienummer-0
                            // work step id, depending on the user setting FarbeNachFA.
                            cloneZuordnung.BgColor = nutzerEinstellungen.FarbeNachFA ? LeitstandEFfarben.GetFarbeFertigungsauftrag(cloneZuordnung.faID) : LeitstandEFfarben.GetFarbeArbeitsgang(rReaderZ.GetNullsafeInt("stammagid"));

                            ergebnis.Add(cloneZuordnung.id, cloneZuordnung);

                            // With referenz, only one object can be filled, so reading stops after
                            // the first accepted row.
                            if (referenz != null)
                                break;
                        }
                    }
                }
            }

            // An empty result with referenz means the requested assignment was not found or was
            // filtered out.
            if (referenz != null && ergebnis.Count == 0)
                throw new ZephirRecordNotFoundException(Sprachtools.Translate("Zuordnungsobjekt nicht gefunden"));

            // Belege holen

            query = "SELECT lefz.lefzuordnungid, b.alieferantenbez, b.kundennummer, b.belegnummer, b.belegtyp, p.fpGesamtpreis, p.fpmenge, ba.fpFaktorVKzuPPS,b.fpkurs,b.ebruttonetto,s.fpsteuersatz, " +
                "p.bestellungartikelpositionenid, p.artikelid, fz.zuordnungid, fz.fpmenge AS zuomenge, p.dateLieferfrist, p.dateFaellig2, p.abelegpositionsnummer " +
                "FROM lefzuordnung lefz " +
                "JOIN feauftragbelegzuordnung fz ON fz.feauftragid=lefz.faid " +
                "JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=lefz.variantenid " +
                "JOIN einkaufbeleg b ON p.bestellungid=b.belegid " +
                "JOIN varianten v on v.variantenid = lefz.variantenid " +
                "JOIN basisartikel ba on v.basisartikelid = ba.basisartikelid " +
                "LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid ";

            // This second pass lists voucher positions linked to each assignment's production
            // order through feauftragbelegzuordnung, where the position article equals the
            // variant. It applies where and whereBeleg together with AND, but not the search type
            // conditions.
            if (where != "")
            {
                query += "WHERE (" + where + (whereBeleg == "" ? ")" : ") AND (" + whereBeleg + ")");
            }
            else if (whereBeleg != "")
            {
                query += "WHERE " + whereBeleg;
            }

            using (DataReaderEx rReader = User.Current.Datenbankverbindung.getResultReaderEx(query, new Parameter[0]))
            {
                while (rReader.Read())
                {
                    LEFzuordnung cloneZuordnung;
                    // Rows for ids that the first pass did not accept are ignored.
                    if (ergebnis.TryGetValue(rReader.GetInt32("lefzuordnungid"), out cloneZuordnung))
                    {
                        // Here the price is divided by rate and tax before being divided by
                        // quantity. The result is the same as in the first pass.
                        decimal preis = rReader.GetDecimal("fpGesamtpreis");

                        decimal buffer = rReader.GetNullsafeDecimal("fpkurs");
                        if (buffer != 0)
                            preis /= buffer;

                        if (!rReader.IsDBNull("ebruttonetto") && rReader.GetInt16("ebruttonetto") == 0)
                        {
                            var buffer2 = 1 + 0.01m * rReader.GetNullsafeDecimal("fpsteuersatz");
                            if (buffer2 != 0)
                                preis /= buffer2;
                        }


                        if (rReader.GetDecimal("fpMenge") > 0)
                            preis /= rReader.GetDecimal("fpMenge");

                        // The quantity is the amount booked on the assignment (zuomenge), not the
                        // full position quantity.
                        decimal menge = rReader.GetDecimal("zuomenge");
                        if (rReader.GetDecimal("fpFaktorVKzuPPS") > 0)
                            menge /= rReader.GetDecimal("fpFaktorVKzuPPS");

                        DateTime lieferfrist = rReader.GetDateTime("dateLieferfrist");
                        if (rReader.GetInt32("belegtyp") == -2147483647)
                        {
                            if (rReader.IsDBNull("dateFaellig2"))
                                lieferfrist = DateTime.MinValue;
                            else
                                lieferfrist = rReader.GetDateTime("dateFaellig2");
                        }

                        LEFbelegZuordnung belegZuordnung;
                        // A zuordnungid seen before reuses the existing object, so its price and
                        // quantity stay as computed from the first row. The values computed in
                        // this row are then unused.
                        if (belegeZuordnungenBuffer.Keys.Contains(rReader.GetInt32("zuordnungid")))
                        {
                            belegZuordnung = belegeZuordnungenBuffer[rReader.GetInt32("zuordnungid")];
                        }
                        else
                        {
                            belegZuordnung = new LEFbelegZuordnung(rReader.GetInt32("zuordnungid"),
                            rReader.GetInt32("bestellungartikelpositionenid"),
                            rReader.GetString("abelegpositionsnummer"),
                            BelegeToolkit.BelegTypKurzzeichen((BelegTyp)rReader.GetInt32("belegtyp")) + rReader.GetInt64("belegnummer"),
                            rReader.GetString("kundennummer"),
                            rReader.GetString("alieferantenbez"),
                            preis,
                            menge,
                            rReader.GetInt32("artikelid"),
                            lieferfrist);
                            belegeZuordnungenBuffer.Add(rReader.GetInt32("zuordnungid"), belegZuordnung);
                        }
                        cloneZuordnung.belegZuordnungen.Add(belegZuordnung);
                    }
                }
            }

            LEFzuordnung actZ = null;

            // Einzeltage haben
            query = "SELECT * FROM lefzuordnungtag WHERE LEFzuordnungID IN(";
            // first records whether mquery already holds an id, which decides whether a comma is
            // needed. Each time 500 ids are collected a query runs and the text resets, and the
            // tail runs after the loop. Example: 1200 ids run at 500, 1000 and then for 200;
            // exactly 1000 ids need no tail query, and no ids means no query.
            bool first = false;
            string mquery = query;
            for (int i = 0; i < ergebnis.Keys.Count; i++)
            {
                mquery += first ? "," + ergebnis.Keys[i] : ergebnis.Keys[i].ToString();
                first = true;
                if ((i + 1) % 500 == 0)
                {
                    // ORDER BY dateDatum makes each assignment's day entries arrive in date order
                    // within a batch.
                    using (IDataReaderEx rReaderT = User.Current.Datenbankverbindung.getResultReaderEx(mquery + ") ORDER BY dateDatum", new Parameter[0]))
                    {
                        while (rReaderT.Read())
                        {
                            // Every returned id is present in ergebnis, because the IN list is
                            // built from its keys.
                            actZ = ergebnis[rReaderT.GetInt32("LEFzuordnungID")];
                            actZ.einzeltage.Add(new LEFzuordnungTag(
                                rReaderT.GetInt32("LEFzuordnungTagID"),
                                actZ,
                                rReaderT.GetDateTime("dateDatum"),
                                rReaderT.GetInt32("nettoMinutenProTag"),
                                rReaderT.GetInt16("bWarnungAnzeigen") == 1
                                ));
                        }
                    }
                    first = false;
                    mquery = query;
                }
            }
            // Runs the remaining ids that did not fill a complete batch of 500.
            if (first)
            {
                using (IDataReaderEx rReaderT = User.Current.Datenbankverbindung.getResultReaderEx(mquery + ") ORDER BY dateDatum", new Parameter[0]))
                {
                    while (rReaderT.Read())
                    {
                        actZ = ergebnis[rReaderT.GetInt32("LEFzuordnungID")];
                        actZ.einzeltage.Add(new LEFzuordnungTag(
                            rReaderT.GetInt32("LEFzuordnungTagID"),
                            actZ,
                            rReaderT.GetDateTime("dateDatum"),
                            rReaderT.GetInt32("nettoMinutenProTag"),
                            rReaderT.GetInt16("bWarnungAnzeigen") == 1
                            ));
                    }
                }
            }

            LEFbelegZuordnung actZA = null;

            // Einkaufsfaktoren ermitteln
            query = "SELECT DISTINCT fz.zuordnungid, e.fpfaktorekzuvk, e.bFaktorVkZuEk " +
                "FROM feauftragbelegzuordnung fz " +
                "JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid " +
                "JOIN lieferantenartikelstamm l ON l.lieferantenartikelstammid=p.lieferantenartikelstammid " +
                "JOIN einkauffaktor e ON l.ekfaktorid=e.ekfaktorid AND e.fpfaktorekzuvk>0 AND e.fpfaktorekzuvk != 1 " +
                "WHERE fz.zuordnungid IN(";
            // The factor query only returns assignments whose purchase factor is positive and not
            // 1. It is batched over the buffer keys in the same way as the day entries.
            first = false;
            mquery = query;
            for (int i = 0; i < belegeZuordnungenBuffer.Keys.Count; i++)
            {
                mquery += first ? "," + belegeZuordnungenBuffer.Keys[i] : belegeZuordnungenBuffer.Keys[i].ToString();
                first = true;
                if ((i + 1) % 500 == 0)
                {
                    using (IDataReaderEx rReaderT = User.Current.Datenbankverbindung.getResultReaderEx(mquery + ")", new Parameter[0]))
                    {
                        while (rReaderT.Read())
                        {
                            bool bFaktorVkZuEk = false;
                            if (!rReaderT.IsDBNull("bFaktorVkZuEk"))
                                bFaktorVkZuEk = rReaderT.GetBoolean("bFaktorVkZuEk");
                            // A NULL factor, read as 0, becomes 1. When bFaktorVkZuEk is set, the
                            // factor is inverted. Example: MengeVKE 20 with factor 4 gives 5, or
                            // 80 when inverted.
                            decimal faktor = rReaderT.GetNullsafeDecimal("fpfaktorekzuvk");
                            if (faktor == 0)
                                faktor = 1;
                            if (bFaktorVkZuEk)
                                faktor = 1 / faktor;
                            actZA = belegeZuordnungenBuffer[rReaderT.GetInt32("zuordnungid")];
                            actZA.MengeVKE /= faktor;
                        }
                    }
                    first = false;
                    mquery = query;
                }
            }
            // Applies the factors for the remaining assignment ids that did not fill a complete
            // batch.
            if (first)
            {
                using (IDataReaderEx rReaderT = User.Current.Datenbankverbindung.getResultReaderEx(mquery + ")", new Parameter[0]))
                {
                    while (rReaderT.Read())
                    {
                        bool bFaktorVkZuEk = false;
                        if (!rReaderT.IsDBNull("bFaktorVkZuEk"))
                            bFaktorVkZuEk = rReaderT.GetBoolean("bFaktorVkZuEk");
                        decimal faktor = rReaderT.GetNullsafeDecimal("fpfaktorekzuvk");
                        if (faktor == 0)
                            faktor = 1;
                        if (bFaktorVkZuEk)
                            faktor = 1 / faktor;
                        actZA = belegeZuordnungenBuffer[rReaderT.GetInt32("zuordnungid")];
                        actZA.MengeVKE /= faktor;
                    }
                }
            }


            // SortedList.Values is a read-only list in ascending key order, so callers get the
            // assignments sorted by id.
            return ergebnis.Values;
        }
    }
}
