/*
 * Loads LEF assignments together with the data that evaluation, cost grouping and splitting need,
 * and it splits or copies single assignments. The document-position loaders and Reload pass SQL
 * fragments to Load. ZurAuswertungLaden sends the order IDs in batches of 500 to LightWeightLoad.
 * That method fills two collections in step: a SortedList keyed by assignment ID and a List in
 * query order. AddEinzeltage and AddBelegzuordnungen then use the sorted list to hang day records
 * and document links onto the matching objects. SortiereNachFertigungsaufträgen groups a loaded
 * list by order, local month and machine or storage. KopieFürLagerErzeugen and Teilen build new
 * assignments field by field from the current one.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Stammdaten;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    public partial class LEFzuordnung : IFertigungsauftragGetter, IDatensatz, IDatabaseRow
    {
        /// <summary>
        ///  Liest Einträge eines bestimmten belegpositionsdatensatzes
        /// </summary>
        /// <param name="belegPosID">bestellungartikelpositionID</param>
        /// <param name="meldungsListe">gibt bei amehmen feedback zur Isaktiv oder Bezeichnungen</param>
        /// <param name="faGetter">Fertigungsauftragsgetter</param>
        public static IList<LEFzuordnung> LadeEinträgeBelegPosition(int belegPosID, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, bool nurInÜbersicht)
        {
            // Restricts the query to one document position. With nurInÜbersicht it also keeps only
            // assignments whose storage ID or machine ID is above zero. The general where clause
            // is empty, so no time filter applies, and every search type is included.
            return Load(null, where: "", whereBeleg: "p.bestellungartikelpositionenid=" + belegPosID.ToString() + (nurInÜbersicht ? " AND (lefz.lefAblageID>0 OR lefz.lefMaschineID>0)" : ""), arbeitsgangID: 0, faGetter: faGetter, nutzerEinstellungen: nutzerEinstellungen, meldungsListe: meldungsListe, suchTyp: LEFsuchtyp.ALLES);
        }

        /// <summary>
        /// Gibt eine übersicht zu einer Belegposition
        /// </summary>
        public static IList<LEFzuordnung> LadeEinträgeBelegPosition(int belegPosID, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, DateTime vonLokal, bool nurInÜbersicht, LEFsuchtyp suchTyp)
        {
            // Keeps only assignments whose UTC end lies at or after vonLokal converted to UTC. Any
            // assignment still running at that moment is included, even if it started earlier.
            return Load(null, where: "lefz.dateEndeUTC>= '" + DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "'", whereBeleg: "p.bestellungartikelpositionenid=" + belegPosID.ToString() + (nurInÜbersicht ? " AND (lefz.lefAblageID>0 OR lefz.lefMaschineID>0)" : ""), arbeitsgangID: 0, faGetter: faGetter, nutzerEinstellungen: nutzerEinstellungen, meldungsListe: meldungsListe, suchTyp: suchTyp);
        }

        /// <summary>
        /// Lädt den Datensatz mit der aktuellen ID neu
        /// </summary>
        public void Reload()
        {
            // Passes this as the target, so Load fills the current instance from the row with its
            // own ID. It collects no messages.
            Load(this, where: "lefzuordnungid=" + id.ToString(), whereBeleg: "", arbeitsgangID: 0, faGetter: faGetter, nutzerEinstellungen: nutzerEinstellungen, meldungsListe: null, suchTyp: LEFsuchtyp.ALLES);
        }

        /// <summary>
        /// Lädt eine Liste der LEF-Zuordnungen zu den angeforderten Fertigungsaufträgen mit den für die Auswertung erforderlichen Daten
        /// </summary>
        public static List<LEFzuordnung> ZurAuswertungLaden(IList<int> faIDs, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, bool mitBelegzuordnungen, bool mitArbeitsgangDaten)
        {
            // The sorted list is keyed by assignment ID so the later steps can look objects up by
            // ID. The plain list keeps the order LightWeightLoad reads them in, and it is the one
            // returned.
            SortedList<int, LEFzuordnung> list = new SortedList<int, LEFzuordnung>();
            List<LEFzuordnung> list2 = new List<LEFzuordnung>();
            // A null or empty ID list returns an empty result and runs no query.
            if (faIDs == null || faIDs.Count == 0) return list2;
            // More than 499 IDs are sent in chunks of 500 so that each IN list stays bounded. For
            // example, 1203 IDs become chunks of 500, 500 and 203.
            if (faIDs.Count < 500)
            {
                LightWeightLoad(faIDs, list, list2, faGetter, nutzerEinstellungen, 0, DateTime.MinValue, DateTime.MinValue, mitArbeitsgangDaten);
            }
            else
            {
                bool offen = false;
                List<int> ids = new List<int>();
                for (int i = 0; i < faIDs.Count; i++)
                {
                    offen = true;
                    ids.Add(faIDs[i]);
                    // Flushes after the 500th, 1000th and later IDs, that is at indices 499, 999
                    // and so on.
                    if ((i + 1) % 500 == 0)
                    {
                        LightWeightLoad(ids, list, list2, faGetter, nutzerEinstellungen, 0, DateTime.MinValue, DateTime.MinValue, mitArbeitsgangDaten);
                        offen = false;
                        ids.Clear();
                    }
                }
                // offen is true only when IDs are left over after the last full chunk. With
                // exactly 1000 IDs it is false, so no call is made with an empty list.
                if (offen) LightWeightLoad(ids, list, list2, faGetter, nutzerEinstellungen, 0, DateTime.MinValue, DateTime.MinValue, mitArbeitsgangDaten);
            }
            // Runs after all chunks have loaded, because it needs the complete ID-keyed list.
            AddEinzeltage(list, list2);
            if (mitBelegzuordnungen)
            {
                AddBelegzuordnungen(list, list2);
            }
            return list2;
        }

        /// <summary>
        /// Loads the day records of every assignment in the sorted list, in batches of 500 IDs
        /// ordered by date. Each record is appended to its assignment's einzeltage, so every
        /// assignment's days end up in date order. The list2 parameter is not read.
        /// </summary>
        private static void AddEinzeltage(SortedList<int, LEFzuordnung> list, List<LEFzuordnung> list2)
        {
            if (list.Count > 0)
            {
                LEFzuordnung zu = null;
                string sql = "SELECT * FROM lefzuordnungtag WHERE LEFzuordnungID IN(";
                string ids = "";
                for (int i = 0; i < list.Keys.Count; i++)
                {
                    ids += "," + list.Keys[i].ToString();
                    // Sends a batch at every 500th key and at the last key. With three keys, the
                    // only query runs at i = 2.
                    if ((i + 1) % 500 == 0 || list.Keys.Count - 1 == i)
                    {
                        // Substring(1) removes the leading comma that the loop puts before every
                        // ID.
                        using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql + ids.Substring(1) + ") ORDER BY dateDatum"))
                        {
                            while (dr.Read())
                            {
                                // The indexer throws if the ID is not a key. The queried IDs come
                                // only from the list's keys, so every returned row has a match.
                                zu = list[dr.GetInt32("LEFzuordnungID")];
                                zu.einzeltage.Add(new LEFzuordnungTag(dr.GetInt32("LEFzuordnungTagID"), zu, dr.GetDateTime("dateDatum"),
                                    dr.GetInt32("nettoMinutenProTag"), dr.GetInt16("bWarnungAnzeigen") == 1));
                            }
                        }

                        ids = "";
                    }
                }
            }
        }

        /// <summary>
        /// Attaches document links to each assignment. A link comes from order/document assignments
        /// of its order that point to document positions of the same variant. For each link it
        /// computes a unit price, a quantity and a delivery date. Rows arrive sorted by delivery
        /// deadline, so each assignment's links keep that order.
        /// </summary>
        private static void AddBelegzuordnungen(SortedList<int, LEFzuordnung> list, List<LEFzuordnung> list2)
        {
            if (list.Count > 0)
            {
                string sql = "SELECT lefz.lefzuordnungid, b.alieferantenbez, b.kundennummer, b.belegnummer, b.belegtyp, p.fpGesamtpreis, p.fpmenge, ba.fpFaktorVKzuPPS,b.fpkurs,b.ebruttonetto,s.fpsteuersatz, p.bestellungartikelpositionenid, p.artikelid, fz.zuordnungid, fz.fpmenge AS zuomenge, p.dateLieferfrist, p.dateFaellig2, p.abelegpositionsnummer FROM lefzuordnung lefz JOIN feauftragbelegzuordnung fz ON fz.feauftragid=lefz.faid JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=lefz.variantenid JOIN einkaufbeleg b ON p.bestellungid=b.belegid JOIN varianten v on v.variantenid = lefz.variantenid JOIN basisartikel ba on v.basisartikelid = ba.basisartikelid LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid WHERE lefz.lefzuordnungid IN (";
                string ids = "";
                for (int i = 0; i < list.Keys.Count; i++)
                {
                    ids += "," + list.Keys[i].ToString();
                    if ((i + 1) % 500 == 0 || list.Keys.Count - 1 == i)
                    {
                        using (DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql + ids.Substring(1) + ") ORDER BY p.dateLieferfrist"))
                        {
                            while (dr.Read())
                            {
                                // Rows whose assignment ID is not in the list are skipped, not
                                // looked up with the indexer.
                                if (list.TryGetValue(dr.GetInt32("lefzuordnungid"), out LEFzuordnung zu))
                                {
                                    // The unit price is worked out in steps. The total price is
                                    // divided by the quantity if the quantity is positive, then by
                                    // the exchange rate if it is non-zero. Tax is then removed
                                    // when ebruttonetto is 0. Example: total 238, quantity 2 and
                                    // rate 1 give 119; with 19 percent tax and ebruttonetto 0 the
                                    // result is 119 / 1.19 = 100.
                                    decimal preisProVKE = dr.GetDecimal("fpGesamtpreis");
                                    if (dr.GetDecimal("fpMenge") > 0M) preisProVKE /= dr.GetDecimal("fpMenge");

                                    decimal kurs = dr.GetNullsafeDecimal("fpkurs");
                                    if (kurs != 0)
                                        preisProVKE /= kurs;

                                    // Tax is removed only when ebruttonetto is present and equals
                                    // 0. The tax key comes through a LEFT JOIN, so a missing rate
                                    // reads as 0 and gives a factor of 1.
                                    if (!dr.IsDBNull("ebruttonetto") && dr.GetInt16("ebruttonetto") == 0)
                                    {
                                        decimal mwstInc = 1M + 0.01M * dr.GetNullsafeDecimal("fpsteuersatz");
                                        if (mwstInc != 0)
                                            preisProVKE /= mwstInc;
                                    }

                                    // The assigned quantity is divided by fpFaktorVKzuPPS only
                                    // when that factor is positive. A quantity of 10 with factor 2
                                    // gives 5; a factor of 0 leaves it at 10.
                                    decimal mengeVKE = dr.GetDecimal("zuomenge");
                                    if (dr.GetDecimal("fpFaktorVKzuPPS") > 0) mengeVKE /= dr.GetDecimal("fpFaktorVKzuPPS");
                                    DateTime lieferung = dr.GetDateTime("dateLieferfrist");
                                    // For this one document type value the delivery date is taken
                                    // from dateFaellig2 instead of dateLieferfrist. If
                                    // dateFaellig2 is null, the date becomes DateTime.MinValue.
                                    if (dr.GetInt32("belegtyp") == -2147483647)
                                    {
                                        if (dr.IsDBNull("dateFaellig2")) { lieferung = DateTime.MinValue; }
                                        else lieferung = dr.GetDateTime("dateFaellig2");
                                    }
                                    // The document name is the type abbreviation followed directly
                                    // by the document number.
                                    var lefBelegZuo = new LEFbelegZuordnung(dr.GetInt32("zuordnungid"), dr.GetInt32("bestellungartikelpositionenid"), dr.GetString("abelegpositionsnummer"),
                                        WindowsControlLibrary.Belege.BelegeToolkit.BelegTypKurzzeichen((BelegTyp)dr.GetInt32("belegtyp")) + dr.GetInt64("belegnummer").ToString(),
                                        dr.GetString("kundennummer"), dr.GetString("alieferantenbez"), preisProVKE, mengeVKE, dr.GetInt32("artikelid"), lieferung);

                                    zu.belegZuordnungen.Add(lefBelegZuo);
                                }
                            }
                        }
                        ids = "";
                    }
                }
            }
        }

        /// <summary>
        /// Builds one query from optional filters: a time window, a machine and a list of order
        /// IDs. It can also join work-step data. Each row becomes a new assignment whose values are
        /// clamped, and it is added to both collections.
        /// </summary>
        private static void LightWeightLoad(IList<int> faIDs, SortedList<int, LEFzuordnung> list, List<LEFzuordnung> list2, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen, int lefMaschineID, DateTime vonLokal, DateTime bisLokal, bool arbeitsgangDaten)
        {
            // The two bounds select assignments that overlap the window: the end must be at or
            // after von and the start at or before bis. DateTime.MinValue switches a bound off,
            // and a machine ID of 0 switches the machine filter off.
            string zusätzlich = vonLokal != DateTime.MinValue ? "AND lefz.dateEndeUTC>= '" + DbTools.DateTimeToDBValue(vonLokal.ToUniversalTime()) + "' " : "";
            if (bisLokal != DateTime.MinValue) zusätzlich += "AND lefz.dateStartUTC<= '" + DbTools.DateTimeToDBValue(bisLokal.ToUniversalTime()) + "' ";
            if (lefMaschineID != 0) zusätzlich += "AND lefz.lefMaschineID=" + lefMaschineID.ToString() + " ";

            if (faIDs.Count == 0 && zusätzlich == "") return;//denn es würden dann ALLE LEF-Zuordnungen kommen
            string feld1 = ""; string feld2 = "";
            if (arbeitsgangDaten)
            {
                // The second join finds the work step with the same step number and copy number 0
                // and returns its ID as stammagid. Both joins are inner joins, so rows without a
                // matching step are dropped when work-step data is requested.
                feld1 = ", agStamm.arbeitsgangid AS stammagid, ag.abezeichnung AS agbez "; feld2 = "JOIN arbeitsgang ag ON ag.arbeitsgangid=lefz.arbeitsgangid JOIN arbeitsgang agStamm ON ag.aarbeitsgangnummer=agStamm.aarbeitsgangnummer AND agStamm.kopienummer=0 ";
            }
            // The extra filters follow the ON condition of the order-position join and so become
            // part of that inner join, where they act as filters. The WHERE clause keeps only
            // non-deleted positions that are either on a machine or in storage whose eTyp is 1.
            string sql = "SELECT DISTINCT lefz.*, fap.fpsollmenge AS fapsoll,fap.fpsollmengewe AS fapsollwe " + feld1 + ",fap.fpistmenge AS fapist, fap.fpistmengewe AS fapistwe, fap.fpmehrarbeit AS fapmehr, fap.fpmehrarbeitwe AS fapmehrwe FROM lefzuordnung lefz JOIN fertigungsauftragsposition fap ON fap.positionid = lefz.fapagid " + zusätzlich + "LEFT JOIN lefablage lefa ON lefa.lefAblageID=lefz.lefAblageID " + feld2 + "WHERE fap.fapgeloeschtid IS NULL AND (lefz.lefMaschineID IS NOT NULL OR lefa.eTyp=1)";
            // When no order IDs are given, the query is limited only by the time and machine
            // filters. The early return above stops it when there are no filters at all.
            if (faIDs.Count > 0)
            {
                sql += " AND lefz.faid IN (" + faIDs[0].ToString();
                for (int i = 1; i < faIDs.Count; i++)
                {
                    sql += "," + faIDs[i].ToString();
                }
                sql += ")";
            }
            // This ordering, by order ID and then start time, is the order of list2.
            sql += " ORDER BY lefz.faid, lefz.dateStartUTC";

            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (dr.Read())
                {
                    LEFzuordnung zu = new LEFzuordnung(faGetter, nutzerEinstellungen);
                    // The column name is read exactly as it is spelled in the table.
                    LEFabgeschlossen eZeitabgeschlossen = (LEFabgeschlossen)dr.GetInt16("eZeiterfassungAbgesschossen");

                    bool faZeiterfassungAbgeschlossen = false;
                    // The order's time tracking counts as finished when target minus extra work
                    // minus actual is zero or less. Example: 100 − 10 − 95 = −5 gives true. This
                    // check runs only when all three unit columns are present. Any exception from
                    // the unit arithmetic leaves the value false.
                    if (!dr.IsDBNull("fapsollwe") && !dr.IsDBNull("fapistwe") && !dr.IsDBNull("fapmehrwe"))
                    {
                        try
                        {
                            faZeiterfassungAbgeschlossen = (WE.GetWertEinheit(dr, "fapsoll") - WE.GetWertEinheit(dr, "fapmehr") - WE.GetWertEinheit(dr, "fapist")).Wert <= 0.0M;
                        }
                        catch { }
                    }

                    if (arbeitsgangDaten)
                    {
                        zu.agID = dr.GetInt32("stammagid");
                        zu.bezAG = dr.GetNullsafeString("agbez");
                    }

                    zu.anzahlMitarbeiter = dr.GetInt32("anzahlMitarbeiter");
                    zu.bearbTyp = (Bearbeitungstyp)dr.GetInt16("bBearbTyp");
                    zu.bezeichnung = dr.GetString("aBezeichnung");
                    zu.endeZeitUTC = dr.GetDateTime("dateEndeUTC");
                    zu.fertigungsauftragTyp = FertigungsauftragTyp.Fertigungsauftrag;
                    zu.faID = dr.GetNullsafeInt("faID");
                    zu.fapAgID = dr.GetNullsafeInt("fapagID");
                    zu.id = dr.GetInt32("lefzuordnungID");
                    zu.IsEigenleistung = dr.GetInt16("bEigenleistung") == 1;
                    zu.kommentar = dr.GetString("akommentar");
                    zu.lefAblageID = dr.GetNullsafeInt("lefAblageID");
                    zu.lefMaschineID = dr.GetNullsafeInt("lefMaschineID");
                    zu.nettoMinutenAGEL = dr.GetInt32("dauerNettoAGorig");
                    // Net minutes are clamped to between 1 and 1052640, so a stored 0 becomes 1.
                    zu.nettoMinuten = Math.Max(1, Math.Min(1052640, dr.GetInt32("dauerNettoVorab")));
                    zu.PositionAGinFA = dr.GetString("apositionAGinFA");
                    zu.preisFL = dr.GetDecimal("fpPreis");
                    // The ratios are stored as millionths: 500000 becomes 0.5. Each is clamped to
                    // between 0 and 1. The workday ratio has a floor of 0.01, so it is never zero.
                    zu.tsMaschNettoRatioFeiertag = Math.Max(0.0, Math.Min(1.0, dr.GetInt32("tsMaschNettoRatioFeiertag") * 1e-6));
                    zu.tsMaschNettoRatioSamstag = Math.Max(0.0, Math.Min(1.0, dr.GetInt32("tsMaschNettoRatioSamstag") * 1e-6));
                    zu.tsMaschNettoRatioSonntag = Math.Max(0.0, Math.Min(1.0, dr.GetInt32("tsMaschNettoRatioSonntag") * 1e-6));
                    zu.tsMaschNettoRatioWerktag = Math.Max(0.01, Math.Min(1.0, dr.GetInt32("tsMaschNettoRatioWerktag") * 1e-6));
                    zu.startZeitUTC = dr.GetDateTime("dateStartUTC");
                    zu.variantenID = dr.GetInt32("variantenid");
                    zu.zeiterfassungAbgeschlossenFA = faZeiterfassungAbgeschlossen;
                    // AUTOMATISCH_JA sets both flags. JA sets only the manual flag, and NEIN sets
                    // only ZeiterfassungAusFA.
                    zu.ZeiterfassungAbgeschlossenManuell = eZeitabgeschlossen == LEFabgeschlossen.JA || eZeitabgeschlossen == LEFabgeschlossen.AUTOMATISCH_JA;
                    zu.ZeiterfassungAusFA = eZeitabgeschlossen == LEFabgeschlossen.NEIN || eZeitabgeschlossen == LEFabgeschlossen.AUTOMATISCH_JA;
                    zu.zuordTyp = (LEFzuordnungTyp)dr.GetInt16("etyp");

                    // A positive machine ID overrides the stored type.
                    if (zu.lefMaschineID > 0) zu.zuordTyp = LEFzuordnungTyp.MASCHINE;

                    // The next steps clamp start and end to the LeitstandEF MINDATE to MAXDATE
                    // range. They leave room for the net minutes and finally make sure the end is
                    // at least start plus net minutes. Example: with 60 net minutes, an end that
                    // lies only 30 minutes after the start is moved to start + 60.
                    if (zu.startZeitUTC < LeitstandEF.MINDATE) zu.startZeitUTC = LeitstandEF.MINDATE;
                    if (zu.startZeitUTC > LeitstandEF.MAXDATE.AddMinutes(-zu.nettoMinuten)) zu.startZeitUTC = LeitstandEF.MAXDATE.AddMinutes(-zu.nettoMinuten);
                    if (zu.endeZeitUTC < LeitstandEF.MINDATE.AddMinutes(zu.nettoMinuten)) zu.endeZeitUTC = LeitstandEF.MINDATE.AddMinutes(zu.nettoMinuten);
                    if (zu.endeZeitUTC > LeitstandEF.MAXDATE) zu.endeZeitUTC = LeitstandEF.MAXDATE;
                    if (zu.endeZeitUTC < zu.startZeitUTC.AddMinutes(zu.nettoMinuten)) zu.endeZeitUTC = zu.startZeitUTC.AddMinutes(zu.nettoMinuten);

                    // The ID-keyed list is optional. SortedList.Add throws if an ID is already a
                    // key.
                    if (list != null) list.Add(zu.id, zu);
                    list2.Add(zu);
                }
            }
        }

        /// <summary>
        /// Groups assignments by order ID, then by first day of the local month, then by a key: the
        /// machine ID, or the negated storage ID. For machine keys it sums the net minutes that
        /// fall inside each month. For storage keys it adds the price once per order work step.
        /// </summary>
        public static SortedList<int, SortedList<DateTime, SortedList<int, LEFobjektKosten>>> SortiereNachFertigungsaufträgen(List<LEFzuordnung> liste)
        {
            SortedList<int, SortedList<DateTime, SortedList<int, LEFobjektKosten>>> faObjekte = new SortedList<int, SortedList<DateTime, SortedList<int, LEFobjektKosten>>>();
            SortedList<DateTime, SortedList<int, LEFobjektKosten>> faKosten;
            SortedList<int, LEFobjektKosten> kostenDatum;
            LEFobjektKosten kosten;
            DateTime monatsersterLokal, monatsersterUTC, monatserster2UTC;

            SortedList<int, int> fafapagIDs = new SortedList<int, int>();

            if (liste.Count > 0)
            {
                foreach (LEFzuordnung zu in liste)
                {
                    if (!faObjekte.TryGetValue(zu.faID, out faKosten))
                    {
                        faKosten = new SortedList<DateTime, SortedList<int, LEFobjektKosten>>();
                        faObjekte.Add(zu.faID, faKosten);
                    }
                    // Moves to the first day of the local start month. A start on the 17th gives
                    // AddDays(1 − 17), which is the 1st.
                    monatsersterLokal = zu.startZeitUTC.ToLocalTime().Date;
                    monatsersterLokal = monatsersterLokal.AddDays(1 - monatsersterLokal.Day);
                    // Visits every local month from the start month until the month's UTC start
                    // reaches the assignment's end. Each month's UTC bounds come from converting
                    // local month starts, so time-zone shifts are taken into account.
                    for (monatsersterUTC = monatsersterLokal.ToUniversalTime(); monatsersterUTC < zu.endeZeitUTC; monatsersterUTC = monatserster2UTC)
                    {
                        if (!faKosten.TryGetValue(monatsersterLokal, out kostenDatum))
                        {
                            kostenDatum = new SortedList<int, LEFobjektKosten>();
                            faKosten.Add(monatsersterLokal, kostenDatum);
                        }
                        monatsersterLokal = monatsersterLokal.AddMonths(1);
                        monatserster2UTC = monatsersterLokal.ToUniversalTime();

                        // Negating the storage ID keeps storage keys apart from the positive
                        // machine keys. A storage ID of 0 gives key 0, which is handled as
                        // storage.
                        int key = zu.LefMaschineID > 0 ? zu.LefMaschineID : (-zu.lefAblageID);

                        if (!kostenDatum.TryGetValue(key, out kosten))
                        {
                            kosten = new LEFobjektKosten();

                            // Machine cost is the net minutes that fall inside this local month,
                            // and it is added for every assignment on that machine.
                            if (key > 0)
                            {
                                kosten.DauerInMin += zu.NettoMinutenVonBis(monatsersterUTC, monatserster2UTC);
                            }
                            else
                            {
                                int idx;
                                // fafapagIDs is shared across all orders and months. A storage
                                // price is therefore added only the first time a work step is
                                // seen, and only when a new cost entry is created. A storage
                                // assignment spanning two months gets its price in the first month
                                // only.
                                if (!fafapagIDs.TryGetValue(zu.fapAgID, out idx))
                                {
                                    fafapagIDs.Add(zu.fapAgID, zu.fapAgID);
                                    kosten.Kosten += zu.preisFL;
                                }

                            }
                            kostenDatum.Add(key, kosten);
                        }
                        else if (key > 0)
                        {
                            // An existing machine entry gets this month's minutes added. An
                            // existing storage entry stays unchanged.
                            kosten.DauerInMin += zu.NettoMinutenVonBis(monatsersterUTC, monatserster2UTC);
                        }
                    }
                }
            }
            return faObjekte;
        }

        /// <summary>
        /// Copies this assignment into storage with the given storage ID, machine ID 0 and type
        /// LAGER. The document links are rebuilt as new objects, but the day records are not
        /// copied. The ID is left as the constructor sets it.
        /// </summary>
        public LEFzuordnung KopieFürLagerErzeugen(int lefAblageID)
        {
            LEFzuordnung zuo = new LEFzuordnung(faGetter, nutzerEinstellungen);

            zuo.agID = agID;
            zuo.anzahlMitarbeiter = anzahlMitarbeiter;
            zuo.artikelBezeichnung = artikelBezeichnung;
            zuo.artikelNummer = artikelNummer;
            zuo.bearbTyp = bearbTyp;
            zuo.belegPosID = belegPosID;
            zuo.bezAG = bezAG;
            zuo.bezeichnung = bezeichnung;
            zuo.bezFA = bezFA;
            zuo.endeZeitUTC = endeZeitUTC;
            zuo.fertigungsauftragTyp = fertigungsauftragTyp;
            zuo.fertigungsauftragStatus = fertigungsauftragStatus;
            zuo.faID = faID;
            zuo.fertigungsauftrag = fertigungsauftrag;
            zuo.fapAgID = fapAgID;
            zuo.IsEigenleistung = IsEigenleistung;
            zuo.kommentar = kommentar;
            // The parameter lefAblageID hides the field, so the copy gets the passed storage ID,
            // not this assignment's.
            zuo.lefAblageID = lefAblageID;
            zuo.lefMaschineID = 0;
            zuo.mengeAGsoll = mengeAGsoll;
            zuo.nettoMinutenAGEL = nettoMinutenAGEL;
            zuo.nettoMinuten = nettoMinuten;
            zuo.nummerAG = nummerAG;
            zuo.PositionAGinFA = PositionAGinFA;
            zuo.preisFL = preisFL;
            zuo.tsMaschNettoRatioFeiertag = tsMaschNettoRatioFeiertag;
            zuo.tsMaschNettoRatioSamstag = tsMaschNettoRatioSamstag;
            zuo.tsMaschNettoRatioSonntag = tsMaschNettoRatioSonntag;
            zuo.tsMaschNettoRatioWerktag = tsMaschNettoRatioWerktag;
            zuo.startZeitUTC = startZeitUTC;
            zuo.variantenID = variantenID;
            zuo.zeiterfassungAbgeschlossenFA = zeiterfassungAbgeschlossenFA;
            zuo.ZeiterfassungAbgeschlossenManuell = ZeiterfassungAbgeschlossenManuell;
            zuo.ZeiterfassungAusFA = ZeiterfassungAusFA;
            zuo.zuordTyp = LEFzuordnungTyp.LAGER;
            zuo.ekpManuell = ekpManuell;
            zuo.prodMengeVKE = prodMengeVKE;
            zuo.faEnde = faEnde;
            zuo.zeichnungsnummer = zeichnungsnummer;
            foreach (LEFbelegZuordnung belegZuordnung in belegZuordnungen)
            {
                zuo.belegZuordnungen.Add(new LEFbelegZuordnung(belegZuordnung.FaZuordnungID, belegZuordnung.BelegPosID, belegZuordnung.BelegPositionsNummer, belegZuordnung.BelegName, belegZuordnung.KundenNr, belegZuordnung.Kunde, belegZuordnung.PreisProVKE, belegZuordnung.MengeVKE, belegZuordnung.VariantenID, belegZuordnung.LieferTermin));
            }
            zuo.deleted = false;
            zuo.BgColor = bgColor;
            return zuo;
        }

        /// <summary>
        /// Teilt den Arbeitsgang an einem gegeben Zeitpunkt in 2 Zuordnungen auf, speichert sie und gibt die neu erzeugte Zuordnung zurück. Die Aktuelle Zuordnung ist beginnt im angegebenen Bereich. Alle übersprungenen Tage/Monate werden der Neuen Zuordnung zugeordnet.
        /// </summary>
        public LEFzuordnung TeilenUndSpeichern(DateTime startZeitUTC, DateTime trennenUTC, DateTime endeZeitUTC)
        {
            // Runs the split with saving switched on.
            return Teilen(startZeitUTC, trennenUTC, endeZeitUTC, true);
        }

        /// <summary>
        /// Teilt den Arbeitsgang an einem gegeben Zeitpunkt in 2 Zuordnungen auf und gibt die neu erzeugte Zuordnung zurück. Die Aktuelle Zuordnung ist beginnt im angegebenen Bereich. Alle übersprungenen Tage/Monate werden der Neuen Zuordnung zugeordnet.
        /// </summary>
        private LEFzuordnung Teilen(DateTime startZeitUTC, DateTime trennenUTC, DateTime endeZeitUTC, bool speichern)
        {
            // If the split point is not strictly between start and end, no split happens and null
            // is returned. The range is still applied and saved when it is non-empty. For example,
            // start and split both at the same time returns null.
            if (startZeitUTC >= trennenUTC || endeZeitUTC <= trennenUTC)
            {
                if (startZeitUTC < endeZeitUTC)
                {
                    // Setting the start recalculates the end; setting the end then recalculates
                    // the span. Both run before the net minutes of the second part are measured.
                    SetStartZeitUTC(startZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
                    SetEndeZeitUTC(endeZeitUTC, LEFzeitberechnung.ÄNDERE_ZEITSPANNE);
                    Save(true, false);
                }
                return null;
            }
            SetStartZeitUTC(startZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
            SetEndeZeitUTC(endeZeitUTC, LEFzeitberechnung.ÄNDERE_ZEITSPANNE);

            LEFzuordnung zuo = new LEFzuordnung(faGetter, nutzerEinstellungen);
            // The net minutes from the split point to the end become the new assignment's duration
            // and are subtracted from this one's. Example: 600 in total with 240 after the split
            // gives 240 and 360.
            int nettoMin2 = NettoMinutenVonBis(trennenUTC, endeZeitUTC);
            zuo.agID = agID;
            zuo.anzahlMitarbeiter = anzahlMitarbeiter;
            zuo.artikelBezeichnung = artikelBezeichnung;
            zuo.artikelNummer = artikelNummer;
            zuo.bearbTyp = bearbTyp;
            zuo.belegPosID = belegPosID;
            zuo.bezAG = bezAG;
            zuo.bezeichnung = bezeichnung;
            zuo.bezFA = bezFA;
            zuo.endeZeitUTC = endeZeitUTC;
            // The fields are set directly here: this assignment now ends at the split point, and
            // the new one starts there.
            this.endeZeitUTC = trennenUTC;
            zuo.fertigungsauftragTyp = fertigungsauftragTyp;
            zuo.fertigungsauftragStatus = fertigungsauftragStatus;
            zuo.faID = faID;
            zuo.fertigungsauftrag = fertigungsauftrag;
            zuo.fapAgID = fapAgID;
            zuo.IsEigenleistung = IsEigenleistung;
            zuo.kommentar = kommentar;
            zuo.lefAblageID = lefAblageID;
            zuo.lefMaschineID = lefMaschineID;
            zuo.mengeAGsoll = mengeAGsoll;
            zuo.nettoMinutenAGEL = nettoMinutenAGEL;
            zuo.nettoMinuten = nettoMin2;
            nettoMinuten -= nettoMin2;
            zuo.nummerAG = nummerAG;
            zuo.PositionAGinFA = PositionAGinFA;
            zuo.preisFL = preisFL;
            zuo.tsMaschNettoRatioFeiertag = tsMaschNettoRatioFeiertag;
            zuo.tsMaschNettoRatioSamstag = tsMaschNettoRatioSamstag;
            zuo.tsMaschNettoRatioSonntag = tsMaschNettoRatioSonntag;
            zuo.tsMaschNettoRatioWerktag = tsMaschNettoRatioWerktag;
            zuo.startZeitUTC = trennenUTC;
            this.startZeitUTC = startZeitUTC;
            zuo.variantenID = variantenID;
            zuo.zeiterfassungAbgeschlossenFA = zeiterfassungAbgeschlossenFA;
            zuo.ZeiterfassungAbgeschlossenManuell = ZeiterfassungAbgeschlossenManuell;
            zuo.ZeiterfassungAusFA = ZeiterfassungAusFA;
            zuo.zuordTyp = zuordTyp;
            zuo.ekpManuell = ekpManuell;
            zuo.prodMengeVKE = prodMengeVKE;
            zuo.faEnde = faEnde;
            zuo.zeichnungsnummer = zeichnungsnummer;
            foreach (LEFbelegZuordnung belegZuordnung in belegZuordnungen)
            {
                zuo.belegZuordnungen.Add(new LEFbelegZuordnung(belegZuordnung.FaZuordnungID, belegZuordnung.BelegPosID, belegZuordnung.BelegPositionsNummer, belegZuordnung.BelegName, belegZuordnung.KundenNr, belegZuordnung.Kunde, belegZuordnung.PreisProVKE, belegZuordnung.MengeVKE, belegZuordnung.VariantenID, belegZuordnung.LieferTermin));
            }
            zuo.deleted = false;
            zuo.BgColor = bgColor;

            // The new assignment is saved once before the day records are copied to it and again
            // at the end.
            if (speichern)
                zuo.Save(false, false);
            // Only days that overlap the new assignment are copied to it, with the new assignment
            // as owner. This assignment keeps its own list.
            foreach (LEFzuordnungTag tag in einzeltage)
                if (tag.Überschneidet(zuo))
                    zuo.einzeltage.Add(new LEFzuordnungTag(tag, zuo));

            // Both parts are set again through the setters with ÄNDERE_ZEITSPANNE, so their spans
            // are recalculated at the split point. The new part's start equals this part's end.
            SetEndeZeitUTC(this.endeZeitUTC, LEFzeitberechnung.ÄNDERE_ZEITSPANNE);
            zuo.SetStartZeitUTC(this.endeZeitUTC, LEFzeitberechnung.ÄNDERE_ZEITSPANNE);

            if (speichern)
            {
                // This assignment is saved first, then the new one with different Save flags.
                Save(true, false);
                zuo.Save(true, true);
            }
            return zuo;
        }
    }
}
