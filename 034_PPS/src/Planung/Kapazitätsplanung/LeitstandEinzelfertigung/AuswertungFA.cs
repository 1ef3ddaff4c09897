/*
 * Builds one evaluation row per production order for the scheduling board, where each row is a
 * sorted list of AuswertungAG entries keyed by the packed 64-bit value from Index. Init loads the
 * machines, external-supplier storages, machine months and articles once, and hands these shared
 * lookups to the private constructor for every order. The constructor groups that order's planned
 * assignments and time records into entries, and Init then calls BerechneSummen on every row.
 * BerechneSummen rebuilds costs, net seconds and begin/end times in four families: whole,
 * _Zeitraum, _Filter and _Zeitraum_Filter. BerechnneSummeneintrag folds already summed rows into
 * one total row.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;



using WindowsControlLibrary.SpecialControls.Einheiten;

using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using System.Runtime;
using System.Linq;
using System.Collections;
using WindowsControlLibrary.Base;
using WaWi;

using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Keys come from the two Index overloads, so a planned assignment and a time record with the
    /// same FapAgID, machine and processing type share one AuswertungAG. Because FapAgID sits in
    /// the top bits, Values are visited in FapAgID order first.
    /// </summary>
    public class AuswertungFA : SortedList<UInt64, AuswertungAG>
    {
        /// <summary>
        /// Returns an empty string when lwfa is null, which is always the case for the total row
        /// from BerechnneSummeneintrag; FAstatus and FAzn follow the same rule.
        /// </summary>
        public string FAnummer
        {
            get
            {
                if(lwfa != null)
                    return lwfa.VolleNummer;
                else
                    return "";
            }
        }
        public string FAstatus
        {
            get
            {
                if (lwfa != null)
                    return lwfa.Status.Bezeichnung;
                else
                    return "";
            }
        }
        public string FAzn
        {
            get
            {
                if (lwfa != null)
                    return lwfa.Zeichnungsnummer;
                else
                    return "";
            }
        }
        /// <summary>
        /// Set in the constructor from lwa.Bezeichnung and left empty on the total row.
        /// </summary>
        public string Artikel = "";
        /// <summary>
        /// Begin fields start at DateTime.MaxValue and end fields at DateTime.MinValue, so the
        /// first value compared in a min/max pass always replaces them. If no entry contributes a
        /// date, these sentinels remain and readers must treat them as "no date".
        /// </summary>
        public DateTime BeginnUTC = DateTime.MaxValue;
        public DateTime EndeUTC = DateTime.MinValue;
        public DateTime BeginnIstUTC = DateTime.MaxValue;
        public DateTime EndeIstUTC = DateTime.MinValue;
        /// <summary>
        /// The _Zeitraum fields are aggregated from the AuswertungAG _Zeitraum counterparts. The
        /// _Filter fields take only the entries that pass FilterStammAGid and FilterLefMaschineID.
        /// </summary>
        public DateTime BeginnUTC_Zeitraum = DateTime.MaxValue;
        public DateTime EndeUTC_Zeitraum = DateTime.MinValue;
        public DateTime BeginnIstUTC_Zeitraum = DateTime.MaxValue;
        public DateTime EndeIstUTC_Zeitraum = DateTime.MinValue;
        public DateTime BeginnUTC_Filter = DateTime.MaxValue;
        public DateTime EndeUTC_Filter = DateTime.MinValue;
        public DateTime BeginnIstUTC_Filter = DateTime.MaxValue;
        public DateTime EndeIstUTC_Filter = DateTime.MinValue;
        public DateTime BeginnUTC_Zeitraum_Filter = DateTime.MaxValue;
        public DateTime EndeUTC_Zeitraum_Filter = DateTime.MinValue;
        public DateTime BeginnIstUTC_Zeitraum_Filter = DateTime.MaxValue;
        public DateTime EndeIstUTC_Zeitraum_Filter = DateTime.MinValue;
        /// <summary>
        /// Sum of Gesamtpreis over ListAuswertungBeleg, recomputed from zero by BerechneSummen.
        /// </summary>
        public decimal Auftragswert = 0.0M;
        
        /// <summary>
        /// The private totals are exposed through read-only properties below. In this class only
        /// the constructor (planNettoSekunden), BerechneSummen and BerechnneSummeneintrag write
        /// them.
        /// </summary>
        private decimal plankosten = 0.0M;
        private decimal istkosten = 0.0M;
        private decimal planNettoSekunden = 0.0M;   //Summe der Plansekunden aus Planzuordnungen
        private decimal istNettoSekunden = 0.0M;    //Summe der Istsekunden aus Istzuordnungen/Zeiterfassungen
        private decimal plankosten_Zeitraum = 0.0M;
        private decimal istkosten_Zeitraum = 0.0M;
        private decimal planNettoSekunden_Zeitraum = 0.0M;
        private decimal istNettoSekunden_Zeitraum = 0.0M;
        public decimal Plankosten { get { return plankosten; } }
        public decimal Istkosten { get { return istkosten; } }
        public decimal PlanNettoSekunden { get { return planNettoSekunden; } }
        public decimal IstNettoSekunden { get { return istNettoSekunden; } }
        public decimal Plankosten_Zeitraum { get { return plankosten_Zeitraum; } }
        public decimal Istkosten_Zeitraum { get { return istkosten_Zeitraum; } }
        public decimal PlanNettoSekunden_Zeitraum { get { return planNettoSekunden_Zeitraum; } }
        public decimal IstNettoSekunden_Zeitraum { get { return istNettoSekunden_Zeitraum; } }
        private decimal plankosten_Filter = 0.0M;
        private decimal istkosten_Filter = 0.0M;
        private decimal planNettoSekunden_Filter = 0.0M;
        private decimal istNettoSekunden_Filter = 0.0M;
        private decimal plankosten_Zeitraum_Filter = 0.0M;
        private decimal istkosten_Zeitraum_Filter = 0.0M;
        private decimal planNettoSekunden_Zeitraum_Filter = 0.0M;
        private decimal istNettoSekunden_Zeitraum_Filter = 0.0M;
        public decimal Plankosten_Filter { get { return plankosten_Filter; } }
        public decimal Istkosten_Filter { get { return istkosten_Filter; } }
        public decimal PlanNettoSekunden_Filter { get { return planNettoSekunden_Filter; } }
        public decimal IstNettoSekunden_Filter { get { return istNettoSekunden_Filter; } }
        public decimal Plankosten_Zeitraum_Filter { get { return plankosten_Zeitraum_Filter; } }
        public decimal Istkosten_Zeitraum_Filter { get { return istkosten_Zeitraum_Filter; } }
        public decimal PlanNettoSekunden_Zeitraum_Filter { get { return planNettoSekunden_Zeitraum_Filter; } }
        public decimal IstNettoSekunden_Zeitraum_Filter { get { return istNettoSekunden_Zeitraum_Filter; } }

        /// <summary>
        /// Returns 0 when lwfa is null, as on the total row.
        /// </summary>
        public int FaID { get { return lwfa != null ? lwfa.ID: 0; } }
        /// <summary>
        /// Set to true only by BerechnneSummeneintrag; rows built by Init keep false.
        /// </summary>
        private bool summenEintrag = false;
        public bool Summeneintrag { get { return summenEintrag; } }
        /// <summary>
        /// Ored together from the entries in BerechneSummen and never reset to false there, so once
        /// true it stays true across repeated calls.
        /// </summary>
        public bool ZeiterfassungLäuft = false;
        
        /// <summary>
        /// Replaced in the constructor by the list from AuswertungBeleg.Erzeuge; its Gesamtpreis
        /// values feed Auftragswert.
        /// </summary>
        public SortedList<int, AuswertungBeleg> ListAuswertungBeleg = new SortedList<int, AuswertungBeleg>();

        /// <summary>
        /// Without lwfa a new WertEinheit is built on every call, using the unit looked up by ID
        /// 32.
        /// </summary>
        public WertEinheit SollUndMehrmenge
        {
            get
            {
                if (lwfa != null)
                    return lwfa.SollmengePlusMehrarbeit;
                else
                    return new WertEinheit(EinheitenTabelle.GetEinheitByID(32)); //Stk.
            }
        }
        /// <summary>
        /// Numeric form of FAnummer built from its digits only, for example "FA-12/0042" gives
        /// "120042" and returns 120042.
        /// </summary>
        public Int32 FAnummerInt
        {
            get 
            {
                // The total row returns Int32.MaxValue so it sorts after every real order when
                // ordered by this value.
                if(summenEintrag)
                    return Int32.MaxValue;

                string s = FAnummer;
                string s2 = "";
                for(int i = 0;i < s.Length;i++)
                {
                    char c = s[i];
                    if (c <= '9' && c >= '0' )
                        s2 += s[i].ToString();
                }
                // An empty FAnummer or one with no digits yields 0.
                if (s2.Length == 0)
                    return 0;
                int n = 0;
                // If the digit string exceeds the Int32 range, TryParse fails, leaves n at 0, and
                // the property returns 0.
                Int32.TryParse(s2, out n);
                return n;
            }
        }


        // interne Kopien ankommender Parameter
        internal SortedList<int, LEFmaschine> mCol;
        /// <summary>
        /// mCol, aCol and lefMaschinenMonatListe are the same instances for every row built by one
        /// Init call. They are internal, so the AuswertungAG entries that receive this can reach
        /// them.
        /// </summary>
        internal SortedList<int, LEFablage> aCol;
        internal SortedList<int, SortedList<DateTime, LEFmaschinenMonat>> lefMaschinenMonatListe;
        internal LEFlightWeightArtikel lwa;
        internal LEFlightWeightFertigungsauftrag lwfa;
        /// <summary>
        /// A value of 0 in FilterStammAGid or FilterLefMaschineID disables that filter in
        /// BerechneSummen.
        /// </summary>
        internal int FilterStammAGid;
        internal int FilterLefMaschineID;
        internal DateTime VonLokal;
        internal DateTime BisLokal;

        #region ctor
        /// <summary>
        /// Used only by BerechnneSummeneintrag. It leaves lwfa, lwa and all lookups null and holds
        /// no entries.
        /// </summary>
        private AuswertungFA()
        {
        }
        /// <summary>
        /// Stores the parameters, builds the receipts, groups assignments and then time records
        /// into entries by Index, and finally lets each entry compute its plan seconds and either
        /// actual seconds or external cost rate. Entries must exist before that last step because
        /// it runs over Values.
        /// </summary>
        private AuswertungFA(LEFlightWeightFertigungsauftrag lwfa, 
            List<LEFzuordnung> lefzList,
            List<ExtendedLEFmaschZeiterfassung> zeList,
            SortedList<int, LEFmaschine> mCol,
            SortedList<int, LEFablage> aCol,
            LEFlightWeightArtikel lwa,
            SortedList<int, SortedList<DateTime, LEFmaschinenMonat>> lefMaschinenMonatListe,
            DateTime vonLokal, DateTime bisLokal,
            int filterStammAGid, int filterLefMaschineID)
        {
            this.aCol = aCol;
            this.mCol = mCol;
            this.lwa = lwa;
            this.lefMaschinenMonatListe = lefMaschinenMonatListe;
            this.lwfa = lwfa;
            this.VonLokal = vonLokal;
            this.BisLokal = bisLokal;
            this.FilterStammAGid = filterStammAGid;
            this.FilterLefMaschineID = filterLefMaschineID;
            // lwa must not be null here; Init skips every order for which no article was found.
            this.Artikel = lwa.Bezeichnung;
            // Receipts are built from the first assignment when one exists; otherwise the second
            // branch builds them from lwa and lwfa. If neither branch runs, the empty list from
            // the field initializer stays.
            if (lefzList.Count > 0)
                ListAuswertungBeleg = AuswertungBeleg.Erzeuge(lefzList[0], this);
            else if (zeList.Capacity > 0)
                ListAuswertungBeleg = AuswertungBeleg.Erzeuge(lwa, lwfa, this);

            String bez = "";
            AuswertungAG ar;
            LEFmaschine lefm = null;
            // Entries with a positive LefMaschineID belong to a machine; all others belong to an
            // external storage identified by LefAblageID.
            foreach (LEFzuordnung lefz in lefzList)
            {
                // Only the first record for a key is checked against the lookups. Later records
                // with the same key are added to the existing entry without a lookup.
                if (TryGetValue(Index(lefz), out ar) == false)  //noch nicht einplaniert
                {
                    if (lefz.LefMaschineID > 0)
                    {
                        // An assignment whose machine is not in mCol is dropped and creates no
                        // entry.
                        if (mCol.TryGetValue(lefz.LefMaschineID, out lefm) == false)  //z.B. Schicht wurde gelöscht
                            continue;
                        bez = lefm.MaschBez;
                    }
                    else
                    {
                        LEFablage lefa;
                        // Cleared so the entry is created with no machine. With a machine filter
                        // set, BerechneSummen then excludes it because it requires a non-null
                        // LefMaschine.
                        lefm = null;
                        // An assignment whose storage is not in aCol (the loaded external-supplier
                        // storages) is dropped.
                        if (aCol.TryGetValue(lefz.LefAblageID, out lefa) == false)  //z.B. Schicht wurde gelöscht
                            continue;
                        bez = lefa.Bezeichnung;
                    }
                    ar = new AuswertungAG(Index(lefz), lefz.FapAgID, lefz.PositionAGinFA, this,
                        lefz.BearbTyp, lefz.BezeichnungArbeitsgang, lefz.ArbeitsgangID, bez, lefm);
                    Add(Index(lefz), ar);
                }
                // Runs for both new and existing entries, so every accepted assignment ends up in
                // exactly one entry.
                ar.AddLefZuordnung(lefz);
            }
            // Time records are always looked up as machines, so their keys never carry bit 32 and
            // never merge with storage entries.
            foreach (ExtendedLEFmaschZeiterfassung ze in zeList)
            {
                if (TryGetValue(Index(ze), out ar) == false)  //noch nicht einplaniert
                {
                    // A time record whose machine is not in mCol is dropped, unless an entry for
                    // its key already exists from an assignment.
                    if (mCol.TryGetValue(ze.LefMaschineID, out lefm) == false)  //z.B. Schicht wurde gelöscht
                        continue;
                    bez = lefm.MaschBez;
                    ar = new AuswertungAG(Index(ze), ze.FapAgID, ze.PositionAGinFA, this,
                        ze.Bearbeitungstyp, 
                        ze.BezeichnungArbeitsgang, 
                        ze.StammArbeitsgangID, 
                        lefm.MaschBez, lefm);
                    Add(Index(ze), ar);
                }
                // Time records are added after all assignments, so an entry created by an
                // assignment already has its machine and designation from the assignment.
                ar.AddLEFmaschZeiterfassung(ze);
            }
            // Each entry chooses one calculation: entries with Eigenleistung get actual net
            // seconds, others get an external cost rate.
            foreach (AuswertungAG ag in Values)
            {
                ag.BerechnePlanNettoSekunden();
                if (ag.Eigenleistung)
                    ag.IstNettoSekundenErmitteln();
                else
                    ag.FLkostensatzErmitteln();
                // This running total is overwritten when BerechneSummen starts from zero, which
                // Init calls right after construction.
                planNettoSekunden += ag.PlanNettoSekunden;
            }
        }
        #endregion //ctor
        #region Summen
        /// <summary>
        /// Recomputes every total and date range of this row from its entries. Each entry's own
        /// BerechneSummen runs first, so the values read back are current. Call again after entries
        /// change; all fields except ZeiterfassungLäuft and the entries' Filter flags start fresh.
        /// </summary>
        public void BerechneSummen()
        {
            Auftragswert = 0.0M;
            plankosten = 0.0M;
            istkosten = 0.0M;
            planNettoSekunden = 0.0M;
            istNettoSekunden = 0.0M;
            plankosten_Zeitraum = 0.0M;
            istkosten_Zeitraum = 0.0M;
            planNettoSekunden_Zeitraum = 0.0M;
            istNettoSekunden_Zeitraum = 0.0M;
            BeginnUTC = DateTime.MaxValue;
            EndeUTC = DateTime.MinValue;
            BeginnIstUTC = DateTime.MaxValue;
            EndeIstUTC = DateTime.MinValue;
            BeginnUTC_Zeitraum = DateTime.MaxValue;
            EndeUTC_Zeitraum = DateTime.MinValue;
            BeginnIstUTC_Zeitraum = DateTime.MaxValue;
            EndeIstUTC_Zeitraum = DateTime.MinValue;

            plankosten_Filter = 0.0M;
            istkosten_Filter = 0.0M;
            planNettoSekunden_Filter = 0.0M;
            istNettoSekunden_Filter = 0.0M;
            plankosten_Zeitraum_Filter = 0.0M;
            istkosten_Zeitraum_Filter = 0.0M;
            planNettoSekunden_Zeitraum_Filter = 0.0M;
            istNettoSekunden_Zeitraum_Filter = 0.0M;
            BeginnUTC_Filter = DateTime.MaxValue;
            EndeUTC_Filter = DateTime.MinValue;
            BeginnIstUTC_Filter = DateTime.MaxValue;
            EndeIstUTC_Filter = DateTime.MinValue;
            BeginnUTC_Zeitraum_Filter = DateTime.MaxValue;
            EndeUTC_Zeitraum_Filter = DateTime.MinValue;
            BeginnIstUTC_Zeitraum_Filter = DateTime.MaxValue;
            EndeIstUTC_Zeitraum_Filter = DateTime.MinValue;

            //Auftragswert
            foreach (AuswertungBeleg ab in ListAuswertungBeleg.Values)
            {
                // With no receipts Auftragswert stays 0.
                Auftragswert += ab.Gesamtpreis;
            }

            foreach (AuswertungAG ag in Values)
            {
                // Must run before the entry's values are read below, otherwise stale values from
                // an earlier pass would be summed.
                ag.BerechneSummen();

                plankosten += ag.Plankosten;
                istkosten += ag.Istkosten;
                planNettoSekunden += ag.PlanNettoSekunden;
                istNettoSekunden += ag.IstNettoSekunden;
                // Begin values take the minimum and end values the maximum. An entry still holding
                // the MaxValue/MinValue sentinels never displaces a real date.
                if (BeginnUTC > ag.BeginnUTC)
                    BeginnUTC = ag.BeginnUTC;
                if (EndeUTC < ag.EndeUTC)
                    EndeUTC = ag.EndeUTC;
                if (BeginnIstUTC > ag.BeginnIstUTC)
                    BeginnIstUTC = ag.BeginnIstUTC;
                if (EndeIstUTC < ag.EndeIstUTC)
                    EndeIstUTC = ag.EndeIstUTC;

                plankosten_Zeitraum += ag.Plankosten_Zeitraum;
                istkosten_Zeitraum += ag.Istkosten_Zeitraum;
                planNettoSekunden_Zeitraum += ag.PlanNettoSekunden_Zeitraum;
                istNettoSekunden_Zeitraum += ag.IstNettoSekunden_Zeitraum;
                if (BeginnUTC_Zeitraum > ag.BeginnUTC_Zeitraum)
                    BeginnUTC_Zeitraum = ag.BeginnUTC_Zeitraum;
                if (EndeUTC_Zeitraum < ag.EndeUTC_Zeitraum)
                    EndeUTC_Zeitraum = ag.EndeUTC_Zeitraum;
                if (BeginnIstUTC_Zeitraum > ag.BeginnIstUTC_Zeitraum)
                    BeginnIstUTC_Zeitraum = ag.BeginnIstUTC_Zeitraum;
                if (EndeIstUTC_Zeitraum < ag.EndeIstUTC_Zeitraum)
                    EndeIstUTC_Zeitraum = ag.EndeIstUTC_Zeitraum;

                //Filtereinträge
                if (FilterStammAGid == 0 || ag.StammAGid == FilterStammAGid)
                {
                    // Storage entries have a null LefMaschine, so they never pass once a machine
                    // filter is set.
                    if (FilterLefMaschineID == 0 || (ag.LefMaschine != null && ag.LefMaschine.ID == FilterLefMaschineID))
                    {
                        plankosten_Filter += ag.Plankosten;
                        istkosten_Filter += ag.Istkosten;
                        planNettoSekunden_Filter += ag.PlanNettoSekunden;
                        istNettoSekunden_Filter += ag.IstNettoSekunden;
                        if (BeginnUTC_Filter > ag.BeginnUTC)
                            BeginnUTC_Filter = ag.BeginnUTC;
                        if (EndeUTC_Filter < ag.EndeUTC)
                            EndeUTC_Filter = ag.EndeUTC;
                        if (BeginnIstUTC_Filter > ag.BeginnIstUTC)
                            BeginnIstUTC_Filter = ag.BeginnIstUTC;
                        if (EndeIstUTC_Filter < ag.EndeIstUTC)
                            EndeIstUTC_Filter = ag.EndeIstUTC;

                        plankosten_Zeitraum_Filter += ag.Plankosten_Zeitraum;
                        istkosten_Zeitraum_Filter += ag.Istkosten_Zeitraum;
                        planNettoSekunden_Zeitraum_Filter += ag.PlanNettoSekunden_Zeitraum;
                        istNettoSekunden_Zeitraum_Filter += ag.IstNettoSekunden_Zeitraum;
                        if (BeginnUTC_Zeitraum_Filter > ag.BeginnUTC_Zeitraum)
                            BeginnUTC_Zeitraum_Filter = ag.BeginnUTC_Zeitraum;
                        if (EndeUTC_Zeitraum_Filter < ag.EndeUTC_Zeitraum)
                            EndeUTC_Zeitraum_Filter = ag.EndeUTC_Zeitraum;
                        if (BeginnIstUTC_Zeitraum_Filter > ag.BeginnIstUTC_Zeitraum)
                            BeginnIstUTC_Zeitraum_Filter = ag.BeginnIstUTC_Zeitraum;
                        if (EndeIstUTC_Zeitraum_Filter < ag.EndeIstUTC_Zeitraum)
                            EndeIstUTC_Zeitraum_Filter = ag.EndeIstUTC_Zeitraum;

                        // Only set to true here; entries that fail the filters keep whatever
                        // Filter value they already had.
                        ag.Filter = true;
                    }
                }

                ZeiterfassungLäuft |= ag.ZeiterfassungLäuft;
            }
        }
        #endregion //Summen

        #region statische Methoden
        /// <summary>
        /// Entry point: builds rows for the orders in faIDs from their assignment and time-record
        /// lists, keyed by the order key. It then calls BerechneSummen on every row, so callers
        /// receive fully summed rows. Orders with neither assignments nor time records, or without
        /// a loaded article, are left out of the result.
        /// </summary>
        public static SortedList<int, AuswertungFA> Init(
            SortedList<int, LEFlightWeightFertigungsauftrag> faIDs,
            SortedList<int, List<LEFzuordnung>> lefzFertigungsaufträge,
            SortedList<int, List<ExtendedLEFmaschZeiterfassung>> zeFertigungsaufträge,
            DateTime vonLokal, DateTime bisLokal,
            int filterStammAGid, int filterLefMaschineID,
            List<LEFmaschinenMonat> monate)
        {
            //Maschinen
            LEFmaschineCollection lefmCol = new LEFmaschineCollection();
            // All machines are loaded into mCol on every call, and every row of this call shares
            // the same lookup.
            lefmCol.LadeEinträge();
            SortedList<int, LEFmaschine> mCol = new SortedList<int, LEFmaschine>();
            foreach (LEFmaschine lefm in lefmCol)
            {
                // SortedList.Add throws ArgumentException on a duplicate key, so machine IDs must
                // be unique; the same holds for storage IDs below.
                mCol.Add(lefm.ID, lefm);
            }

            //Ablagen der Fremdleister
            LEFablageCollection lefaCol = new LEFablageCollection();
            lefaCol.LadeFremdleister();
            SortedList<int, LEFablage> aCol = new SortedList<int, LEFablage>();
            foreach (LEFablage lefae in lefaCol)
            {
                aCol.Add(lefae.ID, lefae);
            }
            
            SortedList<int, SortedList<DateTime, LEFmaschinenMonat>> lefMaschinenMonatListe = new SortedList<int, SortedList<DateTime, LEFmaschinenMonat>>();
            // A null monate leaves the month lookup empty without error.
            if (monate != null)
            {
                foreach (LEFmaschinenMonat lefmm in monate)
                {
                    SortedList<DateTime, LEFmaschinenMonat> lmList;
                    // Months are grouped first by machine ID and then by their Monat value.
                    if (lefMaschinenMonatListe.TryGetValue(lefmm.LefMaschineID, out lmList) == false)
                    {
                        lmList = new SortedList<DateTime, LEFmaschinenMonat>();
                        lefMaschinenMonatListe.Add(lefmm.LefMaschineID, lmList);
                    }
                    LEFmaschinenMonat vfLefmm;
                    // Only the first entry per machine and month is kept, and
                    // BerechneFallsNotwendig runs only on that entry. Later duplicates are ignored
                    // and not computed.
                    if (lmList.TryGetValue(lefmm.Monat, out vfLefmm) == false)
                    {
                        lefmm.BerechneFallsNotwendig();
                        lmList.Add(lefmm.Monat, lefmm);
                    }
                }
            }

            //LightWeightArtikel und Variantendaten
            SortedList<int, AuswertungFA> Auswertungliste = new SortedList<int, AuswertungFA>();
            SortedList<int, LEFlightWeightArtikel> lwaList = new SortedList<int, LEFlightWeightArtikel>();
            SortedList<int, int> varListe = new SortedList<int, int>();
            // Each order's variant ID comes from its first assignment, or from its first time
            // record if it has no assignments. Only the first record of each list is consulted.
            foreach (int i in faIDs.Keys)
            {
                int t = 0;
                if (lefzFertigungsaufträge.Keys.Contains(i) && lefzFertigungsaufträge[i].Count > 0)
                {
                    t = lefzFertigungsaufträge[i][0].VariantenID;
                }
                else if (zeFertigungsaufträge.Keys.Contains(i) && zeFertigungsaufträge[i].Count > 0)
                {
                    t = zeFertigungsaufträge[i][0].VariantenID;
                }
                // Zero or negative IDs are skipped, and varListe serves as a set so every variant
                // is requested once.
                if (t > 0 && !varListe.ContainsKey(t))
                    varListe.Add(t, t); 

            }
            // All articles are loaded in one batch into lwaList, keyed by variant ID as the lookup
            // below expects.
            LEFlightWeightArtikel.LadeLightWeightArtikel(varListe.Values, lwaList);

            //Auswertungsklassen mit geplanten Arbeitsgängen und geplanten FAP je LEF-Maschine anlegen
            foreach (KeyValuePair<int, LEFlightWeightFertigungsauftrag> kvP in faIDs)
            {
                LEFlightWeightArtikel lwa = null;
                List<LEFzuordnung> vlefzList;
                if (lefzFertigungsaufträge.TryGetValue(kvP.Key, out vlefzList) == false)
                    vlefzList = new List<LEFzuordnung>();
                List<ExtendedLEFmaschZeiterfassung> vlmzeList;
                if (zeFertigungsaufträge.TryGetValue(kvP.Key, out vlmzeList) == false)
                    vlmzeList = new List<ExtendedLEFmaschZeiterfassung>();
                // Orders without any records produce no row.
                if (vlefzList.Count == 0 && vlmzeList.Count == 0)
                    continue;
                // The article is chosen from the first record's variant, in the same order as the
                // collection above, so the loaded article is found when one exists.
                if (vlefzList.Count > 0)
                    lwaList.TryGetValue(vlefzList[0].VariantenID, out lwa);
                else if(vlmzeList.Count > 0)
                    lwaList.TryGetValue(vlmzeList[0].VariantenID, out lwa);
                // If no article was loaded for the variant, the order is skipped and gets no row.
                if (lwa == null)
                    continue;

                AuswertungFA ao = new AuswertungFA(kvP.Value, vlefzList, vlmzeList, mCol, aCol, lwa, lefMaschinenMonatListe, vonLokal, bisLokal, filterStammAGid, filterLefMaschineID);
                Auswertungliste.Add(kvP.Key, ao);
            }

            // Sums are computed only after every row exists, and each row's BerechneSummen also
            // runs every entry's own BerechneSummen.
            foreach (AuswertungFA ao in Auswertungliste.Values)
            {
                ao.BerechneSummen();
            }

            return Auswertungliste;
        }

        /// <summary>
        /// Builds a total row over the given rows, which must already be summed because their
        /// stored fields are read directly. Amounts and seconds are added up, begin dates take the
        /// minimum and end dates the maximum, family by family. An empty list yields zeros and the
        /// MaxValue/MinValue sentinels. The result has no entries or receipts and is marked as a
        /// total row.
        /// </summary>
        public static AuswertungFA BerechnneSummeneintrag(IList<AuswertungFA> liste)
        {
            AuswertungFA summeneintrag = new AuswertungFA();
            summeneintrag.summenEintrag = true;
            summeneintrag.Auftragswert = 0.0M;
            summeneintrag.plankosten = 0.0M;
            summeneintrag.istkosten = 0.0M;
            summeneintrag.planNettoSekunden = 0.0M;
            summeneintrag.istNettoSekunden = 0.0M;
            summeneintrag.plankosten_Zeitraum = 0.0M;
            summeneintrag.istkosten_Zeitraum = 0.0M;
            summeneintrag.planNettoSekunden_Zeitraum = 0.0M;
            summeneintrag.istNettoSekunden_Zeitraum = 0.0M;
            summeneintrag.BeginnUTC = DateTime.MaxValue;
            summeneintrag.EndeUTC = DateTime.MinValue;
            summeneintrag.BeginnIstUTC = DateTime.MaxValue;
            summeneintrag.EndeIstUTC = DateTime.MinValue;
            summeneintrag.BeginnUTC_Zeitraum = DateTime.MaxValue;
            summeneintrag.EndeUTC_Zeitraum = DateTime.MinValue;
            summeneintrag.BeginnIstUTC_Zeitraum = DateTime.MaxValue;
            summeneintrag.EndeIstUTC_Zeitraum = DateTime.MinValue;

            summeneintrag.plankosten_Filter = 0.0M;
            summeneintrag.istkosten_Filter = 0.0M;
            summeneintrag.planNettoSekunden_Filter = 0.0M;
            summeneintrag.istNettoSekunden_Filter = 0.0M;
            summeneintrag.plankosten_Zeitraum_Filter = 0.0M;
            summeneintrag.istkosten_Zeitraum_Filter = 0.0M;
            summeneintrag.planNettoSekunden_Zeitraum_Filter = 0.0M;
            summeneintrag.istNettoSekunden_Zeitraum_Filter = 0.0M;
            summeneintrag.BeginnUTC_Filter = DateTime.MaxValue;
            summeneintrag.EndeUTC_Filter = DateTime.MinValue;
            summeneintrag.BeginnIstUTC_Filter = DateTime.MaxValue;
            summeneintrag.EndeIstUTC_Filter = DateTime.MinValue;
            summeneintrag.BeginnUTC_Zeitraum_Filter = DateTime.MaxValue;
            summeneintrag.EndeUTC_Zeitraum_Filter = DateTime.MinValue;
            summeneintrag.BeginnIstUTC_Zeitraum_Filter = DateTime.MaxValue;
            summeneintrag.EndeIstUTC_Zeitraum_Filter = DateTime.MinValue;
            // For two rows with plankosten 100 and 250 and BeginnUTC on day 3 and day 1, the total
            // gets 350 and the day 1 begin.
            foreach (AuswertungFA lls_ao in liste)
            {
                summeneintrag.summenEintrag = true;
                // The whole and _Zeitraum amounts come from each row's unfiltered totals. The
                // _Filter families below come from each row's filtered totals.
                summeneintrag.Auftragswert += lls_ao.Auftragswert;
                summeneintrag.plankosten += lls_ao.plankosten;
                summeneintrag.istkosten += lls_ao.istkosten;
                summeneintrag.planNettoSekunden += lls_ao.planNettoSekunden;
                summeneintrag.istNettoSekunden += lls_ao.istNettoSekunden;

                summeneintrag.plankosten_Zeitraum += lls_ao.plankosten_Zeitraum;
                summeneintrag.istkosten_Zeitraum += lls_ao.istkosten_Zeitraum;
                summeneintrag.planNettoSekunden_Zeitraum += lls_ao.planNettoSekunden_Zeitraum;
                summeneintrag.istNettoSekunden_Zeitraum += lls_ao.istNettoSekunden_Zeitraum;
                // A row whose dates are still sentinels cannot move the total's range, because
                // MaxValue is never earlier and MinValue never later than a stored value.
                if (summeneintrag.BeginnUTC > lls_ao.BeginnUTC)
                    summeneintrag.BeginnUTC = lls_ao.BeginnUTC;
                if (summeneintrag.EndeUTC < lls_ao.EndeUTC)
                    summeneintrag.EndeUTC = lls_ao.EndeUTC;
                if (summeneintrag.BeginnIstUTC > lls_ao.BeginnIstUTC)
                    summeneintrag.BeginnIstUTC = lls_ao.BeginnIstUTC;
                if (summeneintrag.EndeIstUTC < lls_ao.EndeIstUTC)
                    summeneintrag.EndeIstUTC = lls_ao.EndeIstUTC;

                if (summeneintrag.BeginnUTC_Zeitraum > lls_ao.BeginnUTC_Zeitraum)
                    summeneintrag.BeginnUTC_Zeitraum = lls_ao.BeginnUTC_Zeitraum;
                if (summeneintrag.EndeUTC_Zeitraum < lls_ao.EndeUTC_Zeitraum)
                    summeneintrag.EndeUTC_Zeitraum = lls_ao.EndeUTC_Zeitraum;
                if (summeneintrag.BeginnIstUTC_Zeitraum > lls_ao.BeginnIstUTC_Zeitraum)
                    summeneintrag.BeginnIstUTC_Zeitraum = lls_ao.BeginnIstUTC_Zeitraum;
                if (summeneintrag.EndeIstUTC_Zeitraum < lls_ao.EndeIstUTC_Zeitraum)
                    summeneintrag.EndeIstUTC_Zeitraum = lls_ao.EndeIstUTC_Zeitraum;

                summeneintrag.plankosten_Filter += lls_ao.plankosten_Filter;
                summeneintrag.istkosten_Filter += lls_ao.istkosten_Filter;
                summeneintrag.planNettoSekunden_Filter += lls_ao.planNettoSekunden_Filter;
                summeneintrag.istNettoSekunden_Filter += lls_ao.istNettoSekunden_Filter;
                summeneintrag.plankosten_Zeitraum_Filter += lls_ao.plankosten_Zeitraum_Filter;
                summeneintrag.istkosten_Zeitraum_Filter += lls_ao.istkosten_Zeitraum_Filter;
                summeneintrag.planNettoSekunden_Zeitraum_Filter += lls_ao.planNettoSekunden_Zeitraum_Filter;
                summeneintrag.istNettoSekunden_Zeitraum_Filter += lls_ao.istNettoSekunden_Zeitraum_Filter;
                if (summeneintrag.BeginnUTC_Filter > lls_ao.BeginnUTC_Filter)
                    summeneintrag.BeginnUTC_Filter = lls_ao.BeginnUTC_Filter;
                if (summeneintrag.EndeUTC_Filter < lls_ao.EndeUTC_Filter)
                    summeneintrag.EndeUTC_Filter = lls_ao.EndeUTC_Filter;
                if (summeneintrag.BeginnIstUTC_Filter > lls_ao.BeginnIstUTC_Filter)
                    summeneintrag.BeginnIstUTC_Filter = lls_ao.BeginnIstUTC_Filter;
                if (summeneintrag.EndeIstUTC_Filter < lls_ao.EndeIstUTC_Filter)
                    summeneintrag.EndeIstUTC_Filter = lls_ao.EndeIstUTC_Filter;
                if (summeneintrag.BeginnUTC_Zeitraum_Filter > lls_ao.BeginnUTC_Zeitraum_Filter)
                    summeneintrag.BeginnUTC_Zeitraum_Filter = lls_ao.BeginnUTC_Zeitraum_Filter;
                if (summeneintrag.EndeUTC_Zeitraum_Filter < lls_ao.EndeUTC_Zeitraum_Filter)
                    summeneintrag.EndeUTC_Zeitraum_Filter = lls_ao.EndeUTC_Zeitraum_Filter;
                if (summeneintrag.BeginnIstUTC_Zeitraum_Filter > lls_ao.BeginnIstUTC_Zeitraum_Filter)
                    summeneintrag.BeginnIstUTC_Zeitraum_Filter = lls_ao.BeginnIstUTC_Zeitraum_Filter;
                if (summeneintrag.EndeIstUTC_Zeitraum_Filter < lls_ao.EndeIstUTC_Zeitraum_Filter)
                    summeneintrag.EndeIstUTC_Zeitraum_Filter = lls_ao.EndeIstUTC_Zeitraum_Filter;
            }
            return summeneintrag;
        }
        /// <summary>
        /// Packs an assignment into a 64-bit key: FapAgID in bits 33 to 63, machine or storage ID
        /// in bits 0 to 30, bit 31 for a Durchlauf on a machine, and bit 32 for a storage. For
        /// example, FapAgID 5 on machine 7 as Durchlauf gives 5&lt;&lt;33 + 7 + 2^31 = 45097156615,
        /// while FapAgID 5 on storage 3 gives 5&lt;&lt;33 + 3 + 2^32 = 47244640259.
        /// </summary>
        public static UInt64 Index(LEFzuordnung lefz)
        {
            Int64 d1 = ((Int64)(lefz.FapAgID & 0x7fffffff)) << 33;          //Bit 33 - 63
            // Both IDs are masked to 31 bits, so IDs that differ only above bit 30 produce the
            // same key.
            Int64 d2 = (Int64)(lefz.LefMaschineID > 0 ? lefz.LefMaschineID : (Int64)(lefz.LefAblageID)) & 0x7fffffff; //Bit 0 - 30
            UInt64 ret = (UInt64)(d1 + d2);
            // Bit 32 keeps a storage entry apart from a machine entry with the same numeric ID.
            // Bit 31 keeps Durchlauf apart from other processing types on the same machine.
            if ( lefz.LefMaschineID > 0)
            {
                if (lefz.BearbTyp == Bearbeitungstyp.Durchlauf)
                    ret += 0x0000000080000000; //Bit 31
            }
            else
                ret += 0x0000000100000000; //Bit 32
            return ret;                        
        }
        /// <summary>
        /// Same layout as the assignment overload for the machine case, so a time record gets the
        /// same key as an assignment with the same FapAgID, machine and Durchlauf setting, and both
        /// join one entry.
        /// </summary>
        public static UInt64 Index(ExtendedLEFmaschZeiterfassung ze)
        {
            Int64 d1 = ((Int64)(ze.FapAgID & 0x7fffffff)) << 33;          //Bit 33 - 63
            Int64 d2 = (Int64)(ze.LefMaschineID & 0x7fffffff); //Bit 0 - 30
            UInt64 ret = (UInt64)(d1 + d2);
            if (ze.Bearbeitungstyp == Bearbeitungstyp.Durchlauf)
                ret += 0x0000000080000000; //Bit 31
            return ret;
        }
        #endregion //statische Methoden
    }
}
