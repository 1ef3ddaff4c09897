/*
 * Holds one machine's target time and target cost for a calendar month, stored as one row per
 * machine and month in the lefmaschinenmonat table. It derives planned and actual net and gross
 * minutes, and hourly rates, from that row. Instances come from the static loaders, from
 * NeuerMaschinenMonat, or from GetSummierterEintrag. GetSummierterEintrag adds up several machines
 * into an entry that is never saved or recalculated. Planned and actual minutes stay null after
 * loading until BerechneFallsNotwendig runs; it reads plan assignments, recorded times and stored
 * net actual times for the month, then calls BerechneKostenProStunde, which turns every duration
 * into a rate based on the target cost.
 */
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using System;
using System.Collections.Generic;
using System.Linq;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    public class LEFmaschinenMonat
    {
        /// <summary>
        /// Shared unit looked up once by ID; every duration is converted to it, and the rate
        /// formulas treat its values as minutes when they multiply by 60.
        /// </summary>
        private static Einheit minute = EinheitenTabelle.GetEinheitByID(12);
        /// <summary>
        /// The factory methods and Save normalize this to the first day of the month, while loaded
        /// rows keep the date as stored.
        /// </summary>
        private DateTime monat= DateTime.MinValue;
        private int lefMaschineID;
        /// <summary>
        /// Target time; the loader and BerechneKostenProStunde convert it to the minute unit, but a
        /// value set through SollZeit keeps its own unit until then, and Save writes whatever unit
        /// it has at that moment.
        /// </summary>
        private WertEinheit sollMinuten;
        private decimal sollKostenGesamt;
        private decimal sollKostenProStunde;

        private WertEinheit planMinutenNetto;
        /// <summary>
        /// Net planned minutes still to come after a given point in time; it is only non-zero when
        /// BerechneFallsNotwendig was given such a time.
        /// </summary>
        private WertEinheit planMinutenNettoRest;
        private decimal planKostenNettoProStunde;

        private WertEinheit planMinutenBrutto;
        private decimal planKostenBruttoProStunde;

        private WertEinheit istMinutenNetto;
        private decimal istKostenNettoProStunde;

        private WertEinheit istMinutenBrutto;
        private decimal istKostenBruttoProStunde;

        /// <summary>
        /// Plan minutes of own-work entries whose order type is not Auftrag, kept apart from the
        /// order plan minutes.
        /// </summary>
        private WertEinheit planMinutenNettoAngebot;
        private WertEinheit planMinutenBruttoAngebot;

        /// <summary>
        /// Only filled for summed entries, where it holds the machines that contributed.
        /// </summary>
        private LEFmaschineCollection lefMaschinen;
        /// <summary>
        /// Stored net actual times of this machine and month, sorted by FapAgID;
        /// BerechneFallsNotwendig relies on that order for its search and merge, and the list stays
        /// null until that method needs it.
        /// </summary>
        private List<LEFnettoIstZeit> nettoIstZeitListe;

        /// <summary>
        /// True once BerechneFallsNotwendig has computed plan and actual figures; it is set at the
        /// start of that run, so a run that throws is not repeated automatically.
        /// </summary>
        private bool geladen = false;
        /// <summary>
        /// Marks an aggregate from GetSummierterEintrag; Save and BerechneFallsNotwendig return at
        /// once for it because it has no row of its own and no single machine.
        /// </summary>
        private bool summierterEintrag = false;
        /// <summary>
        /// True only for objects from NeuerMaschinenMonat; Save clears it.
        /// </summary>
        private bool isNew = false;
        public int LefMaschineID { get { return lefMaschineID; } }
        public System.DateTime Monat { get { return monat; } }
        public WertEinheit SollZeit
        {
            get { return sollMinuten; }
            set
            {
                sollMinuten = value;
                // Clearing geladen makes the next BerechneFallsNotwendig call compute plan, actual
                // and rate values again.
                geladen = false;
            }
        }
        public decimal SollKostenGesamt
        {
            get { return sollKostenGesamt; }
            set
            {
                sollKostenGesamt = value;
                // Rates depend only on the target cost and the current durations, so they are
                // refreshed here at once without a full recalculation.
                BerechneKostenProStunde();
            }
        }
        public decimal SollKostenProStunde { get { return sollKostenProStunde; } }
        public WertEinheit PlanZeitNetto { get { return planMinutenNetto; } }
        public WertEinheit PlanZeitNettoRest { get { return planMinutenNettoRest; } }
        public decimal PlanKostenNettoProStunde { get { return planKostenNettoProStunde; } }
        public WertEinheit PlanZeitBrutto { get { return planMinutenBrutto; } }
        public decimal PlanKostenBruttoProStunde { get { return planKostenBruttoProStunde; } }
        public WertEinheit IstZeitNetto { get { return istMinutenNetto; } }
        public decimal IstKostenNettoProStunde { get { return istKostenNettoProStunde; } }
        public WertEinheit IstZeitBrutto { get { return istMinutenBrutto; } }
        public decimal IstKostenBruttoProStunde { get { return istKostenBruttoProStunde; } }
        public WertEinheit PlanZeitNettoAngebot { get { return planMinutenNettoAngebot; } }
        public WertEinheit PlanZeitBruttoAngebot { get { return planMinutenBruttoAngebot; } }
        public LEFmaschineCollection LefMaschinen { get { return lefMaschinen; } }
        public List<LEFnettoIstZeit> NettoIstZeitListe { get { return nettoIstZeitListe; } }
        public bool IsNew
        {
            get { return isNew; }
        }

        private LEFmaschinenMonat(){}

        /// <summary>
        /// Returns the stored row for the month and machine, or a fresh one with zero target
        /// values. A machine ID of zero or less drops the machine filter and DateTime.MinValue
        /// drops the month filter, so in those cases the first row in month-then-machine order is
        /// returned.
        /// </summary>
        public static LEFmaschinenMonat GetBelegung(DateTime monat, int lefMaschineID, bool save)
        {
            LEFmaschinenMonat maschinenMonat = null;
            List<LEFmaschinenMonat> eintraege = LadeEinträge(monat, lefMaschineID);
            if (eintraege.Count > 0)
            {
                maschinenMonat = eintraege[0];
            }
            else
            {
                // Gibt es noch nicht
                return NeuerMaschinenMonat(monat, lefMaschineID, save);
            }
            return maschinenMonat;
        }

        public static LEFmaschinenMonat NeuerMaschinenMonat(System.DateTime monat, int lefMaschineID, bool save)
        {
            LEFmaschinenMonat maschinenMonatNeu = new LEFmaschinenMonat();
            maschinenMonatNeu.geladen = false;
            maschinenMonatNeu.lefMaschineID = lefMaschineID;
            maschinenMonatNeu.monat = new DateTime(monat.Year, monat.Month, 1);
            maschinenMonatNeu.sollMinuten = new WertEinheit(minute);
            maschinenMonatNeu.sollKostenGesamt = 0m;

            // With save set, the empty row is written at once, replacing any existing row for the
            // same machine and month.
            if (save)
                maschinenMonatNeu.Save();

            // This is set after Save, which clears it, so the returned object reports IsNew even
            // when it has just been written.
            maschinenMonatNeu.isNew = true;

            return maschinenMonatNeu;
        }

        /// <summary>
        /// Accumulator per FapAgID for plan and actual minutes, split into setup (Rüst) and the
        /// other work. The gross actual fields first collect seconds and are divided by 60 before
        /// they are used.
        /// </summary>
        class AgFAPzeit
        {
            public double bruttoMinPlanBearb;
            public double nettoMinPlanBearb;
            public double bruttoMinIstBearb;
            public double nettoMinIstBearb;
            public double bruttoMinPlanRüst;
            public double nettoMinPlanRüst;
            public double bruttoMinIstRüst;
            public double nettoMinIstRüst;
        }

        /// <summary>
        /// Adds up the month figures of the given machines, or of every machine with a row for that
        /// month when the array is null or empty.
        /// </summary>
        public static LEFmaschinenMonat GetSummierterEintrag(DateTime monat, int[] lefMaschinenIDs)
        {
            LEFmaschinenMonat maschinenMonat = new LEFmaschinenMonat();

            maschinenMonat.summierterEintrag = true;
            maschinenMonat.lefMaschinen = new LEFmaschineCollection();

            maschinenMonat.monat = new DateTime(monat.Year, monat.Month, 1);
            List<int> lefMaschinenListe = new List<int>();
            if (lefMaschinenIDs != null && lefMaschinenIDs.Length > 0)
            {
                foreach (int i in lefMaschinenIDs)
                {
                    lefMaschinenListe.Add(i);
                }
            }

            // An empty list adds no machine filter, so all rows of the month are read.
            List<LEFmaschinenMonat> eintraege = LadeEinträgeSortiert(maschinenMonat.monat, lefMaschinenListe);

            // All sums start at zero in the minute unit so the additions below have a value to add
            // to.
            maschinenMonat.sollMinuten = new WertEinheit(minute);
            maschinenMonat.sollKostenGesamt = 0m;
            maschinenMonat.planMinutenNetto = new WertEinheit(minute);
            maschinenMonat.planMinutenBrutto = new WertEinheit(minute);
            maschinenMonat.planMinutenNettoAngebot = new WertEinheit(minute);
            maschinenMonat.planMinutenBruttoAngebot = new WertEinheit(minute);
            maschinenMonat.istMinutenNetto = new WertEinheit(minute);
            maschinenMonat.istMinutenBrutto = new WertEinheit(minute);
            maschinenMonat.planMinutenNettoRest = new WertEinheit(minute);

            foreach (LEFmaschinenMonat maschinenMonatTemp in eintraege)
            {
                // Each part is calculated without a point in time, so its remaining net plan time
                // is zero and PlanZeitNettoRest of the sum also comes out as zero.
                maschinenMonatTemp.BerechneFallsNotwendig();
                maschinenMonat.sollMinuten += maschinenMonatTemp.sollMinuten;
                maschinenMonat.sollKostenGesamt += maschinenMonatTemp.sollKostenGesamt;
                maschinenMonat.planMinutenNetto += maschinenMonatTemp.planMinutenNetto;
                maschinenMonat.planMinutenNettoRest += maschinenMonatTemp.planMinutenNettoRest;
                maschinenMonat.planMinutenBrutto += maschinenMonatTemp.planMinutenBrutto;
                maschinenMonat.planMinutenNettoAngebot += maschinenMonatTemp.planMinutenNettoAngebot;
                maschinenMonat.planMinutenBruttoAngebot += maschinenMonatTemp.planMinutenBruttoAngebot;
                maschinenMonat.istMinutenNetto += maschinenMonatTemp.istMinutenNetto;
                maschinenMonat.istMinutenBrutto += maschinenMonatTemp.istMinutenBrutto;
                // Without given IDs, the machine list is built from the rows found, so
                // LefMaschinen lists exactly the machines that contributed.
                if (lefMaschinenIDs == null || lefMaschinenIDs.Length == 0)
                    lefMaschinenListe.Add(maschinenMonatTemp.lefMaschineID);
            }

            // lese alle beteiligten Maschinen
            maschinenMonat.lefMaschinen.LadeEinträge(lefMaschinenListe);

            // Rates of the sum use the summed target cost over the summed minutes; for example, a
            // total cost of 6000 over 2400 planned net minutes gives 150 per hour.
            maschinenMonat.BerechneKostenProStunde();

            return maschinenMonat;
        }

        /// <summary>
        /// DateTime.MinValue removes the month filter, returning all months of the machine.
        /// </summary>
        public static List<LEFmaschinenMonat> LadeEinträge(int lefMaschineID)
        {
            return LadeEinträge(DateTime.MinValue, lefMaschineID);
        }

        /// <summary>
        /// A machine ID of zero or less adds no ID, which lifts the machine filter.
        /// </summary>
        public static List<LEFmaschinenMonat> LadeEinträge(DateTime mon, int lefMaschineID)
        {
            List<int> lefMaschineIDs = new List<int>();
            if (lefMaschineID > 0)
                lefMaschineIDs.Add(lefMaschineID);
            return LadeEinträgeSortiert(mon, lefMaschineIDs);            
        }

        public static List<LEFmaschinenMonat> LadeEinträgeSortiert(DateTime mon, List<int> lefMaschineIDs)
        {
            // Each optional filter begins with AND so it can follow the fixed 1=1 condition; the
            // month is compared as its first day.
            string d = (mon == DateTime.MinValue) ? "" : " AND dateMonat=" + DbTools.DateToDBValue(new DateTime(mon.Year, mon.Month, 1)) + " ";
            string maschIDs = "";
            if (lefMaschineIDs != null && lefMaschineIDs.Count > 0)
            {
                // Builds an IN list from the IDs; for example, 4, 7 and 9 give IN(4,7,9).
                maschIDs = " AND lefmaschineid IN(" + lefMaschineIDs[0].ToString();
                for (int i = 1; i < lefMaschineIDs.Count; ++i)
                    maschIDs += "," + lefMaschineIDs[i].ToString();
                maschIDs += ")";
            }
            List<LEFmaschinenMonat> maschinenMonate = new List<LEFmaschinenMonat>();
            // Ordering by month and then machine gives a stable order, which GetBelegung relies on
            // when it takes the first row.
            using (IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM lefmaschinenmonat WHERE 1=1 " + maschIDs  + d + " ORDER BY dateMonat, lefmaschineid"))
            {
                while (dataReaderEx.Read())
                {
                    LEFmaschinenMonat maschinenMonat = new LEFmaschinenMonat();
                    // Only target values are read here; plan and actual fields stay null until
                    // BerechneFallsNotwendig runs.
                    maschinenMonat.geladen = false;

                    maschinenMonat.lefMaschineID = dataReaderEx.GetInt32("lefmaschineid");
                    maschinenMonat.monat = dataReaderEx.GetDateTime("dateMonat");
                    maschinenMonat.sollMinuten = WE.GetWertEinheit(dataReaderEx, "fpSollzeit");
                    maschinenMonat.sollKostenGesamt = dataReaderEx.GetDecimal("fpSollkosten");
                    
                    // The stored time can be in any unit. After conversion the rate is 60 times
                    // cost over minutes; for example, cost 1200 over 600 minutes gives 120 per
                    // hour. The rate stays zero when there is no target time.
                    maschinenMonat.sollMinuten.ConvertTo(minute);

                    if (maschinenMonat.sollMinuten.Wert > 0m)
                        maschinenMonat.sollKostenProStunde = 60m * maschinenMonat.sollKostenGesamt / maschinenMonat.sollMinuten.Wert;

                    maschinenMonate.Add(maschinenMonat);
                }
            }
            return maschinenMonate;
        }

        /// <summary>
        /// Lists every month that has at least one row, in ascending order and each month once.
        /// </summary>
        public static List<DateTime> GetMonate()
        {
            List<DateTime> monate = new List<DateTime>();
            using (IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT dateMonat FROM lefmaschinenmonat ORDER BY dateMonat"))
            {
                while (dataReaderEx.Read())
                {
                    DateTime monat = dataReaderEx.GetDateTime("dateMonat");
                    monat = new DateTime(monat.Year, monat.Month, 1);
                    // Stored dates on different days of one month collapse to the same first day.
                    // The query is sorted, so those duplicates are adjacent, and comparing with
                    // the last added month removes them.
                    if (monate.Count == 0 || monate[monate.Count-1] != monat)
                        monate.Add(monat);
                }
            }
            return monate;
        }

        /// <summary>
        /// Writes target cost and time as the single row for this machine and month. The old row is
        /// deleted and a new one inserted in one transaction; if either statement fails, the
        /// transaction is rolled back and the exception rethrown.
        /// </summary>
        public void Save()
        {
            if (summierterEintrag)
                return;

            monat = new DateTime(monat.Year, monat.Month, 1);
            User.Current.Datenbankverbindung.BeginTransaction();
            try
            {
                User.Current.Datenbankverbindung.nonquery("DELETE FROM lefmaschinenmonat WHERE lefmaschineid=" + lefMaschineID.ToString() + " AND dateMonat=" + DbTools.DateToDBValue(monat));
                // Numbers use the invariant culture so the decimal separator is a point whatever
                // the user settings are. The time is stored in its current unit together with that
                // unit's ID, and the loader converts it back to minutes.
                User.Current.Datenbankverbindung.nonquery("INSERT INTO lefmaschinenmonat (lefmaschineid,dateMonat,fpSollkosten,fpSollzeit,fpSollzeitWE) VALUES (" + lefMaschineID.ToString() + "," + DbTools.DateToDBValue(monat) + ",'" + SollKostenGesamt.ToString(System.Globalization.CultureInfo.InvariantCulture) + "','" + SollZeit.Wert.ToString(System.Globalization.CultureInfo.InvariantCulture) + "'," + SollZeit.AktEinheit.ID.ToString() + ")");
                User.Current.Datenbankverbindung.Commit();
                this.isNew = false;
            }
            catch
            {
                User.Current.Datenbankverbindung.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Calculates without a reference time, which leaves the remaining net plan time at zero.
        /// </summary>
        public void BerechneFallsNotwendig()
        {
            BerechneFallsNotwendig(DateTime.MinValue);
        }

        /// <summary>
        /// With nowUTC set, the method also sums the net plan time that still lies after that
        /// moment and has no stored net actual time yet.
        /// </summary>
        public void BerechneFallsNotwendig(DateTime nowUTC)
        {
            if (geladen || summierterEintrag)
                return;

            geladen = true;
            DateTime monatVon = new DateTime(monat.Year, monat.Month, 1);
            // The range runs from the first of the month up to, but not including, the first of
            // the next month.
            DateTime monatBis = new DateTime(monat.AddMonths(1).Year, monat.AddMonths(1).Month, 1);
            SortedList<int, AgFAPzeit> planZeitenAgFAP = new SortedList<int, AgFAPzeit>();
            IList<LEFzuordnung> allePlanungen = LEFzuordnung.LadeEinträgeMaschine(monatVon, monatBis, lefMaschineID, null, null, LeitstandEFNutzereinstellungen.GetNutzereinstellungen(0));
            // The list is only needed inside the loop when a reference time is given; otherwise it
            // is loaded later if actual times have to be merged.
            if (nowUTC != DateTime.MinValue)
            {
                // lade alle Einträge der Zwischenzeitleiste
                nettoIstZeitListe = LEFnettoIstZeit.LadeEinträgeSortiertNachFapID(monat, lefMaschineID);
            }

            int planMinutenBrutto = 0;
            int planMinutenNetto = 0;
            int planMinutenNettoRest = 0;
            int planMinutenBruttoAngebot = 0;
            int planMinutenNettoAngebot = 0;

            double istMinutenBrutto = 0.0;
            double istMinutenNetto = 0.0;

            // Loading uses local month boundaries, while the per-entry minute calculations and the
            // comparisons with nowUTC below use UTC.
            monatVon = monatVon.ToUniversalTime();
            monatBis = monatBis.ToUniversalTime();
            AgFAPzeit agFAPzeit;
            foreach (LEFzuordnung eintrag in allePlanungen)
            {
                if (eintrag.IsEigenleistung)
                {
                    // sonst wird was doppelt gezählt, da Primärstandort soll gezählt wird in diesem Modul, nicht in der Belegung damit keine Überschneidungen entstehen
                    if (eintrag.FertigungsauftragTyp == FertigungsauftragTyp.Auftrag)
                    {
                        // Creates the accumulator for a work step when it first appears; later
                        // entries with the same FapAgID add to it.
                        if (!planZeitenAgFAP.TryGetValue(eintrag.FapAgID, out agFAPzeit))
                        {
                            agFAPzeit = new AgFAPzeit();
                            planZeitenAgFAP.Add(eintrag.FapAgID, agFAPzeit);
                        }

                        int nettoMinuten = eintrag.NettoMinutenVonBis(monatVon, monatBis);
                        planMinutenBrutto += eintrag.BruttoMinutenVonBis(monatVon, monatBis);
                        planMinutenNetto += nettoMinuten;
                        // Remaining time only counts when the reference time lies before the month
                        // end and before the entry ends.
                        if (nowUTC != DateTime.MinValue && nowUTC < monatBis && nowUTC < eintrag.EndeZeitUTC)
                        {
                            // Es liegt noch was in der Zukunft in diesem Monat
                            // Prüfe, ob echte Zeiten vorliegen
                            // Wenn ja nehme keine Plan-Daten sonst Hochrechnung
                            bool nochNichtDaBrauchNeuePlanzeiten = true;
                            if (nettoIstZeitListe.Count > 0)
                            {
                                // Suche in der echten Zeiten
                                int von = 0;
                                int bis = nettoIstZeitListe.Count - 1;
                                // Binary search for a start position: von only moves onto elements
                                // with a smaller FapAgID, and the loop ends when the midpoint
                                // meets von or bis. For IDs 3,5,5,8 and target 5, mitte 1 moves
                                // bis to 1, the next midpoint equals von, and the scan starts at
                                // 0.
                                for (int mitte = bis >> 1; von != mitte && mitte != bis; mitte = (von + bis) >> 1)
                                {
                                    if (nettoIstZeitListe[mitte].FapAgID < eintrag.FapAgID)
                                        von = mitte;
                                    else
                                        bis = mitte;
                                }
                                // Linear scan from von: a hit needs the same FapAgID and the same
                                // processing type, and passing a larger ID ends the search.
                                for (int i = von; i < nettoIstZeitListe.Count; ++i)
                                {
                                    if (nettoIstZeitListe[i].FapAgID == eintrag.FapAgID)
                                    {
                                        if (nettoIstZeitListe[i].Bearbeitungstyp == eintrag.BearbTyp)
                                        {
                                            // Gefunden also sind die Zeiten schon im IstNetto-Zeitwert
                                            nochNichtDaBrauchNeuePlanzeiten = false;
                                            break;
                                        }
                                    }
                                    // Wenn größer, dann sind seine Bearbeitungstyp nicht drin
                                    if (nettoIstZeitListe[i].FapAgID > eintrag.FapAgID)
                                        break;
                                }
                            }

                            if (nochNichtDaBrauchNeuePlanzeiten)
                            {
                                // If the entry or the month has not started yet, all its net
                                // minutes in the month are still to come; otherwise only the part
                                // from now to the month end counts.
                                if (nowUTC <= monatVon || nowUTC <= eintrag.StartZeitUTC)
                                    planMinutenNettoRest += nettoMinuten;
                                else
                                    planMinutenNettoRest += eintrag.NettoMinutenVonBis(nowUTC, monatBis);
                            }
                        }

                        // Setup entries and all other processing types go to separate
                        // accumulators, so their net-to-gross ratios are kept apart below.
                        if (eintrag.BearbTyp == Bearbeitungstyp.Rüst)
                        {                           
                            agFAPzeit.bruttoMinPlanRüst += eintrag.BruttoMinutenVonBis(monatVon, monatBis);
                            agFAPzeit.nettoMinPlanRüst += eintrag.NettoMinutenVonBis(monatVon, monatBis);
                        }
                        else
                        {                            
                            agFAPzeit.bruttoMinPlanBearb += eintrag.BruttoMinutenVonBis(monatVon, monatBis);
                            agFAPzeit.nettoMinPlanBearb += eintrag.NettoMinutenVonBis(monatVon, monatBis);
                        }
                    }
                    else
                    {
                        // Own-work entries of any other order type count as offer time only and
                        // get no accumulator, so they take no part in the actual time calculation.
                        planMinutenBruttoAngebot += eintrag.BruttoMinutenVonBis(monatVon, monatBis);
                        planMinutenNettoAngebot += eintrag.NettoMinutenVonBis(monatVon, monatBis);
                    }
                }
            }

            // hole die aktuellen Zeiten, die erfasst wurden
            List<LEFmaschZeiterfassung> erfassteZeiten = LEFmaschZeiterfassung.LadeEinträgeLefMaschinenMonat(monat, this.lefMaschineID);
            // AgFAP - Minuten kumurliertt
            foreach (LEFmaschZeiterfassung lesezeiteintrag in erfassteZeiten)
            {
                // Recorded times for work steps without plan entries also get an accumulator, so
                // their actual time is still counted.
                if (!planZeitenAgFAP.TryGetValue(lesezeiteintrag.FapAgID, out agFAPzeit))
                {
                    agFAPzeit = new AgFAPzeit();
                    planZeitenAgFAP.Add(lesezeiteintrag.FapAgID, agFAPzeit);
                }
                if (lesezeiteintrag.Bearbeitungstyp == Bearbeitungstyp.Rüst)
                    agFAPzeit.bruttoMinIstRüst += Math.Max((lesezeiteintrag.EndeZeitUTC - lesezeiteintrag.StartZeitUTC).TotalSeconds, 0.0);
                else
                    agFAPzeit.bruttoMinIstBearb += Math.Max((lesezeiteintrag.EndeZeitUTC - lesezeiteintrag.StartZeitUTC).TotalSeconds, 0.0);
            }

            if (planZeitenAgFAP.Count > 0)
            {
                // Without a reference time, the list was not loaded above.
                if (nettoIstZeitListe == null)
                    nettoIstZeitListe = LEFnettoIstZeit.LadeEinträgeSortiertNachFapID(monat, lefMaschineID);
                bool bearbListeIstLeer = nettoIstZeitListe.Count == 0;
                bool netto_istDurchlauf = false;
                bool netto_istRüst = false;
                double minutenIstNettoDurchlauf = 0.0;
                double minutenIstNettoRüst = 0.0;
                // Both planZeitenAgFAP and nettoIstZeitListe are sorted by FapAgID, so one
                // forward-moving index j merges them in a single pass.
                int j = 0;
                foreach (KeyValuePair<int, AgFAPzeit> kvp in planZeitenAgFAP)
                {
                    AgFAPzeit bOZWerte = kvp.Value;
                    // The seconds collected from recorded times become minutes here.
                    bOZWerte.bruttoMinIstBearb /= 60.0;
                    bOZWerte.bruttoMinIstRüst /= 60.0;
                    // The flags are reset for every work step; the minute values may hold an
                    // earlier step's figures but are only read when their flag is set.
                    netto_istDurchlauf = false;
                    netto_istRüst = false;
                    if (!bearbListeIstLeer)
                    {
                        // Advances j to the first entry whose ID is not smaller than the key,
                        // stopping at the last element so the index stays valid.
                        for (; j < nettoIstZeitListe.Count - 1 && nettoIstZeitListe[j].FapAgID < kvp.Key; ++j) ;
                        if (nettoIstZeitListe[j].FapAgID == kvp.Key)
                        {
                            if (nettoIstZeitListe[j].Bearbeitungstyp == Bearbeitungstyp.Durchlauf)
                            {
                                netto_istDurchlauf = true;
                                minutenIstNettoDurchlauf = nettoIstZeitListe[j].IstNettoZeitSekunden / 60.0;
                            }
                            else
                            {
                                netto_istRüst = true;
                                minutenIstNettoRüst = nettoIstZeitListe[j].IstNettoZeitSekunden / 60.0;
                            }
                            // A work step can have a second stored net time, for the other
                            // processing type, directly after the first.
                            if (j < nettoIstZeitListe.Count - 1 && nettoIstZeitListe[j + 1].FapAgID == kvp.Key)
                            {
                                if (nettoIstZeitListe[j + 1].Bearbeitungstyp == Bearbeitungstyp.Durchlauf)
                                {
                                    netto_istDurchlauf = true;
                                    minutenIstNettoDurchlauf = nettoIstZeitListe[j + 1].IstNettoZeitSekunden / 60.0;
                                }
                                else
                                {
                                    netto_istRüst = true;
                                    minutenIstNettoRüst = nettoIstZeitListe[j + 1].IstNettoZeitSekunden / 60.0;
                                }
                            }
                        }
                    }
                    // durch die LEFnettoZeiten liegen aktuell gespeicherte netto-Ist-Daten vor
                    if (netto_istDurchlauf)
                    {

                        bOZWerte.nettoMinIstBearb = minutenIstNettoDurchlauf;
                    }
                    else if (bOZWerte.bruttoMinPlanBearb != 0.0)
                    {
                        // Without a stored net value, the actual gross time is scaled by the
                        // planned net-to-gross ratio; for example, plan 100 gross and 80 net with
                        // 50 actual gross gives 40 actual net.
                        bOZWerte.nettoMinIstBearb = bOZWerte.bruttoMinIstBearb * bOZWerte.nettoMinPlanBearb / bOZWerte.bruttoMinPlanBearb;
                    }
                    else
                    {
                        bOZWerte.nettoMinPlanBearb = 0.0;
                        // Wenn keine Planzeiten da sind, brutto=netto
                        bOZWerte.nettoMinIstBearb = bOZWerte.bruttoMinIstBearb;
                    }
                    if (netto_istRüst)
                    {

                        bOZWerte.nettoMinIstRüst = minutenIstNettoRüst;
                    }
                    else if (bOZWerte.bruttoMinPlanRüst != 0.0)
                    {
                        // The same scaling applies to setup time when no stored net setup value
                        // exists.
                        bOZWerte.nettoMinIstRüst = bOZWerte.bruttoMinIstRüst * bOZWerte.nettoMinPlanRüst / bOZWerte.bruttoMinPlanRüst;
                    }
                    else
                    {
                        bOZWerte.nettoMinPlanRüst = 0.0;
                        // Wenn keine Planzeiten da sind, brutto=netto
                        bOZWerte.nettoMinIstRüst = bOZWerte.bruttoMinIstRüst;
                    }
                    // Gross actual sums the recorded durations, while net actual sums the stored
                    // or derived net values.
                    istMinutenBrutto += bOZWerte.bruttoMinIstBearb + bOZWerte.bruttoMinIstRüst;
                    istMinutenNetto += bOZWerte.nettoMinIstBearb + bOZWerte.nettoMinIstRüst;
                }
            }

            // Plan sums are whole minutes; actual sums are converted from double to decimal.
            this.planMinutenNetto = new WertEinheit(planMinutenNetto, minute);
            this.planMinutenNettoRest = new WertEinheit(planMinutenNettoRest, minute);
            this.planMinutenBrutto = new WertEinheit(planMinutenBrutto, minute);
            this.planMinutenNettoAngebot = new WertEinheit(planMinutenNettoAngebot, minute);
            this.planMinutenBruttoAngebot = new WertEinheit(planMinutenBruttoAngebot, minute);
            this.istMinutenNetto = new WertEinheit((decimal)istMinutenNetto, minute);
            this.istMinutenBrutto = new WertEinheit((decimal)istMinutenBrutto, minute);
            BerechneKostenProStunde();
        }

        /// <summary>
        /// Every hourly rate divides the target total cost by a different duration, so each shows
        /// the target cost per hour of target, planned or actual time. A null or zero duration
        /// gives a rate of zero; for example, target cost 3000 and 1200 planned net minutes give
        /// 150 per hour.
        /// </summary>
        public void BerechneKostenProStunde()
        {
            // Durations are converted to the minute unit first; these fields are null on objects
            // that were loaded but not yet calculated, which is why each one is checked.
            if (planMinutenNettoAngebot != null)
                planMinutenNettoAngebot.ConvertTo(minute);
            if (planMinutenBruttoAngebot != null)
                planMinutenBruttoAngebot.ConvertTo(minute);
            if (planMinutenNetto != null)
                planMinutenNetto.ConvertTo(minute);
            if (planMinutenBrutto != null)
                planMinutenBrutto.ConvertTo(minute);
            if (istMinutenNetto != null)
                istMinutenNetto.ConvertTo(minute);
            if (istMinutenBrutto != null)
                istMinutenBrutto.ConvertTo(minute);
            if (sollMinuten != null)
                sollMinuten.ConvertTo(minute);

            if (sollMinuten == null || sollMinuten.Wert == 0m)
                sollKostenProStunde = 0m;
            else
                sollKostenProStunde = 60m * sollKostenGesamt / sollMinuten.Wert;

            if (planMinutenNetto == null || planMinutenNetto.Wert == 0m)
                planKostenNettoProStunde = 0m;
            else
                planKostenNettoProStunde = 60m * sollKostenGesamt / planMinutenNetto.Wert;

            if (istMinutenNetto == null || istMinutenNetto.Wert == 0m)
                istKostenNettoProStunde = 0m;
            else
                istKostenNettoProStunde = 60m * sollKostenGesamt / istMinutenNetto.Wert;


            if (planMinutenBrutto == null || planMinutenBrutto.Wert == 0m)
                planKostenBruttoProStunde = 0m;
            else
                planKostenBruttoProStunde = 60m * sollKostenGesamt / planMinutenBrutto.Wert;


            if (istMinutenBrutto == null || istMinutenBrutto.Wert == 0m)
                istKostenBruttoProStunde = 0m;
            else
                istKostenBruttoProStunde = 60m * sollKostenGesamt / istMinutenBrutto.Wert;
        }
    }

    /// <summary>
    /// Plain pair of a cost and a duration in minutes, with no behaviour of its own.
    /// </summary>
    public class LEFobjektKosten
    {
        public decimal Kosten;
        public decimal DauerInMin;
    }

    /// <summary>
    /// Plain pair of an order price and a plan price, with no behaviour of its own.
    /// </summary>
    public class LEFauftragPlanPreis
    {
        public decimal PreisAuftrag;
        public decimal PreisPlan;
    }
}
