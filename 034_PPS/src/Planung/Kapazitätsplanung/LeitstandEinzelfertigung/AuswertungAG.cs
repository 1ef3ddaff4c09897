/*
 * Collects the planned and recorded times of one production-order operation into monthly
 * AuswertungMO buckets, then derives its costs and totals from them. The buckets are kept in a
 * sorted list keyed by the start of each local calendar month. AddLefZuordnung and
 * AddLEFmaschZeiterfassung spread each plan assignment or time record over every month it touches,
 * and each bucket clips the times to its own month. BerechnePlanNettoSekunden (or an earlier
 * BerechneSummen) has to fill the plan seconds before FLkostensatzErmitteln, which does nothing
 * while they are zero. For in-house work, IstNettoSekundenErmitteln lets each month compute its
 * own actual seconds and costs. BerechneSummen then resets and rebuilds all totals and date
 * ranges, including the figures limited to the owning order's VonLokal..BisLokal period.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Belege;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Keys are local month starts at midnight on day 1, so every entry point must normalise a
    /// timestamp the same way to hit an existing bucket.
    /// </summary>
    public class AuswertungAG : SortedList<DateTime, AuswertungMO>
    {
        public ulong Index;
        public string PosNummer;
        public string AGbezeichnung;
        public string ZuoBezeichnung;

        /// <summary>
        /// Start dates begin at MaxValue and end dates at MinValue so the min/max comparisons in
        /// BerechneSummen take the first real month value; they keep these sentinels when no month
        /// carries one.
        /// </summary>
        public DateTime BeginnUTC = DateTime.MaxValue;
        public DateTime EndeUTC = DateTime.MinValue;
        public DateTime BeginnIstUTC = DateTime.MaxValue;
        public DateTime EndeIstUTC = DateTime.MinValue;
        /// <summary>
        /// The _Zeitraum variants cover only months whose Monat lies inside the owning order's
        /// VonLokal..BisLokal range.
        /// </summary>
        public DateTime BeginnUTC_Zeitraum = DateTime.MaxValue;
        public DateTime EndeUTC_Zeitraum = DateTime.MinValue;
        public DateTime BeginnIstUTC_Zeitraum = DateTime.MaxValue;
        public DateTime EndeIstUTC_Zeitraum = DateTime.MinValue;
        /// <summary>
        /// Starts true and is overwritten by each AddLefZuordnung, so it holds the flag of the most
        /// recently added assignment.
        /// </summary>
        public bool Abgeschlossen = true;
        /// <summary>
        /// The totals below are written by BerechneSummen, and plan seconds also by
        /// BerechnePlanNettoSekunden; the properties only expose them for reading.
        /// </summary>
        private decimal plankosten;

        public decimal Plankosten
        {
            get { return this.plankosten; }
        }

        private decimal istkosten;

        public decimal Istkosten
        {
            get { return this.istkosten; }
        }

        private decimal planNettoSekunden;

        public decimal PlanNettoSekunden
        {
            get { return this.planNettoSekunden; }
        }

        private decimal istNettoSekunden;

        public decimal IstNettoSekunden
        {
            get { return this.istNettoSekunden; }
        }

        private decimal plankosten_Zeitraum;

        public decimal Plankosten_Zeitraum
        {
            get { return this.plankosten_Zeitraum; }
        }

        private decimal istkosten_Zeitraum;

        public decimal Istkosten_Zeitraum
        {
            get { return this.istkosten_Zeitraum; }
        }

        private decimal planNettoSekunden_Zeitraum;

        public decimal PlanNettoSekunden_Zeitraum
        {
            get { return this.planNettoSekunden_Zeitraum; }
        }

        private decimal istNettoSekunden_Zeitraum;

        public decimal IstNettoSekunden_Zeitraum
        {
            get { return this.istNettoSekunden_Zeitraum; }
        }

        public bool ZeiterfassungLäuft;
        public int FapAGid;
        public int StammAGid;
        public bool Filter;
        public Bearbeitungstyp BearbTyp;
        public LEFmaschine LefMaschine;

        /// <summary>
        /// Work counts as in-house exactly when a machine is set; without one the operation is
        /// costed as external work by FLkostensatzErmitteln.
        /// </summary>
        public bool Eigenleistung
        {
            get { return this.LefMaschine != null; }
        }

        public AuswertungFA AuswertungFA;
        /// <summary>
        /// Kept in the order received; FLkostensatzErmitteln takes the external price from the
        /// first entry.
        /// </summary>
        private List<LEFzuordnung> lefzList;
        private List<ExtendedLEFmaschZeiterfassung> zeList;

        public AuswertungAG(ulong index, int fapAGid, string posNummer,
            AuswertungFA auswertungFA, Bearbeitungstyp bearbTyp, string agBezeichnung,
            int agID, string zuoBezeichnung, LEFmaschine lefMaschine)
        {
            this.Index = index;
            this.FapAGid = fapAGid;
            this.PosNummer = posNummer;
            this.AuswertungFA = auswertungFA;
            this.BearbTyp = bearbTyp;
            this.AGbezeichnung = agBezeichnung;
            this.ZuoBezeichnung = zuoBezeichnung;
            this.StammAGid = agID;
            this.lefzList = new List<LEFzuordnung>();
            this.zeList = new List<ExtendedLEFmaschZeiterfassung>();
            this.LefMaschine = lefMaschine;
        }

        /// <summary>
        /// Records a plan assignment and passes it to every month bucket from its local start month
        /// to its local end month, creating buckets on demand; each bucket clips the assignment to
        /// its own month.
        /// </summary>
        public void AddLefZuordnung(LEFzuordnung lefz)
        {
            this.lefzList.Add(lefz);
            this.Abgeschlossen = lefz.ZeiterfassungAbgeschlossen;

            DateTime beginn = new DateTime();
            DateTime ende = new DateTime();
            DateTime date;
            // Going back Day - 1 days gives the first of the month, e.g. day 15 becomes day 1 via
            // AddDays(-14).
            date = lefz.StartZeitUTC.ToLocalTime().Date;
            beginn = date.AddDays(1 - date.Day);

            date = lefz.EndeZeitUTC.ToLocalTime().Date;
            ende = date.AddDays(1 - date.Day);

            DateTime beginnMonatUTC;
            DateTime endeMonatUTC = DateTime.MaxValue;
            AuswertungMO am;
            // Walks month by month, with both ends inclusive, because monat advances by
            // AddMonths(1) in local time; an assignment spanning three calendar months reaches
            // three buckets. If the end month lies before the start month, no bucket is touched.
            for (DateTime monat = beginn; monat <= ende; monat = endeMonatUTC)
            {
                beginnMonatUTC = monat.ToUniversalTime();
                endeMonatUTC = monat.AddMonths(1);
                endeMonatUTC.ToUniversalTime();

                // Assignments and time records of the same month share one bucket, so look it up
                // before creating it.
                if (!this.TryGetValue(monat, out am))
                {
                    am = new AuswertungMO(monat, this);
                    this.Add(monat, am);
                }

                am.AddLefZuordnung(lefz);
            }
        }

        /// <summary>
        /// Spreads a recorded machine time over its months in the same way as AddLefZuordnung; each
        /// bucket adds only the actual seconds inside its month.
        /// </summary>
        public void AddLEFmaschZeiterfassung(ExtendedLEFmaschZeiterfassung ze)
        {
            this.zeList.Add(ze);

            DateTime beginn = new DateTime();
            DateTime ende = new DateTime();
            DateTime date;
            date = ze.StartZeitUTC.ToLocalTime().Date;
            beginn = date.AddDays(1 - date.Day);

            date = ze.EndeZeitUTC.ToLocalTime().Date;
            ende = date.AddDays(1 - date.Day);

            DateTime beginnMonatUTC;
            DateTime endeMonatUTC = DateTime.MaxValue;
            AuswertungMO am;
            for (DateTime monat = beginn; monat <= ende; monat = endeMonatUTC)
            {
                beginnMonatUTC = monat.ToUniversalTime();
                endeMonatUTC = monat.AddMonths(1);
                endeMonatUTC.ToUniversalTime();

                if (!this.TryGetValue(monat, out am))
                {
                    am = new AuswertungMO(monat, this);
                    this.Add(monat, am);
                }

                am.AddLEFmaschZeiterfassung(ze);
            }
        }

        /// <summary>
        /// Run this after all Add calls, because it refills planNettoSekunden, and
        /// FLkostensatzErmitteln needs that value to be above zero.
        /// </summary>
        public void BerechnePlanNettoSekunden()
        {
            this.planNettoSekunden = 0;
            foreach (AuswertungMO am in this.Values)
            {
                this.planNettoSekunden += am.PlanNettoSekunden;
            }
        }

        public void FLkostensatzErmitteln()
        {
            // Only external work with plan time and at least one assignment is costed here;
            // in-house months already got hourly rates from their machine month.
            if ((this.planNettoSekunden > 0) && (!this.Eigenleistung) && this.lefzList.Count > 0)
            {
                // Gives a rate per plan net second: the first assignment's external price spread
                // over all plan seconds, e.g. 720 over 7200 s gives 0.1 per second.
                decimal plankostenProH = this.lefzList[0].FLpreis / this.planNettoSekunden;
                decimal istkostenProH = 0;

                // Sums the purchase position prices per document for positions linked to this
                // operation through fremdleistung.fapid; each row holds one document with its
                // currency rate, gross/net flag and tax rate.
                string sqlStr = "SELECT SUM(p.fpGesamtpreis) AS preis,b.fpkurs,b.ebruttonetto,s.fpsteuersatz " +
                            "FROM bestellungartikelpositionen p JOIN fremdleistung fl ON fl.bapid=p.bestellungartikelpositionenid AND fl.fapid=" +
                            this.FapAGid.ToString() + " JOIN einkaufbeleg b ON p.bestellungid=b.belegid " +
                            "LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid " +
                            "GROUP by b.belegid";

                using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlStr))
                {
                    decimal ist = 0;
                    // Reading stops at the last row or at the first document whose summed price is
                    // null.
                    while (reader.Read() && !reader.IsDBNull("preis"))
                    {
                        decimal preisnetto = reader.GetDecimal("preis");
                        decimal kurs = reader.GetDecimal("fpkurs");
                        // A currency rate of zero leaves the price unconverted.
                        if (kurs != 0)
                        {
                            preisnetto = preisnetto / kurs;
                        }
                        // ebruttonetto 0 marks gross prices; dividing by 1 + rate/100 removes the
                        // tax, e.g. 119 at 19 % becomes 100.
                        if (reader.GetInt16("ebruttonetto") == 0)
                        {
                            decimal mwstsatz = 1 + 0.01m * reader.GetNullsafeDecimal("fpsteuersatz");
                            if (mwstsatz != 0)
                            {
                                preisnetto = preisnetto / mwstsatz;
                            }
                        }
                        ist = ist + preisnetto;
                    }

                    // Actual cost per plan second: the whole net purchase sum over the same plan
                    // seconds, so each month's actual seconds weight it below.
                    istkostenProH = ist / this.planNettoSekunden;
                }

                // Multiplying the per-second rates by 3600 gives hourly rates, while month costs
                // use the per-second rates directly, e.g. 0.1 × 1800 plan seconds = 180.
                foreach (AuswertungMO am in this.Values)
                {
                    am.PlankostenProH = 3600 * plankostenProH;
                    am.IstkostenProH = 3600 * istkostenProH;
                    am.Plankosten = plankostenProH * am.PlanNettoSekunden;
                    am.Istkosten = istkostenProH * am.IstNettoSekunden;
                }
            }
        }

        /// <summary>
        /// Only in-house work has machine time data to evaluate; external months already mirror
        /// actual seconds from plan seconds when assignments are added.
        /// </summary>
        public void IstNettoSekundenErmitteln()
        {
            if (!this.Eigenleistung)
            {
                return;
            }

            foreach (AuswertungMO am in this.Values)
            {
                am.IstNettoSekundenErmitteln();
            }
        }

        /// <summary>
        /// Rebuilds all totals from zero, so it can be called repeatedly; every month adds to the
        /// overall totals and, when it falls in the period, to the _Zeitraum totals as well.
        /// </summary>
        public void BerechneSummen()
        {
            this.plankosten = 0;
            this.istkosten = 0;
            this.planNettoSekunden = 0;
            this.istNettoSekunden = 0;

            this.plankosten_Zeitraum = 0;
            this.istkosten_Zeitraum = 0;
            this.planNettoSekunden_Zeitraum = 0;
            this.istNettoSekunden_Zeitraum = 0;

            this.BeginnUTC = DateTime.MaxValue;
            this.EndeUTC = DateTime.MinValue;
            this.BeginnIstUTC = DateTime.MaxValue;
            this.EndeIstUTC = DateTime.MinValue;
            this.BeginnUTC_Zeitraum = DateTime.MaxValue;
            this.EndeUTC_Zeitraum = DateTime.MinValue;
            this.BeginnIstUTC_Zeitraum = DateTime.MaxValue;
            this.EndeIstUTC_Zeitraum = DateTime.MinValue;

            foreach (AuswertungMO am in this.Values)
            {
                this.plankosten += am.Plankosten;
                this.istkosten += am.Istkosten;
                this.planNettoSekunden += am.PlanNettoSekunden;
                this.istNettoSekunden += am.IstNettoSekunden;
                if (this.BeginnUTC > am.BeginnUTC)
                {
                    this.BeginnUTC = am.BeginnUTC;
                }
                if (this.EndeUTC < am.EndeUTC)
                {
                    this.EndeUTC = am.EndeUTC;
                }
                if (this.BeginnIstUTC > am.BeginnIstUTC)
                {
                    this.BeginnIstUTC = am.BeginnIstUTC;
                }
                if (this.EndeIstUTC < am.EndeIstUTC)
                {
                    this.EndeIstUTC = am.EndeIstUTC;
                }
                // Monat is the local month start, so the test compares month starts with the
                // order's local bounds, both inclusive, and marks a matching month via Zeitraum.
                if (am.Monat >= this.AuswertungFA.VonLokal && am.Monat <= this.AuswertungFA.BisLokal)
                {
                    this.plankosten_Zeitraum += am.Plankosten;
                    this.istkosten_Zeitraum += am.Istkosten;
                    this.planNettoSekunden_Zeitraum += am.PlanNettoSekunden;
                    this.istNettoSekunden_Zeitraum += am.IstNettoSekunden;
                    if (this.BeginnUTC_Zeitraum > am.BeginnUTC)
                    {
                        this.BeginnUTC_Zeitraum = am.BeginnUTC;
                    }
                    if (this.EndeUTC_Zeitraum < am.EndeUTC)
                    {
                        this.EndeUTC_Zeitraum = am.EndeUTC;
                    }
                    if (this.BeginnIstUTC_Zeitraum > am.BeginnIstUTC)
                    {
                        this.BeginnIstUTC_Zeitraum = am.BeginnIstUTC;
                    }
                    if (this.EndeIstUTC_Zeitraum < am.EndeIstUTC)
                    {
                        this.EndeIstUTC_Zeitraum = am.EndeIstUTC;
                    }

                    am.Zeitraum = true;
                }

                // Or-ed without a reset, so once any month reports running time recording the flag
                // stays true.
                this.ZeiterfassungLäuft |= am.ZeiterfassungLäuft;
            }
        }
    }
}
