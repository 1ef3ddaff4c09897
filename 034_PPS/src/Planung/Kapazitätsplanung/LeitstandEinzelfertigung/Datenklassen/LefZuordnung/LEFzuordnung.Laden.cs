/*
 * Loads scheduling-board assignment records (LEFzuordnung) from the database under different
 * filters and computes derived values for a single record. Most static loaders only build a SQL
 * WHERE fragment, sometimes with a second fragment for order and customer tables, and pass it to
 * Load together with a LEFsuchtyp and an optional message list; LadeFaIDs and the count and
 * duration lookups query the database directly. On the instance side, BerechneNettoAusBrutto
 * splits the record's time span into local calendar days and turns gross minutes into net minutes.
 * For each day it uses that day's entry from einzeltage, which SortiereEinzeltageFallsNötig first
 * deduplicates and sorts, or otherwise the holiday, weekend or weekday ratio. KollidiertMit and
 * IsVisible are overlap tests, one in time and one on screen.
 */
using WindowsControlLibrary.Interfaces;
using System;
using System.Text;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using WindowsControlLibrary;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
    public partial class LEFzuordnung : IFertigungsauftragGetter, IDatensatz, IDatabaseRow
    {
        /// <summary>
        /// Computes net minutes for the span startZeitUTC..endeZeitUTC; for records that are not
        /// machine assignments all outputs stay 0 and maxFaktor stays 1. netto uses the ratio for
        /// each day type, nettoMax uses the max factors, and nettoMin collects only the days
        /// covered by an Einzeltag entry.
        /// </summary>
        private void BerechneNettoAusBrutto(out double netto, out double nettoMin, out double nettoMax, out double maxFaktor, DateTime startZeitUTC, DateTime endeZeitUTC)
        {
            double brutto;
            double maxFakWerktag;
            double maxFakSamstag;
            double maxFakSonntag;
            double maxFakFeiertag;

            netto = 0.0;
            nettoMin = 0.0;
            nettoMax = 0.0;
            maxFaktor = 1.0;

            if (!IstMaschinenZuordnung) return;


            // einzeltage must be ascending and free of duplicate dates, because the loop below
            // walks it with the forward-only index j.
            SortiereEinzeltageFallsNötig();
            ArrayList feiertage = GetFeiertage(startZeitUTC, endeZeitUTC);
            // The ratio fields passed by ref and the max factors returned here are the multipliers
            // for days without an Einzeltag entry; maxFaktor goes straight back to the caller.
            GetRaten(ref tsMaschNettoRatioWerktag, ref tsMaschNettoRatioSamstag, ref tsMaschNettoRatioSonntag, ref tsMaschNettoRatioFeiertag, out maxFakWerktag, out maxFakSamstag, out maxFakSonntag, out maxFakFeiertag, out maxFaktor);

            DateTime von, bis, rundeAufVon, rundeAufBis;
            int i = 0, j = 0;

            bool hatEinzeltag;
            bool istFeiertag;
            double nettoForTag;
            
            // Days are iterated in local time so that weekday, holiday and Einzeltag dates match
            // the local calendar, while the minute arithmetic stays in UTC.
            von = startZeitUTC.ToLocalTime().Date;
            bis = endeZeitUTC.ToLocalTime().Date;

            // vorher is the UTC start of the current day slice; the first slice begins at the real
            // start time, not at midnight.
            DateTime vorher = startZeitUTC;
            DateTime tagInSchleife = von;
            while (tagInSchleife<=bis)
            {
                // Each slice ends at the next local midnight, converted to UTC and capped at the
                // end time. Example: a start at 22:00 local on day D and an end at 02:00 on D+1
                // give a 120-minute slice for D and a 120-minute slice for D+1, assuming no clock
                // change in between.
                rundeAufBis = tagInSchleife.AddDays(1);

                rundeAufVon = rundeAufBis.ToUniversalTime();
                if (rundeAufVon > endeZeitUTC) rundeAufVon = endeZeitUTC;

                // Summed over all slices, brutto equals the whole span in minutes.
                brutto = (rundeAufVon - vorher).TotalMinutes;

                // j only moves forward and stops at the last index, so the lookup stays in range
                // and needs one pass over einzeltage for the whole span; this relies on the days
                // rising and the list being sorted.
                if (einzeltage.Count > 0)
                {
                    while (j < einzeltage.Count - 1 && einzeltage[j].DatumLokal < tagInSchleife) ++j;
                    hatEinzeltag = einzeltage[j].DatumLokal == tagInSchleife;
                }
                else
                {
                    hatEinzeltag = false;
                }
                // A day with its own Einzeltag entry lets that entry derive its net minutes from
                // brutto, and the same value is added to netto, nettoMin and nettoMax.
                if (hatEinzeltag)
                {
                    nettoForTag =einzeltage[j].NettoMinuten(brutto);
                    netto+= nettoForTag;
                    nettoMin+= nettoForTag;
                    nettoMax += nettoForTag;
                }
                else
                {
                    // Uses the same forward-only scan for holidays through index i; a day counts
                    // as a holiday when an entry of feiertage equals the local midnight of the
                    // current day.
                    if (feiertage.Count > 0)
                    {
                        while (i < feiertage.Count - 1 && ((DateTime)feiertage[i]) < tagInSchleife) ++i;
                        istFeiertag = ((DateTime)feiertage[i]) == tagInSchleife;
                    }
                    else
                    {
                        istFeiertag = false;
                    }
                    // Precedence: a holiday overrides Saturday and Sunday, and only the remaining
                    // days use the weekday ratio.
                    if (istFeiertag)
                    {
                        netto += brutto * tsMaschNettoRatioFeiertag;
                        nettoMax += brutto * maxFakFeiertag;
                    }
                    else if (tagInSchleife.DayOfWeek == DayOfWeek.Saturday)
                    {
                        netto += brutto * tsMaschNettoRatioSamstag;
                        nettoMax += brutto * maxFakSamstag;
                    }
                    else if (tagInSchleife.DayOfWeek == DayOfWeek.Sunday)
                    {
                        netto += brutto * tsMaschNettoRatioSonntag;
                        nettoMax += brutto * maxFakSonntag;
                    }
                    else
                    {
                        netto += brutto * tsMaschNettoRatioWerktag;
                        nettoMax += brutto * maxFakWerktag;
                    }
                }
                
                // Advances to the next local day; the next slice starts where this one was capped.
                tagInSchleife = rundeAufBis;
                vorher = rundeAufVon;
            }
            return;
        }

        /// <summary>
        /// kollidiert mit einem/mehreren beliebigen Datensatz(sätzen).
        /// </summary>
        /// <param name="lefz">Datensatz mit dem die Kollision geprüft werden soll</param>
        /// <returns>true bei Kollision</returns>
        public bool KollidiertMit(LEFzuordnung lefz)
        {
            // Standard interval overlap with strict comparisons, so records that only touch, where
            // one ends exactly when the other starts, do not collide.
            if ((lefz.endeZeitUTC > startZeitUTC) && (lefz.startZeitUTC < endeZeitUTC))
                return true;
            if ((startZeitUTC > lefz.endeZeitUTC) && (endeZeitUTC < lefz.startZeitUTC))
                return true;

            return false;
        }

        /// <summary>
        /// prüft ob der Eintrag auf dem Bildschirm zu sehen ist
        /// </summary>
        /// <param name="offsetX">X-Ausgangspunkt des Zeitbereichs</param>
        /// <param name="offsetY">Y-Ausgangspunkt des Zeitbereichs</param>
        /// <param name="widthDrawPanel">Breitenausdehnung des Zeitbereichs</param>
        /// <param name="heightDrawPanel">Höhenausdehnung des Zeitbereichs</param>
        public bool IsVisible(int offsetX, int offsetY, int widthDrawPanel, int heightDrawPanel)
        {
            // Rectangle overlap between the drawn entry and the visible panel area shifted by the
            // scroll offset; edges are inclusive, so an entry touching the border still counts as
            // visible.
            return (DrawCoordRight >= offsetX) && (DrawCoordLeft <= widthDrawPanel + offsetX) && (DrawCoordBottom >= offsetY) && (DrawCoordTop <= heightDrawPanel + offsetY);
        }

        /// <summary>
        /// Counts the assignments that reference the given Ablage; 0 means the Ablage is unused,
        /// which is also returned when the reader yields no row.
        /// </summary>
        public static int LEFablageBenutzt(int lefAblageID)
        {
            using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx("SELECT COUNT(*) AS CNT FROM lefzuordnung WHERE lefablageid=" + lefAblageID))
            {
                if (rd.Read())
                {
                    return rd.GetInt32("CNT");
                }
            }
            return 0;
        }


        /// <summary>
        /// Reads the original net duration stored for the same work step and processing type. The
        /// step is identified by fapAgID when that is positive, otherwise by the order position ID
        /// together with the step's position text; 0 comes back when nothing matches.
        /// </summary>
        public static int LadeNettoMinutenLautAG(LEFzuordnung lefz, Bearbeitungstyp bearbTyp)
        {
            string where;
            
            if (lefz.fapAgID > 0)
            {
                where = "fapagID=" + lefz.fapAgID;
            }
            else
            {
                where = "BestellungArtikelPositionID=" + lefz.WaWiAngebotPositionID
                        + " AND apositionAGinFA='" + DbTools.Escape(lefz.PositionAGinFA)
                        + "'";
            }
            

            // LIMIT 1 without ORDER BY returns any one matching row, so if rows of one step carry
            // different values, which value comes back is not defined.
            string query = "SELECT dauerNettoAGorig FROM lefzuordnung WHERE " + where
                            + " AND bbearbTyp=" + (int)bearbTyp + " LIMIT 1";
            using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(query))
            {
                if (rd.Read())
                {
                    return rd.GetInt32("dauerNettoAGorig");
                }
            }
            return 0;
        }

        /// <summary>
        /// Guarantees a non-null einzeltage list sorted by DatumLokal for BerechneNettoAusBrutto. A
        /// single pass drops each entry whose date equals the one before it, calling Delete on it,
        /// and notes whether any date goes backwards; only in that case is the list replaced by a
        /// sorted copy.
        /// </summary>
        private void SortiereEinzeltageFallsNötig()
        {
            if(einzeltage == null)
            {
                einzeltage = new List<LEFzuordnungTag>();
            }
            if(einzeltage.Count < 2)
            {
                return; //0 oder 1 Element ist immer sortiert
            }
            bool sortiert = true;
            DateTime dTmp = einzeltage[0].DatumLokal;
            for(int i=1; i<einzeltage.Count; ++i)
            {
                // Removing at i shifts the next entry into slot i, so --i re-examines that slot
                // while dTmp stays the date of the kept entry. Example: dates A, A, B leave A, B,
                // and the list counts as sorted. Only duplicates that sit next to each other in
                // the current order are removed here.
                if(einzeltage[i].DatumLokal == dTmp)
                {
                    einzeltage[i].Delete();
                    einzeltage.RemoveAt(i);
                    --i;
                    continue;
                }
                if(einzeltage[i].DatumLokal < dTmp)
                {
                    sortiert = false;
                }
                dTmp = einzeltage[i].DatumLokal;
            }

            if(sortiert)
            {
                return; 
            }

            einzeltage = QuickSortEinzeltage(einzeltage);
        }

        /// <summary>
        /// Returns a new list sorted ascending by DatumLokal; a list with fewer than two entries is
        /// returned as it is. The middle element is the pivot. Despite their names, pivotliste
        /// collects earlier dates, unten collects later dates and oben collects entries equal to
        /// the pivot. Example: dates 3, 1, 2 pick pivot 1 and give [] + [1] + sort(3, 2); that
        /// recursion picks pivot 2 and yields [2, 3], so the result is 1, 2, 3.
        /// </summary>
        private List<LEFzuordnungTag> QuickSortEinzeltage(List<LEFzuordnungTag> list)
        {
            if(list.Count < 2)
            {
                return list;
            }
            List<LEFzuordnungTag> pivotliste = new List<LEFzuordnungTag>(list.Count);
            List<LEFzuordnungTag> unten = new List<LEFzuordnungTag>(list.Count);
            List<LEFzuordnungTag> oben = new List<LEFzuordnungTag>(1);
            foreach(LEFzuordnungTag tmp in list)
            {
                if (tmp.DatumLokal < list[list.Count >> 1].DatumLokal)
                {
                    pivotliste.Add(tmp);
                }
                else if (tmp.DatumLokal > list[list.Count >> 1].DatumLokal)
                {
                    unten.Add(tmp);
                }
                else //Pivotelement
                {
                    oben.Add(tmp);
                }
            }
            if(pivotliste.Count > 1)
            {
                pivotliste = QuickSortEinzeltage(pivotliste);
            }
            // Concatenating earlier + equal + later produces ascending order, and entries with the
            // same date keep their relative order.
            pivotliste.AddRange(oben);
            if(unten.Count > 1)
            {
                unten = QuickSortEinzeltage(unten);
            }
            pivotliste.AddRange(unten);

            return pivotliste;
        }

        /// <summary>
        /// lädt alle Zuordnungen, die mit der gegebenen verwand, also derselbe AG im selben Auftrag
        /// </summary>
        public static IList<LEFzuordnung> LadeEinträgeVerwandt(int lefzID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            // Reads the keys of the given record first. Related records are those that share its
            // fapagID, or, when that is NULL, its order position and position text; the record
            // itself is always excluded.
            string sel = "SELECT fapagid, bestellungartikelpositionid, apositionaginfa FROM lefzuordnung WHERE lefzuordnungid=" + lefzID;
            using (DataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(sel))
            {
                if (rd.Read())
                {
                    if (!rd.IsDBNull("fapagID"))
                    {
                        return Load(null, "lefz.fapagID=" + rd.GetInt32("fapagID") + " AND LEFzuordnungID != " + lefzID, "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                    }
                    else if (!rd.IsDBNull("BestellungArtikelPositionID"))
                    {
                        return Load(null, "lefz.BestellungArtikelPositionID=" + rd.GetInt32("BestellungArtikelPositionID") + " AND lefz.apositionAGinFA='" + DbTools.Escape(rd.GetString("apositionAGinFA")) + "' AND LEFzuordnungID != " + lefzID, "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                    }
                }
            }
            // An empty list comes back when the record does not exist or both keys are NULL.
            return new List<LEFzuordnung>(new LEFzuordnung[0]);
        }

        public static IList<LEFzuordnung> LadeEinträgeOhneBezug(SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            // Loads records placed neither on a machine nor in an Ablage, with no time
            // restriction.
            return Load(null, "lefz.lefMaschineID IS NULL AND lefz.LEFablageID IS NULL", "", 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.ALLES);
        }
        /// <summary>
        /// lädt alle Maschinen- und Ablagezuordnungen im Zeitraum, optional gefiltert nach Kunde, Arbeitsgang, Variante, Fertigungsauftrag und Maschine
        /// </summary>
        public static IList<LEFzuordnung> LadeEinträge(DateTime vonLokal, DateTime bisLokal, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, LEFsuchtyp suchTyp, int kundeID, int arbeitsgangID, int variantenID, int fertigungsauftragID, int lefMaschineID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            // The time filter keeps records that overlap the window, inclusive at both ends: they
            // start no later than bisLokal and end no earlier than vonLokal, both converted to UTC
            // to match the stored UTC columns.
            string where = "(lefz.lefMaschineID IS NOT NULL OR lefz.LEFablageID IS NOT NULL) AND  lefz.dateStartUTC<= '" + DbTools.DateTimeToDBValue(bisLokal.ToUniversalTime()) + "' AND lefz.dateEndeUTC>= '" + DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "'";
            // A filter ID of 0 or less disables that filter. The customer condition goes into
            // Load's separate second fragment rather than the main WHERE, and arbeitsgangID is
            // passed to Load as a number.
            string kundeWhere = kundeID > 0 ? "b.geschaeftspartnerID=" + kundeID : "";
            if (variantenID > 0) where += " AND v.variantenid=" + variantenID;
            if (fertigungsauftragID > 0) where += " AND lefz.faid=" + fertigungsauftragID;
            if (lefMaschineID > 0) where += " AND lefz.lefmaschineid=" + lefMaschineID;

            return Load(null, where, kundeWhere, arbeitsgangID, faGetter, nutzerEinstellungen, meldungsListe, suchTyp);
        }

        public static IList<LEFzuordnung> LadeEinträge(DateTime vonLokal, DateTime bisLokal, int[] lefMaschinenIDs, int[] lefAblageIDs, bool nurMitArbeitskräften, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {

            // The machine and Ablage ID lists become IN clauses joined by OR. Example: machines 4
            // and 7 with Ablage 2 give "lefz.lefMaschineID IN (4,7) OR lefz.lefAblageID IN (2)".
            // Null or empty arrays add no restriction, so with both empty only the time window
            // applies.
            string wherePart = "";
            if ((lefMaschinenIDs != null) && (lefMaschinenIDs.Length > 0))
            {
                wherePart = "lefz.lefMaschineID IN (" + lefMaschinenIDs[0];
                for(int i=1; i<lefMaschinenIDs.Length; ++i)
                {
                    wherePart+=","+lefMaschinenIDs[i];
                }
                wherePart+=")";
            }

            if ((lefAblageIDs != null) && (lefAblageIDs.Length > 0))
            {
                if(wherePart!="")
                {
                    wherePart+=" OR ";
                }
                wherePart+="lefz.lefAblageID IN (" + lefAblageIDs[0];
                for(int i=1; i<lefAblageIDs.Length; ++i)
                {
                    wherePart+=","+lefAblageIDs[i];
                }
                wherePart+=")";
            }

            // The OR part is wrapped in parentheses so it does not combine with the preceding AND
            // conditions; without them, a record in a listed Ablage would match regardless of the
            // time window. nurMitArbeitskräften additionally requires anzahlMitarbeiter above 0.
            string where = "(lefz.lefMaschineID IS NOT NULL OR lefz.LEFablageID IS NOT NULL) AND  lefz.dateStartUTC<= '"
                            + DbTools.DateTimeToDBValue(bisLokal.ToUniversalTime()) + "' AND lefz.dateEndeUTC>= '"
                            + DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "'"
                            + (nurMitArbeitskräften? " AND lefz.anzahlMitarbeiter>0" : "")
                            + (wherePart == "" ? "" : " AND (" + wherePart + ")");//immer mit den klammern ist sicherer

            return Load(null, where , "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
        }
        /// <summary>
        /// lädt alle LEFzuordnungs-Einträge zu einer bestimmten Maschine (und "näherungsweise" für einen bestimmten Zeitraum)
        /// Ablagezuordnungen werden nicht geladen!!!
        /// </summary>
        public static IList<LEFzuordnung> LadeEinträgeMaschine(DateTime vonLokal, DateTime bisLokal, int lefMaschID, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            // Uses the same inclusive time-window overlap as the other loaders, restricted to one
            // machine, so Ablage assignments never match.
            return Load(null, " lefz.lefMaschineID=" + lefMaschID + " AND  lefz.dateStartUTC<= '" + DbTools.DateTimeToDBValue(bisLokal.ToUniversalTime()) + "' AND lefz.dateEndeUTC>= '" + DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "'", "", 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.ALLES);
        }

        /// <summary>
        /// lädt alle LEFzuordnungs-Einträge zu einer bestimmten Maschine (und "näherungsweise" für einen bestimmten Zeitraum)
        /// Ablagezuordnungen werden nicht geladen!!!
        /// </summary>
        public static IList<LEFzuordnung> LadeEinträgeMaschineLightWeight(DateTime vonLokal, DateTime bisLokal, int lefMaschID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, bool arbeitsgangDaten)
        {
            // LightWeightLoad is given an empty ID list, this map and the result list; the same
            // map and list are then passed to AddEinzeltage before liste is returned.
            SortedList<int, LEFzuordnung> einzeltageMap = new SortedList<int, LEFzuordnung>();
            List<LEFzuordnung> liste = new List<LEFzuordnung>();

            LightWeightLoad(new List<int>(), einzeltageMap, liste, faGetter, nutzerEinstellungen, lefMaschID, vonLokal, bisLokal, arbeitsgangDaten);

            AddEinzeltage(einzeltageMap, liste);

            return liste;
        }

        /// <summary>
        /// lädt alle LEFzuordnungsEinträge zu einem bestimmten Fertigungsauftrag
        /// </summary>
        /// <param name="nurInÜbersicht">true - Ablagezuordnung und Maschinenzuordnungen, false - alle</param>
        public static IList<LEFzuordnung> LadeEinträgeFA(int faID, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, bool nurInÜbersicht)
        {
            // With nurInÜbersicht only records with a positive Ablage or machine ID are loaded,
            // otherwise every record of the order; the search type is AUFTRÄGE.
            return Load(null, "lefz.faid=" + faID + (nurInÜbersicht? " AND (lefz.lefAblageID>0 OR lefz.lefMaschineID>0)" : ""), "", 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.AUFTRÄGE);
        }

        /// <summary>
        /// lädt alle LEFzuordnungsEinträge zu einer bestimmten Fertigungsauftagsposition an einer bestimmten Maschine
        /// </summary>
        public static IList<LEFzuordnung> LadeEinträgeFapMasch(int fapID, int lefMaschID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            // fapID is compared with the fapagid column, and Ablage records never match because a
            // machine ID is required.
            return Load(null, "lefz.fapagid=" + fapID + " AND lefz.lefMaschineID=" + lefMaschID, "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.AUFTRÄGE);
        }

        public static IList<LEFzuordnung> LadeEinträgeBeleg(int belegID, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, bool nurInÜbersicht)
        {
            // The condition refers to alias b, so it goes into Load's second fragment and the main
            // WHERE stays empty; nurInÜbersicht adds the same positive-ID restriction as in
            // LadeEinträgeFA.
            return Load(null, "", "b.belegid=" + belegID + (nurInÜbersicht ? " AND (lefz.lefAblageID>0 OR lefz.lefMaschineID>0)" : ""), 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.ALLES); 
        }
        #region Hilfsmethoden

        /// <summary>
        /// Adds to ids one lightweight header for each production order of type FA that has a
        /// machine or Ablage assignment overlapping the window. Entries already in ids are kept and
        /// not replaced. Filters with the value 0 are skipped, and any other value narrows the
        /// query.
        /// </summary>
        public static void LadeFaIDs(SortedList<int, LEFlightWeightFertigungsauftrag> ids, DateTime vonLokal, DateTime bisLokal, int kundeID, int arbeitsgangID, int variantenID, int fertigungsauftragID, int lefMaschineID, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            string queryPart = "SELECT DISTINCT lefz.faid, lefa.eTyp AS ablagetyp,fa.estatus AS fastat,fa.eArt,fa.aAuftragNummer,fa.fpSollmenge,fa.fpSollmengeWE,fa.fpZusatzmenge,fa.fpZusatzmengeWE,fa.azeichnungsnummer FROM lefzuordnung lefz"
                                        + " LEFT JOIN lefablage lefa ON lefa.lefAblageID=lefz.lefAblageID"
                                        + " JOIN fertigungsauftrag fa ON fa.auftragid=lefz.faid ";
            // The step filter matches any assignment whose step has the same step number as the
            // step record with arbeitsgangID, not only that exact record.
            if(arbeitsgangID != 0)
                queryPart += "JOIN arbeitsgang ag ON ag.arbeitsgangid=lefz.arbeitsgangid JOIN arbeitsgang agStamm ON ag.aarbeitsgangnummer=agStamm.aarbeitsgangnummer AND agStamm.arbeitsgangid=" + arbeitsgangID + " ";
            // The customer filter requires a chain from the order to an order position of the same
            // variant in a document of that business partner; the joins drop assignments that lack
            // such a chain.
            if(kundeID != 0)
                queryPart += "JOIN fertigungsauftragsposition fap ON fap.positionid=lefz.fapagid JOIN feauftragbelegzuordnung fz ON fz.feauftragid=lefz.faid JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=lefz.variantenid JOIN einkaufbeleg b ON p.bestellungid=b.belegid AND b.geschaeftspartnerid=" + kundeID + " ";

            queryPart += "WHERE (lefz.lefMaschineID IS NOT NULL OR lefz.LEFablageID IS NOT NULL) AND  lefz.dateStartUTC<= '" + DbTools.DateTimeToDBValue(bisLokal.ToUniversalTime()) + "' AND"
                                        + " lefz.dateEndeUTC>= '" + DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "' AND"
                                        + " fa.bFertigungsauftragTyp=" + (int)Fertigungsauftrag.FATyp.FA
                                        + " AND lefz.faid" + (fertigungsauftragID == 0 ? " IS NOT NULL" : "=" + fertigungsauftragID + " ");
            if (lefMaschineID != 0) queryPart += " AND lefz.lefMaschineID=" + lefMaschineID;
            if (variantenID != 0) queryPart += " AND lefz.variantenid=" + variantenID;
            // DISTINCT still returns several rows for one order when they differ in ablagetyp,
            // which is why the key check below is needed.
            queryPart += " ORDER BY lefz.faid";

            using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(queryPart))
            {
                while (rd.Read())
                {
                    // Rows with a NULL ablagetyp come from machine assignments and are kept; among
                    // Ablage rows only type Ablage counts, and other Ablage types are skipped.
                    if (!rd.IsDBNull("ablagetyp") && rd.GetInt16("ablagetyp") != (int)LefRahmen.AblageTypen.Ablagetyp.Ablage) //Ablageart Ablage  wird weiterhin eingeplant
                    {
                        continue;
                    }

                    // Only the first kept row for each order creates an entry.
                    if (!ids.Keys.Contains( rd.GetInt32("faid")))
                    {
                        // Any exception while reading or converting a row is swallowed, and that
                        // order is left out of ids without notice.
                        try
                        {
                            LEFlightWeightFertigungsauftrag lw = new LEFlightWeightFertigungsauftrag();
                            lw.ID = rd.GetInt32("faid");
                            // The quantity is the target quantity plus the additional quantity,
                            // and the display number is the art's short code followed by the order
                            // number.
                            lw.SollmengePlusMehrarbeit = rd.GetWertEinheit( "fpSollmenge") + rd.GetWertEinheit( "fpZusatzmenge");
                            lw.VolleNummer = FertigungsauftragArt.GetByID(rd.GetInt32("eArt")).Kürzel + rd.GetInt32("aAuftragNummer");
                            lw.Status = FertigungsauftragStatus.GetByID(rd.GetInt32("fastat"));
                            lw.Zeichnungsnummer = rd.GetNullsafeString("azeichnungsnummer");
                            ids.Add(lw.ID, lw);
                        }
                        catch { }
                    }
                }
            }
        }
        #endregion
    }
}
