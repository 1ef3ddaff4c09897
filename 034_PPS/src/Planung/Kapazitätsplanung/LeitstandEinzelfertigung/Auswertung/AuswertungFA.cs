/*
 * Builds the per-production-order cost and time evaluation. Init loads machines, the LEFablage
 * entries from LadeFremdleister and machine months, resolves one article per order, and creates
 * one AuswertungFA for each order that has assignments or time records. Each AuswertungFA is a
 * sorted list of AuswertungAG entries keyed by a packed 64-bit index, so planning assignments and
 * time records for the same operation, resource and processing type end up in one entry. Init then
 * runs BerechneSummen on each order, which rolls the entries up into order totals in four
 * variants: all, Zeitraum, Filter, and Zeitraum with Filter. BerechnneSummeneintrag folds finished
 * orders into one total row.
 */
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung
{

    /// <summary>
    /// The keys come from the two Index overloads, so the entries are ordered by FapAgID first and
    /// then by resource kind and resource ID.
    /// </summary>
    public class AuswertungFA : System.Collections.Generic.SortedList<System.UInt64, AuswertungAG>
    {

        /// <summary>
        /// These order properties read from lwfa, which is null on a total row; they fall back to
        /// an empty string, zero or an empty quantity.
        /// </summary>
        public string FAnummer => lwfa != null ? lwfa.VolleNummer : "";

        public string FAstatus => lwfa != null ? lwfa.Status.Bezeichnung_Translate : "";

        public string FAzn => lwfa != null ? lwfa.Zeichnungsnummer : "";

        /// <summary>
        /// Without an order this returns a new WertEinheit with the unit that EinheitenTabelle
        /// returns for ID 32, so callers always get a value with a unit.
        /// </summary>
        public WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit SollUndMehrmenge => lwfa != null ? lwfa.SollmengePlusMehrarbeit : new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(32));

        /// <summary>
        /// The sixteen decimal totals below are only assigned in the constructor, in BerechneSummen
        /// and in BerechnneSummeneintrag; read them after BerechneSummen has run.
        /// </summary>
        public decimal Plankosten => plankosten;

        public decimal Istkosten => istkosten;

        public decimal PlanNettoSekunden => planNettoSekunden;

        public decimal IstNettoSekunden => istNettoSekunden;

        public decimal Plankosten_Zeitraum => plankosten_Zeitraum;

        public decimal Istkosten_Zeitraum => istkosten_Zeitraum;

        public decimal PlanNettoSekunden_Zeitraum => planNettoSekunden_Zeitraum;

        public decimal IstNettoSekunden_Zeitraum => istNettoSekunden_Zeitraum;

        public decimal Plankosten_Filter => plankosten_Filter;

        public decimal Istkosten_Filter => istkosten_Filter;

        public decimal PlanNettoSekunden_Filter => planNettoSekunden_Filter;

        public decimal IstNettoSekunden_Filter => istNettoSekunden_Filter;

        public decimal Plankosten_Zeitraum_Filter => plankosten_Zeitraum_Filter;

        public decimal Istkosten_Zeitraum_Filter => istkosten_Zeitraum_Filter;

        public decimal PlanNettoSekunden_Zeitraum_Filter => planNettoSekunden_Zeitraum_Filter;

        public decimal IstNettoSekunden_Zeitraum_Filter => istNettoSekunden_Zeitraum_Filter;

        public int FaID => lwfa != null ? lwfa.ID : 0;

        /// <summary>
        /// True only for the object built by BerechnneSummeneintrag.
        /// </summary>
        public bool Summeneintrag => this.summenEintrag;

        /// <summary>
        /// Numeric form of the order number. It keeps only the ASCII digits, so "A12-3" becomes
        /// "123" and then 123. A total row returns int.MaxValue so that it sorts after every real
        /// order.
        /// </summary>
        public int FAnummerInt
        {
            get
            {
                if (summenEintrag)
                    return int.MaxValue;
                string faN = FAnummer;
                string digits = "";
                for (int i = 0; i < faN.Length; i++)
                {
                    // Only '0' to '9' are kept; letters, separators and non-ASCII digits are
                    // dropped.
                    if ((faN[i] <= '9') && (faN[i] >= '0'))
                        digits += faN[i];
                }
                // A number with no digits, including the empty string used when lwfa is null,
                // gives 0.
                if (digits.Length == 0)
                    return 0;
                int iResult = 0;
                // If the digits exceed int.MaxValue (for example eleven digits), TryParse fails
                // and sets iResult to 0, so the result is 0 and no exception is thrown.
                int.TryParse(digits, out iResult);
                return iResult;
            }
        }

        /// <summary>
        /// The sum of Gesamtpreis over ListAuswertungBeleg. BerechneSummen recomputes it each time
        /// it runs.
        /// </summary>
        public decimal Auftragswert = 0;
        public string Artikel = "";
        public bool ZeiterfassungLäuft = false;

        /// <summary>
        /// The Beginn fields start at MaxValue and the Ende fields at MinValue so that the first
        /// compare in BerechneSummen takes the entry's value. If nothing is summed, they keep these
        /// sentinels, and a begin later than its end means that no date exists.
        /// </summary>
        public System.DateTime BeginnUTC = System.DateTime.MaxValue;
        public System.DateTime EndeUTC = System.DateTime.MinValue;
        public System.DateTime BeginnIstUTC = System.DateTime.MaxValue;
        public System.DateTime EndeIstUTC = System.DateTime.MinValue;

        /// <summary>
        /// The same range restricted to Zeitraum, taken from the entries' *_Zeitraum dates.
        /// </summary>
        public System.DateTime BeginnUTC_Zeitraum = System.DateTime.MaxValue;
        public System.DateTime EndeUTC_Zeitraum = System.DateTime.MinValue;
        public System.DateTime BeginnIstUTC_Zeitraum = System.DateTime.MaxValue;
        public System.DateTime EndeIstUTC_Zeitraum = System.DateTime.MinValue;

        /// <summary>
        /// The same ranges over the entries that pass FilterStammAGid and FilterLefMaschineID.
        /// </summary>
        public System.DateTime BeginnUTC_Filter = System.DateTime.MaxValue;
        public System.DateTime EndeUTC_Filter = System.DateTime.MinValue;
        public System.DateTime BeginnIstUTC_Filter = System.DateTime.MaxValue;
        public System.DateTime EndeIstUTC_Filter = System.DateTime.MinValue;
        
        public System.DateTime BeginnUTC_Zeitraum_Filter = System.DateTime.MaxValue;
        public System.DateTime EndeUTC_Zeitraum_Filter = System.DateTime.MinValue;
        public System.DateTime BeginnIstUTC_Zeitraum_Filter = System.DateTime.MaxValue;
        public System.DateTime EndeIstUTC_Zeitraum_Filter = System.DateTime.MinValue;

        /// <summary>
        /// Backing fields for the read-only totals above. Each one is zeroed and then re-summed by
        /// BerechneSummen.
        /// </summary>
        private decimal plankosten = 0;
        private decimal istkosten = 0;
        private decimal planNettoSekunden = 0;
        private decimal istNettoSekunden = 0;
        private decimal plankosten_Zeitraum = 0;
        private decimal istkosten_Zeitraum = 0;
        private decimal planNettoSekunden_Zeitraum = 0;
        private decimal istNettoSekunden_Zeitraum = 0;
        private decimal plankosten_Filter = 0;
        private decimal istkosten_Filter = 0;
        private decimal planNettoSekunden_Filter = 0;
        private decimal istNettoSekunden_Filter = 0;
        private decimal plankosten_Zeitraum_Filter = 0;
        private decimal istkosten_Zeitraum_Filter = 0;
        private decimal planNettoSekunden_Zeitraum_Filter = 0;
        private decimal istNettoSekunden_Zeitraum_Filter = 0;

        /// <summary>
        /// Set only by BerechnneSummeneintrag. It drives Summeneintrag and FAnummerInt.
        /// </summary>
        private bool summenEintrag = false;

        /// <summary>
        /// Filled by AuswertungBeleg.Erzeuge in the constructor. It stays empty when the
        /// constructor chooses neither branch.
        /// </summary>
        public System.Collections.Generic.SortedList<int, AuswertungBeleg> ListAuswertungBeleg = new System.Collections.Generic.SortedList<int, AuswertungBeleg>();

        /// <summary>
        /// Lookup tables by ID. Init builds them once and hands the same instances to every
        /// AuswertungFA it creates. An AuswertungAG receives this object in its constructor.
        /// </summary>
        internal System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschine> mCol;
        internal System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage> aCol;
        /// <summary>
        /// A month list per LefMaschineID, keyed by LEFmaschinenMonat.Monat. It holds one entry per
        /// machine and month.
        /// </summary>
        internal System.Collections.Generic.SortedList<int, System.Collections.Generic.SortedList<System.DateTime, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat>> lefMaschinenMonatListe;

        internal LEFlightWeightArtikel lwa;
        internal LEFlightWeightFertigungsauftrag lwfa;

        /// <summary>
        /// A value of 0 in either filter field means that filter is off in BerechneSummen.
        /// </summary>
        internal int FilterStammAGid;
        internal int FilterLefMaschineID;

        /// <summary>
        /// The local period passed to Init. It is kept here for the entries and documents, which
        /// receive this object.
        /// </summary>
        internal System.DateTime VonLokal;
        internal System.DateTime BisLokal;

        /// <summary>
        /// Used only by BerechnneSummeneintrag. The new object has no order, no article and no
        /// entries.
        /// </summary>
        private AuswertungFA() { }

        #region Konstruktor
        /// <summary>
        /// Called only from Init. lwa must not be null because Bezeichnung is read right away.
        /// BerechneSummen has to run afterwards, because the sums are not final yet.
        /// </summary>
        private AuswertungFA(LEFlightWeightFertigungsauftrag lwfa,
            System.Collections.Generic.List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> lefzList,
            System.Collections.Generic.List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.ExtendedLEFmaschZeiterfassung> zeList,
            System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschine> mCol,
            System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage> aCol,
            LEFlightWeightArtikel lwa,
            System.Collections.Generic.SortedList<int, System.Collections.Generic.SortedList<System.DateTime, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat>> lefMaschinenMonatListe,
            System.DateTime vonLokal, System.DateTime bisLokal, int filterStammAGid, int filterLefMaschineID)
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

            this.Artikel = lwa.Bezeichnung;

            // The document list comes from the first assignment when assignments exist. Otherwise
            // the overload that takes the article and the order is used.
            if (lefzList.Count > 0)
            {
                this.ListAuswertungBeleg = AuswertungBeleg.Erzeuge(lefzList[0], this);
            }
            else if (zeList.Capacity > 0)
            {
                this.ListAuswertungBeleg = AuswertungBeleg.Erzeuge(lwa, lwfa, this);
            }

            string _ag = "";
            AuswertungAG ag;
            PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschine lm = null;
            PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage la;
            // Groups the assignments into entries. Assignments with the same Index key share one
            // AuswertungAG, which collects them all through AddLefZuordnung.
            foreach (PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung lefz in lefzList)
            {
                // The resource is looked up only when an entry is created. Later assignments with
                // the same key reuse the machine or LEFablage chosen first.
                if (!this.TryGetValue(Index(lefz), out ag))
                {
                    // LefMaschineID > 0 marks a machine assignment; anything else is treated as an
                    // LEFablage assignment, and the same rule is used in Index.
                    if (lefz.LefMaschineID > 0)
                    {
                        // An assignment whose machine is not in mCol is dropped without creating
                        // an entry. The next assignment with the same key tries the lookup again.
                        if (!mCol.TryGetValue(lefz.LefMaschineID, out lm))
                            continue;
                        _ag = lm.MaschBez;
                    }
                    else
                    {
                        // lm must be cleared here. Otherwise the machine from an earlier iteration
                        // would be passed into an entry for an LEFablage.
                        lm = null;
                        if (!aCol.TryGetValue(lefz.LefAblageID, out la))
                            continue;
                        _ag = la.Bezeichnung;
                    }
                    // _ag is the display name of the resource: MaschBez for a machine, Bezeichnung
                    // for an LEFablage.
                    ag = new AuswertungAG(Index(lefz), lefz.FapAgID, lefz.PositionAGinFA, this, lefz.BearbTyp, lefz.BezeichnungArbeitsgang, lefz.ArbeitsgangID, _ag, lm);
                    this.Add(Index(lefz), ag);
                }
                ag.AddLefZuordnung(lefz);
            }
            // Time records only ever refer to machines. They merge into the entries built from
            // assignments whenever Index(ze) equals Index(lefz) for the same operation, machine
            // and processing type.
            foreach (PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.ExtendedLEFmaschZeiterfassung ze in zeList)
            {
                if (!this.TryGetValue(Index(ze), out ag))
                {
                    // A record whose machine is not in mCol is skipped. On failure TryGetValue
                    // leaves lm null, but the continue stops it from being used.
                    if (!mCol.TryGetValue(ze.LefMaschineID, out lm))
                        continue;

                    _ag = lm.MaschBez;
                    ag = new AuswertungAG(Index(ze), ze.FapAgID, ze.PositionAGinFA, this, ze.Bearbeitungstyp, ze.BezeichnungArbeitsgang, ze.StammArbeitsgangID, _ag, lm);
                    this.Add(Index(ze), ag);
                }
                ag.AddLEFmaschZeiterfassung(ze);
            }

            // This runs only after both loops, so each entry sees all of its assignments and time
            // records before it computes anything.
            foreach (AuswertungAG a in this.Values)
            {
                a.BerechnePlanNettoSekunden();
                // An entry with Eigenleistung gets actual seconds from IstNettoSekundenErmitteln.
                // Any other entry gets a rate from FLkostensatzErmitteln.
                if (a.Eigenleistung)
                    a.IstNettoSekundenErmitteln();
                else
                    a.FLkostensatzErmitteln();

                // A first total of planned seconds. BerechneSummen sets this field back to 0 and
                // sums it again from the entries.
                this.planNettoSekunden += a.PlanNettoSekunden;
            }
        }
        #endregion

        /// <summary>
        /// Recomputes every total and date range from the entries and documents. It first resets
        /// them to 0, MaxValue or MinValue, so calling it again does not count anything twice. Each
        /// entry's own BerechneSummen runs before its values are read.
        /// </summary>
        public void BerechneSummen()
        {
            Auftragswert = 0;
            plankosten = 0;
            istkosten = 0;
            planNettoSekunden = 0;
            istNettoSekunden = 0;
            plankosten_Zeitraum = 0;
            istkosten_Zeitraum = 0;
            planNettoSekunden_Zeitraum = 0;
            istNettoSekunden_Zeitraum = 0;

            BeginnUTC = System.DateTime.MaxValue;
            EndeUTC = System.DateTime.MinValue;
            BeginnIstUTC = System.DateTime.MaxValue;
            EndeIstUTC = System.DateTime.MinValue;
            
            BeginnUTC_Zeitraum = System.DateTime.MaxValue;
            EndeUTC_Zeitraum = System.DateTime.MinValue;
            BeginnIstUTC_Zeitraum = System.DateTime.MaxValue;
            EndeIstUTC_Zeitraum = System.DateTime.MinValue;


            plankosten_Filter = 0;
            istkosten_Filter = 0;
            planNettoSekunden_Filter = 0;
            istNettoSekunden_Filter = 0;
            plankosten_Zeitraum_Filter = 0;
            istkosten_Zeitraum_Filter = 0;
            planNettoSekunden_Zeitraum_Filter = 0;
            istNettoSekunden_Zeitraum_Filter = 0;

            BeginnUTC_Filter = System.DateTime.MaxValue;
            EndeUTC_Filter = System.DateTime.MinValue;
            BeginnIstUTC_Filter = System.DateTime.MaxValue;
            EndeIstUTC_Filter = System.DateTime.MinValue;
            
            BeginnUTC_Zeitraum_Filter = System.DateTime.MaxValue;
            EndeUTC_Zeitraum_Filter = System.DateTime.MinValue;
            BeginnIstUTC_Zeitraum_Filter = System.DateTime.MaxValue;
            EndeIstUTC_Zeitraum_Filter = System.DateTime.MinValue;


            // Auftragswert depends only on the documents, not on the entries.
            foreach (AuswertungBeleg ab in this.ListAuswertungBeleg.Values)
            { 
                this.Auftragswert += ab.Gesamtpreis;
            }

            foreach (AuswertungAG ag in this.Values)
            {
                // This must run before the entry's sums and dates below are read.
                ag.BerechneSummen();
                plankosten += ag.Plankosten;
                istkosten += ag.Istkosten;
                planNettoSekunden += ag.PlanNettoSekunden;
                istNettoSekunden += ag.IstNettoSekunden;
                // The range keeps the earliest begin and the latest end over all entries. For
                // entries from 08:00 to 10:00 and from 09:00 to 12:00, the range is 08:00 to
                // 12:00.
                if (this.BeginnUTC > ag.BeginnUTC)
                    this.BeginnUTC = ag.BeginnUTC;
                if (this.EndeUTC < ag.EndeUTC)
                    this.EndeUTC = ag.EndeUTC;
                if (this.BeginnIstUTC > ag.BeginnIstUTC)
                    this.BeginnIstUTC = ag.BeginnIstUTC;
                if (this.EndeIstUTC < ag.EndeIstUTC)
                    this.EndeIstUTC = ag.EndeIstUTC;

                plankosten_Zeitraum += ag.Plankosten_Zeitraum;
                istkosten_Zeitraum += ag.Istkosten_Zeitraum;
                planNettoSekunden_Zeitraum += ag.PlanNettoSekunden_Zeitraum;
                istNettoSekunden_Zeitraum += ag.IstNettoSekunden_Zeitraum;
                if (this.BeginnUTC_Zeitraum > ag.BeginnUTC_Zeitraum)
                    this.BeginnUTC_Zeitraum = ag.BeginnUTC_Zeitraum;
                if (this.EndeUTC_Zeitraum < ag.EndeUTC_Zeitraum)
                    this.EndeUTC_Zeitraum = ag.EndeUTC_Zeitraum;
                if (this.BeginnIstUTC_Zeitraum > ag.BeginnIstUTC_Zeitraum)
                    this.BeginnIstUTC_Zeitraum = ag.BeginnIstUTC_Zeitraum;
                if (this.EndeIstUTC_Zeitraum < ag.EndeIstUTC_Zeitraum)
                    this.EndeIstUTC_Zeitraum = ag.EndeIstUTC_Zeitraum;

                // The filters combine with AND. With FilterStammAGid 0 every entry passes the
                // first test. With FilterLefMaschineID set, an entry without a machine (an
                // LEFablage entry) never passes.
                if ((this.FilterStammAGid == 0) || (ag.StammAGid == this.FilterStammAGid))
                {
                    if ((this.FilterLefMaschineID == 0) || ((ag.LefMaschine != null) && (ag.LefMaschine.ID == this.FilterLefMaschineID)))
                    {
                        // An entry that passes adds the same values it added to the unfiltered
                        // totals, so every *_Filter total is at most its unfiltered twin when
                        // values are not negative.
                        plankosten_Filter += ag.Plankosten;
                        istkosten_Filter += ag.Istkosten;
                        planNettoSekunden_Filter += ag.PlanNettoSekunden;
                        istNettoSekunden_Filter += ag.IstNettoSekunden;
                        if (this.BeginnUTC_Filter > ag.BeginnUTC)
                            this.BeginnUTC_Filter = ag.BeginnUTC;
                        if (this.EndeUTC_Filter < ag.EndeUTC)
                            this.EndeUTC_Filter = ag.EndeUTC;
                        if (this.BeginnIstUTC_Filter > ag.BeginnIstUTC)
                            this.BeginnIstUTC_Filter = ag.BeginnIstUTC;
                        if (this.EndeIstUTC_Filter < ag.EndeIstUTC)
                            this.EndeIstUTC_Filter = ag.EndeIstUTC;

                        plankosten_Zeitraum_Filter += ag.Plankosten_Zeitraum;
                        istkosten_Zeitraum_Filter += ag.Istkosten_Zeitraum;
                        planNettoSekunden_Zeitraum_Filter += ag.PlanNettoSekunden_Zeitraum;
                        istNettoSekunden_Zeitraum_Filter += ag.IstNettoSekunden_Zeitraum;
                        if (this.BeginnUTC_Zeitraum_Filter > ag.BeginnUTC_Zeitraum)
                            this.BeginnUTC_Zeitraum_Filter = ag.BeginnUTC_Zeitraum;
                        if (this.EndeUTC_Zeitraum_Filter < ag.EndeUTC_Zeitraum)
                            this.EndeUTC_Zeitraum_Filter = ag.EndeUTC_Zeitraum;
                        if (this.BeginnIstUTC_Zeitraum_Filter > ag.BeginnIstUTC_Zeitraum)
                            this.BeginnIstUTC_Zeitraum_Filter = ag.BeginnIstUTC_Zeitraum;
                        if (this.EndeIstUTC_Zeitraum_Filter < ag.EndeIstUTC_Zeitraum)
                            this.EndeIstUTC_Zeitraum_Filter = ag.EndeIstUTC_Zeitraum;

                        // Filter is only ever set to true here. An entry that fails the test keeps
                        // the Filter value it had before.
                        ag.Filter = true;
                    }
                }

                // ZeiterfassungLäuft is combined with OR and is not reset at the top, so one
                // running entry makes the order report true.
                this.ZeiterfassungLäuft |= ag.ZeiterfassungLäuft;
            }
        }

        #region Init
        /// <summary>
        /// Builds the evaluation for every order in faIDs. The result is keyed by the same order
        /// ID. Orders without assignments and time records, or whose article cannot be loaded, get
        /// no entry. Every returned object has already run BerechneSummen.
        /// </summary>
        public static System.Collections.Generic.SortedList<int, AuswertungFA> Init(
            System.Collections.Generic.SortedList<int, LEFlightWeightFertigungsauftrag> faIDs,
            System.Collections.Generic.SortedList<int, System.Collections.Generic.List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>> lefzFertigungsaufträge,
            System.Collections.Generic.SortedList<int, System.Collections.Generic.List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.ExtendedLEFmaschZeiterfassung>> zeFertigungsaufträge,
             System.DateTime vonLokal, System.DateTime bisLokal, int filterStammAGid, int filterLefMaschineID
            , System.Collections.Generic.List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat> monate)
        {
            // All machines are loaded, not only the ones the orders use. mCol.Add throws
            // ArgumentException if two machines share an ID.
            PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschineCollection maschinen = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschineCollection();
            maschinen.LadeEinträge();
            System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschine> mCol = new System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschine>();
            foreach (PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschine lm in maschinen)
                mCol.Add(lm.ID, lm);

            // The LEFablage entries come from LadeFremdleister and are indexed by ID in the same
            // way, with the same duplicate rule.
            PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablageCollection ablagen = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablageCollection();
            ablagen.LadeFremdleister();
            System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage> aCol = new System.Collections.Generic.SortedList<int, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage>();
            foreach (PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFablage la in ablagen)
                aCol.Add(la.ID, la);

            // Stays empty when monate is null.
            System.Collections.Generic.SortedList<int, System.Collections.Generic.SortedList<System.DateTime, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat>> lefMaschinenMonatListe = new System.Collections.Generic.SortedList<int, System.Collections.Generic.SortedList<System.DateTime, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat>>();
            if (monate != null)
            {
                System.Collections.Generic.SortedList<System.DateTime, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat> monatliste;
                PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat lefMonat;
                foreach (PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat lm in monate)
                {
                    // Creates the month list of a machine the first time one of its months is
                    // seen.
                    if (!lefMaschinenMonatListe.TryGetValue(lm.LefMaschineID, out monatliste))
                    {
                        monatliste = new System.Collections.Generic.SortedList<System.DateTime, PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschinenMonat>();
                        lefMaschinenMonatListe.Add(lm.LefMaschineID, monatliste);
                    }
                    // Only the first LEFmaschinenMonat for a machine and month is kept. Later ones
                    // with the same Monat are ignored and are not computed.
                    if (!monatliste.TryGetValue(lm.Monat, out lefMonat))
                    {
                        // Computed before it is stored, so every month in the map is ready for the
                        // entries that read it.
                        lm.BerechneFallsNotwendig();
                        monatliste.Add(lm.Monat, lm);
                    }
                    
                }
            }

            System.Collections.Generic.SortedList<int, AuswertungFA> Result = new System.Collections.Generic.SortedList<int, AuswertungFA>();
            System.Collections.Generic.SortedList<int, LEFlightWeightArtikel> lwaList = new System.Collections.Generic.SortedList<int, LEFlightWeightArtikel>();
            System.Collections.Generic.SortedList<int, int> artIDs = new System.Collections.Generic.SortedList<int, int>();
            int aID;
            LEFlightWeightArtikel lwa;
            // First pass: collects the distinct article IDs so they can all be loaded in one
            // LadeLightWeightArtikel call instead of once per order.
            foreach (int faID in faIDs.Keys)
            {
                aID = 0;
                // The article comes from the first assignment and otherwise from the first time
                // record. The second pass uses the same rule to look the article up again.
                if (lefzFertigungsaufträge.Keys.Contains(faID) && (lefzFertigungsaufträge[faID].Count > 0))
                {
                    aID = lefzFertigungsaufträge[faID][0].VariantenID;
                }
                else if (zeFertigungsaufträge.Keys.Contains(faID) && (zeFertigungsaufträge[faID].Count > 0))
                {
                    aID = zeFertigungsaufträge[faID][0].VariantenID;
                }
                // An ID of 0 (no data) is not collected. artIDs works as a set, so an article
                // shared by several orders is loaded once.
                if ((aID > 0) && !artIDs.ContainsKey(aID))
                    artIDs.Add(aID, aID);
            }

            // Fills lwaList. An article it does not return makes its order get skipped below.
            LEFlightWeightArtikel.LadeLightWeightArtikel(artIDs.Values, lwaList);



            System.Collections.Generic.List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung> lefzl;
            System.Collections.Generic.List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.ExtendedLEFmaschZeiterfassung> zel;
            AuswertungFA af;
            // Second pass: builds one AuswertungFA per order. An order missing from either source
            // dictionary gets an empty list, so the constructor never receives null.
            foreach (System.Collections.Generic.KeyValuePair<int, LEFlightWeightFertigungsauftrag> kv in faIDs)
            {
                lwa = null;
                if (!lefzFertigungsaufträge.TryGetValue(kv.Key, out lefzl))
                    lefzl = new System.Collections.Generic.List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung>();
                if (!zeFertigungsaufträge.TryGetValue(kv.Key, out zel))
                    zel = new System.Collections.Generic.List<PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.ExtendedLEFmaschZeiterfassung>();
                
                // Orders without any data are left out of the result.
                if ((lefzl.Count == 0) && (zel.Count == 0))
                    continue;

                // VariantenID is taken from the first list entry only, which assumes all entries
                // of one order refer to the same article.
                if (lefzl.Count > 0)
                {
                    lwaList.TryGetValue(lefzl[0].VariantenID, out lwa);
                }
                else
                {
                    lwaList.TryGetValue(zel[0].VariantenID, out lwa);
                }

                // lwa stays null when TryGetValue fails, and this skip keeps the constructor from
                // reading lwa.Bezeichnung on null.
                if (lwa == null)
                    continue;

                af = new AuswertungFA(kv.Value, lefzl, zel, mCol, aCol, lwa, lefMaschinenMonatListe, vonLokal, bisLokal, filterStammAGid, filterLefMaschineID);

                Result.Add(kv.Key, af );
            }


            // The totals are computed only after every order has been built. All orders share the
            // same mCol, aCol and month lists.
            foreach (AuswertungFA af1 in Result.Values)
                af1.BerechneSummen();


            return Result;
        }

        /// <summary>
        /// Adds up the given orders into one total row. The row has no order, article or entries,
        /// so FAnummer is empty, FaID is 0 and FAnummerInt is int.MaxValue. An empty list gives
        /// zero totals and sentinel dates. ZeiterfassungLäuft and ListAuswertungBeleg are not
        /// carried over.
        /// </summary>
        public static AuswertungFA BerechnneSummeneintrag(System.Collections.Generic.IList<AuswertungFA> liste)
        {
            AuswertungFA Result = new AuswertungFA();
            Result.summenEintrag = true;

            Result.Auftragswert = 0;
            Result.plankosten = 0;
            Result.istkosten = 0;
            Result.planNettoSekunden = 0;
            Result.istNettoSekunden = 0;
            Result.plankosten_Zeitraum = 0;
            Result.istkosten_Zeitraum = 0;
            Result.planNettoSekunden_Zeitraum = 0;
            Result.istNettoSekunden_Zeitraum = 0;

            Result.BeginnUTC = System.DateTime.MaxValue;
            Result.EndeUTC = System.DateTime.MinValue;
            Result.BeginnIstUTC = System.DateTime.MaxValue;
            Result.EndeIstUTC = System.DateTime.MinValue;

            Result.BeginnUTC_Zeitraum = System.DateTime.MaxValue;
            Result.EndeUTC_Zeitraum = System.DateTime.MinValue;
            Result.BeginnIstUTC_Zeitraum = System.DateTime.MaxValue;
            Result.EndeIstUTC_Zeitraum = System.DateTime.MinValue;


            Result.plankosten_Filter = 0;
            Result.istkosten_Filter = 0;
            Result.planNettoSekunden_Filter = 0;
            Result.istNettoSekunden_Filter = 0;
            Result.plankosten_Zeitraum_Filter = 0;
            Result.istkosten_Zeitraum_Filter = 0;
            Result.planNettoSekunden_Zeitraum_Filter = 0;
            Result.istNettoSekunden_Zeitraum_Filter = 0;

            Result.BeginnUTC_Filter = System.DateTime.MaxValue;
            Result.EndeUTC_Filter = System.DateTime.MinValue;
            Result.BeginnIstUTC_Filter = System.DateTime.MaxValue;
            Result.EndeIstUTC_Filter = System.DateTime.MinValue;

            Result.BeginnUTC_Zeitraum_Filter = System.DateTime.MaxValue;
            Result.EndeUTC_Zeitraum_Filter = System.DateTime.MinValue;
            Result.BeginnIstUTC_Zeitraum_Filter = System.DateTime.MaxValue;
            Result.EndeIstUTC_Zeitraum_Filter = System.DateTime.MinValue;


            // Reads the backing fields of each order directly, so each order should have run
            // BerechneSummen before.
            foreach (AuswertungFA af in liste)
            {
                Result.summenEintrag = true;

                Result.Auftragswert += af.Auftragswert;
                Result.plankosten += af.plankosten;
                Result.istkosten += af.istkosten;
                Result.planNettoSekunden += af.planNettoSekunden;
                Result.istNettoSekunden += af.istNettoSekunden;
                Result.plankosten_Zeitraum += af.plankosten_Zeitraum;
                Result.istkosten_Zeitraum += af.istkosten_Zeitraum;
                Result.planNettoSekunden_Zeitraum += af.planNettoSekunden_Zeitraum;
                Result.istNettoSekunden_Zeitraum += af.istNettoSekunden_Zeitraum;
                // Takes the earliest begin and the latest end over the orders. An order that still
                // holds sentinels (begin MaxValue, end MinValue) leaves the range unchanged.
                if (Result.BeginnUTC > af.BeginnUTC)
                    Result.BeginnUTC = af.BeginnUTC;
                if (Result.EndeUTC < af.EndeUTC)
                    Result.EndeUTC = af.EndeUTC;
                if (Result.BeginnIstUTC > af.BeginnIstUTC)
                    Result.BeginnIstUTC = af.BeginnIstUTC;
                if (Result.EndeIstUTC < af.EndeIstUTC)
                    Result.EndeIstUTC = af.EndeIstUTC;

                if (Result.BeginnUTC_Zeitraum > af.BeginnUTC_Zeitraum)
                    Result.BeginnUTC_Zeitraum = af.BeginnUTC_Zeitraum;
                if (Result.EndeUTC_Zeitraum < af.EndeUTC_Zeitraum)
                    Result.EndeUTC_Zeitraum = af.EndeUTC_Zeitraum;
                if (Result.BeginnIstUTC_Zeitraum > af.BeginnIstUTC_Zeitraum)
                    Result.BeginnIstUTC_Zeitraum = af.BeginnIstUTC_Zeitraum;
                if (Result.EndeIstUTC_Zeitraum < af.EndeIstUTC_Zeitraum)
                    Result.EndeIstUTC_Zeitraum = af.EndeIstUTC_Zeitraum;

                // The filtered totals of the orders are added as they are. The total row does not
                // apply any filter of its own.
                Result.plankosten_Filter += af.plankosten_Filter;
                Result.istkosten_Filter += af.istkosten_Filter;
                Result.planNettoSekunden_Filter += af.planNettoSekunden_Filter;
                Result.istNettoSekunden_Filter += af.istNettoSekunden_Filter;
                Result.plankosten_Zeitraum_Filter += af.plankosten_Zeitraum_Filter;
                Result.istkosten_Zeitraum_Filter += af.istkosten_Zeitraum_Filter;
                Result.planNettoSekunden_Zeitraum_Filter += af.planNettoSekunden_Zeitraum_Filter;
                Result.istNettoSekunden_Zeitraum_Filter += af.istNettoSekunden_Zeitraum_Filter;
                if (Result.BeginnUTC_Filter > af.BeginnUTC_Filter)
                    Result.BeginnUTC_Filter = af.BeginnUTC_Filter;
                if (Result.EndeUTC_Filter < af.EndeUTC_Filter)
                    Result.EndeUTC_Filter = af.EndeUTC_Filter;
                if (Result.BeginnIstUTC_Filter > af.BeginnIstUTC_Filter)
                    Result.BeginnIstUTC_Filter = af.BeginnIstUTC_Filter;
                if (Result.EndeIstUTC_Filter < af.EndeIstUTC_Filter)
                    Result.EndeIstUTC_Filter = af.EndeIstUTC_Filter;

                if (Result.BeginnUTC_Zeitraum_Filter > af.BeginnUTC_Zeitraum_Filter)
                    Result.BeginnUTC_Zeitraum_Filter = af.BeginnUTC_Zeitraum_Filter;
                if (Result.EndeUTC_Zeitraum_Filter < af.EndeUTC_Zeitraum_Filter)
                    Result.EndeUTC_Zeitraum_Filter = af.EndeUTC_Zeitraum_Filter;
                if (Result.BeginnIstUTC_Zeitraum_Filter > af.BeginnIstUTC_Zeitraum_Filter)
                    Result.BeginnIstUTC_Zeitraum_Filter = af.BeginnIstUTC_Zeitraum_Filter;
                if (Result.EndeIstUTC_Zeitraum_Filter < af.EndeIstUTC_Zeitraum_Filter)
                    Result.EndeIstUTC_Zeitraum_Filter = af.EndeIstUTC_Zeitraum_Filter;
            }
            return Result;
        }
        #endregion

        /// <summary>
        /// Packs an assignment into the entry key. Bits 33 and up hold FapAgID, bits 0 to 30 hold
        /// the machine or LEFablage ID, bit 31 marks a Durchlauf on a machine and bit 32 marks an
        /// LEFablage. Example: FapAgID 5 with Durchlauf on machine 7 gives 42949672960 + 2147483648
        /// + 7 = 45097156615, and LEFablage 7 gives 42949672960 + 4294967296 + 7 = 47244640263.
        /// </summary>
        public static System.UInt64 Index(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzuordnung lefz)
        {
            // Masking both IDs to 31 bits clears the sign bit and keeps the resource ID from
            // carrying into the flag bits. A 31-bit FapAgID shifted left by 33 still fits in 64
            // bits.
            System.UInt64 Result = ((System.UInt64)(lefz.FapAgID & int.MaxValue) << 33) +
                ((lefz.LefMaschineID > 0) ? ((System.UInt64)lefz.LefMaschineID & int.MaxValue) : ((System.UInt64)lefz.LefAblageID & int.MaxValue));
            // Within one FapAgID this orders the keys as machines without Durchlauf, then machines
            // with Durchlauf, then LEFablage entries.
            if (lefz.LefMaschineID > 0)
            {//maschinen
                if (lefz.BearbTyp == PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf)
                    Result += 0x80000000;
            }
            else//Ablagen
                Result += 0x100000000;
            return Result;
        }

        /// <summary>
        /// Must build exactly the same machine key as the assignment overload. Otherwise time
        /// records would not merge with the planning of the same operation, machine and processing
        /// type.
        /// </summary>
        public static System.UInt64 Index(PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.ExtendedLEFmaschZeiterfassung ze)
        {
            // Time records have no LEFablage ID, so the LEFablage flag at bit 32 is never set
            // here.
            System.UInt64 Result = ((System.UInt64)(ze.FapAgID & int.MaxValue) << 33) +
                ((System.UInt64)ze.LefMaschineID & int.MaxValue);
            //maschinen
            if (ze.Bearbeitungstyp == PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf)
                Result += 0x80000000;

            return Result;
        }

    }
}
