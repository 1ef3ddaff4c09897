/*
 * Collects the planned assignments and time recordings of one operation into month buckets, keyed
 * by the local first day of each month, and rolls the months' figures up into totals for the whole
 * operation and for the reporting period of the owning AuswertungFA. Each Add method hands an
 * entry to every month it touches, and each month clips the entry to its own bounds. Plan seconds
 * must be summed before FLkostensatzErmitteln can derive per-second rates for operations without a
 * machine, while months of machine operations compute their own costs. BerechneSummen then
 * rebuilds every total and date range from the months.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung
{
    /// <summary>
    /// Monatsweise Aufteilung der Kosten innerhalb eines Arbeitsganges
    /// </summary>
    public class AuswertungAG : SortedList<DateTime, AuswertungMO>
    {
        public ulong Index;
        public string PosNummer;
        public string AGbezeichnung;
        public string ZuoBezeichnung;



        //Gesamt Plan/Ist
        //Gesamt-Kosten
        private decimal plankosten;
        /// <summary>
        /// These totals cover every month of the operation and are written only by BerechneSummen;
        /// planNettoSekunden is the exception, as BerechnePlanNettoSekunden also sets it.
        /// </summary>
        public decimal Plankosten { get { return plankosten; } }
        private decimal istkosten;
        public decimal Istkosten { get { return istkosten; } }

        private decimal planNettoSekunden;
        public decimal PlanNettoSekunden { get { return planNettoSekunden; } }
        private decimal istNettoSekunden;
        public decimal IstNettoSekunden { get { return istNettoSekunden; } }

      

        //Gesamt Plan/Ist im Zeitraum
        //Gesamt-Kosten
        private decimal plankosten_Zeitraum;
        /// <summary>
        /// These are the same totals, restricted to months whose first day lies between
        /// AuswertungFA.VonLokal and BisLokal inclusive, and they are also written only by
        /// BerechneSummen.
        /// </summary>
        public decimal Plankosten_Zeitraum { get { return plankosten_Zeitraum; } }
        private decimal istkosten_Zeitraum;
        public decimal Istkosten_Zeitraum { get { return istkosten_Zeitraum; } }

        private decimal planNettoSekunden_Zeitraum;
        public decimal PlanNettoSekunden_Zeitraum { get { return planNettoSekunden_Zeitraum; } }
        private decimal istNettoSekunden_Zeitraum;
        public decimal IstNettoSekunden_Zeitraum { get { return istNettoSekunden_Zeitraum; } }

        /// <summary>
        /// BerechneSummen sets this to true as soon as any month reports a running time recording.
        /// </summary>
        public bool ZeiterfassungLäuft;


        public int FapAGid;
        public int StammAGid;
        public bool Filter;
        public Bearbeitungstyp BearbTyp;
        public LEFmaschine LefMaschine;
        /// <summary>
        /// An operation counts as Eigenleistung exactly when a machine is assigned. This decides
        /// whether months use machine rates or the supplier-price rates of FLkostensatzErmitteln.
        /// </summary>
        public bool Eigenleistung
        {
            get { return LefMaschine != null; }
        }
        public AuswertungFA AuswertungFA;

        private List<LEFzuordnung> lefzList;
        private List<ExtendedLEFmaschZeiterfassung> zeList;

        /// <summary>
        /// Starts as true and is overwritten by each AddLefZuordnung call, so it holds the
        /// ZeiterfassungAbgeschlossen flag of the most recently added assignment.
        /// </summary>
        public bool Abgeschlossen = true;


        /// <summary>
        /// The start fields begin at MaxValue and the end fields at MinValue so that the first
        /// month compared replaces them. With no months they keep these extremes.
        /// </summary>
        public DateTime BeginnUTC = DateTime.MaxValue;
        public DateTime EndeUTC = DateTime.MinValue;
        public DateTime BeginnIstUTC = DateTime.MaxValue;
        public DateTime EndeIstUTC = DateTime.MinValue;

        public DateTime BeginnUTC_Zeitraum = DateTime.MaxValue;
        public DateTime EndeUTC_Zeitraum = DateTime.MinValue;
        public DateTime BeginnIstUTC_Zeitraum = DateTime.MaxValue;
        public DateTime EndeIstUTC_Zeitraum = DateTime.MinValue;


        /// <summary>
        /// agID is stored as StammAGid. Both entry lists start empty, and month buckets are created
        /// later by the Add methods.
        /// </summary>
        public AuswertungAG(ulong index, int fapAGid, string posNummer, AuswertungFA auswertungFA, Bearbeitungstyp bearbTyp, string agBezeichnung, int agID, string zuoBezeichnung, LEFmaschine lefMaschine)
        {
            Index = index;
            FapAGid = fapAGid;
            PosNummer = posNummer;
            AuswertungFA = auswertungFA;
            BearbTyp = bearbTyp;
            AGbezeichnung = agBezeichnung;
            ZuoBezeichnung = zuoBezeichnung;
            StammAGid = agID;
            lefzList = new List<LEFzuordnung>();
            zeList = new List<ExtendedLEFmaschZeiterfassung>();
            LefMaschine = lefMaschine;
        }

        public void AddLefZuordnung(LEFzuordnung lefz)
        {
            lefzList.Add(lefz);
            Abgeschlossen = lefz.ZeiterfassungAbgeschlossen;
            DateTime monat, monatende, monatA;
            AuswertungMO amo;

            // Both ends are converted to local time and moved to day 1 of their month. For
            // example, a start on the 17th of March and an end on the 2nd of May give the keys 1
            // March, 1 April and 1 May, and the assignment is handed to all three buckets.
            monat = lefz.StartZeitUTC.ToLocalTime().Date;
            monat = monat.AddDays(1 - monat.Day);
            monatende = lefz.EndeZeitUTC.ToLocalTime().Date;
            monatende = monatende.AddDays(1 - monatende.Day);
            monatA = DateTime.MaxValue;
            // monatA holds the start of the next month and becomes the loop variable, so each
            // month from the start month to the end month is visited once. An end month before the
            // start month adds no bucket.
            for (monat = monat; monat <= monatende; monat = monatA)
            {
                monatA = monat.AddMonths(1);
                // Buckets are created on first use, so each month key exists once and entries from
                // both Add methods land in the same AuswertungMO.
                if (!TryGetValue(monat, out amo))
                {
                    amo = new AuswertungMO(monat, this);
                    Add(monat, amo);
                }
                amo.AddLefZuordnung(lefz);
            }
        }
        public void AddLEFmaschZeiterfassung(ExtendedLEFmaschZeiterfassung ze)
        {
            zeList.Add(ze);
            DateTime monat, monatende, monatA;
            AuswertungMO amo;

            // This uses the same month splitting as AddLefZuordnung, applied to a recorded time
            // entry.
            monat = ze.StartZeitUTC.ToLocalTime().Date;
            monat = monat.AddDays(1 - monat.Day);
            monatende = ze.EndeZeitUTC.ToLocalTime().Date;
            monatende = monatende.AddDays(1 - monatende.Day);
            monatA = DateTime.MaxValue;
            for (monat = monat; monat <= monatende; monat = monatA)
            {
                monatA = monat.AddMonths(1);
                if (!TryGetValue(monat, out amo))
                {
                    amo = new AuswertungMO(monat, this);
                    Add(monat, amo);
                }
                amo.AddLEFmaschZeiterfassung(ze);
            }
        }

        /// <summary>
        /// Sets planNettoSekunden from the months alone. FLkostensatzErmitteln divides by this
        /// value and does nothing while it is still 0.
        /// </summary>
        public void BerechnePlanNettoSekunden()
        {
            planNettoSekunden = 0m;
            foreach (AuswertungMO amo in this.Values)
                planNettoSekunden += amo.PlanNettoSekunden;
        }
        public void FLkostensatzErmitteln()
        {
            // Runs only for operations without a machine that have at least one assignment and
            // some plan time; otherwise the months' costs are left as they are.
            if (planNettoSekunden > 0 && !Eigenleistung && lefzList.Count > 0)
            {
                //Es wurden Lieferanten Teile gesplittet und werden zurückgemeldet
                // Eine PLanzeit - verteilung auf 10 MOs.
                //Aber eine ggf. größere Fremdleistung
//oder mehrer Bestellpositionen zu einem FA:
                //bspw. Polystyrol
                //eine PLanzeit - eine Menge
                //mehere durchaus unterschiedliche Preise.
                // Im Falle Polystyrol kann man die Werte nie direkt zuordnen (koordinieren) 

                decimal plankostenFremd = lefzList[0].FLpreis/planNettoSekunden;
                // plankostenFremd is the first assignment's external price spread over all plan
                // seconds; for example, 720 over 7200 s gives 0.1 per second. The actual rate
                // below uses the same divisor.
                decimal istkostenFremd = 0m;

                //Falls der Id des FA existiert
                string softSql = "SELECT SUM(p.fpGesamtpreis) AS preis,b.fpkurs,b.ebruttonetto,s.fpsteuersatz FROM bestellungartikelpositionen p JOIN fremdleistung fl ON fl.bapid=p.bestellungartikelpositionenid AND fl.fapid=" + FapAGid + " JOIN einkaufbeleg b ON p.bestellungid=b.belegid LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid GROUP by b.belegid";
                // The query sums position prices per purchase document linked to this operation
                // through fremdleistung. Each row is divided by its exchange rate and, when
                // ebruttonetto is 0, by 1 plus the tax rate; for example, 119 at 19 % gives 100.
                using (IDataReaderEx ider = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(softSql))
                {
                    decimal dec = 0;
                    while (ider.Read() && !ider.IsDBNull("preis"))
                    {
                        decimal wert = ider.GetDecimal("preis");
                        decimal kurs = ider.GetDecimal("fpkurs");
                        // A kurs of 0 leaves the price unconverted rather than dividing by zero.
                        if (kurs != 0) wert /= kurs;
                        if (ider.GetInt16("ebruttonetto") == 0)
                        {
                            decimal steuersatz = (1 + 0.01m * ider.GetNullsafeDecimal("fpsteuersatz"));
                            if (steuersatz != 0) wert /= steuersatz;
                        }
                        dec = dec + wert;
                    }
                    // The actual total is divided by the plan seconds as well. For these
                    // operations each month's IstNettoSekunden equals its plan time, so when
                    // planNettoSekunden comes from BerechnePlanNettoSekunden the month costs add
                    // back up to the document total.
                    istkostenFremd = dec / planNettoSekunden;
                }
                foreach (AuswertungMO amo in this.Values)
                {
                    // Hourly rates are the per-second rates times 3600. For example, 0.1 per
                    // second gives 360 per hour, and a month with 3600 plan seconds gets
                    // Plankosten 360.
                    amo.PlankostenProH = 3600 * plankostenFremd;
                    amo.IstkostenProH = 3600 * istkostenFremd;
                    amo.Plankosten = plankostenFremd * amo.PlanNettoSekunden;
                    amo.Istkosten = istkostenFremd * amo.IstNettoSekunden;
                }
            }
        }

        /// <summary>
        /// Only machine operations compute actual seconds and costs per month here;
        /// FLkostensatzErmitteln supplies the costs for the others.
        /// </summary>
        public void IstNettoSekundenErmitteln()
        {
            if (!Eigenleistung)
                return;
            foreach (AuswertungMO amo in Values)
                amo.IstNettoSekundenErmitteln();
        }

        /// <summary>
        /// Every total and date range is reset before summing, so repeated calls give the same
        /// result instead of accumulating.
        /// </summary>
        public void BerechneSummen()
        {
            plankosten = 0;
            istkosten = 0;
            planNettoSekunden = 0;
            istNettoSekunden = 0;
            plankosten_Zeitraum = 0;
            istkosten_Zeitraum = 0;
            planNettoSekunden_Zeitraum = 0;
            istNettoSekunden_Zeitraum = 0;
            BeginnUTC = DateTime.MaxValue;
            EndeUTC = DateTime.MinValue;
            BeginnIstUTC = DateTime.MaxValue;
            EndeIstUTC = DateTime.MinValue;

            BeginnUTC_Zeitraum = DateTime.MaxValue;
            EndeUTC_Zeitraum = DateTime.MinValue;
            BeginnIstUTC_Zeitraum = DateTime.MaxValue;
            EndeIstUTC_Zeitraum = DateTime.MinValue;

            foreach (AuswertungMO amo in Values)
            {
                plankosten += amo.Plankosten;
                istkosten += amo.Istkosten;
                planNettoSekunden += amo.PlanNettoSekunden;
                istNettoSekunden += amo.IstNettoSekunden;
                if (BeginnUTC > amo.BeginnUTC) BeginnUTC = amo.BeginnUTC;
                if (EndeUTC < amo.EndeUTC) EndeUTC = amo.EndeUTC;
                if (BeginnIstUTC > amo.BeginnIstUTC) BeginnIstUTC = amo.BeginnIstUTC;
                if (EndeIstUTC < amo.EndeIstUTC) EndeIstUTC = amo.EndeIstUTC;



                // Month keys are day 1 of a local month and are compared inclusively. A VonLokal
                // on the 15th excludes that month, while a BisLokal anywhere in a month includes
                // it.
                if (amo.Monat >= AuswertungFA.VonLokal && amo.Monat <= AuswertungFA.BisLokal)
                {
                    plankosten_Zeitraum += amo.Plankosten;
                    istkosten_Zeitraum += amo.Istkosten;
                    planNettoSekunden_Zeitraum += amo.PlanNettoSekunden;
                    istNettoSekunden_Zeitraum += amo.IstNettoSekunden;


                    if (BeginnUTC_Zeitraum > amo.BeginnUTC) BeginnUTC_Zeitraum = amo.BeginnUTC;
                    if (EndeUTC_Zeitraum < amo.EndeUTC) EndeUTC_Zeitraum = amo.EndeUTC;
                    if (BeginnIstUTC_Zeitraum > amo.BeginnIstUTC) BeginnIstUTC_Zeitraum = amo.BeginnIstUTC;
                    if (EndeIstUTC_Zeitraum < amo.EndeIstUTC) EndeIstUTC_Zeitraum = amo.EndeIstUTC;

                    // The month's Zeitraum flag is the only state that BerechneSummen writes back
                    // into a month.
                    amo.Zeitraum = true;
                }
                ZeiterfassungLäuft |= amo.ZeiterfassungLäuft;
            }
        }
    }
}
