/*
 * Holds one month's share of an operation: planned and recorded seconds clipped to the month's
 * bounds, their hourly cost rates and the resulting plan and actual costs. The constructor fixes
 * the month's UTC bounds and, for operations with a machine, loads the machine's month figures
 * through a cache shared in AuswertungFA. The Add calls accumulate time. IstNettoSekundenErmitteln
 * then settles actual net seconds and both costs for machine operations, while AuswertungAG writes
 * the costs of operations without a machine.
 */
using System;
using System.Collections.Generic;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung
{
    public class AuswertungMO
    {
        public DateTime Monat;

        //pro Monat
        public decimal Plankosten;
        public decimal Istkosten;
        public decimal PlankostenProH;
        public decimal IstkostenProH;

        // pro Monat
        public decimal PlanNettoSekunden;
        public decimal IstNettoSekunden;

        //pro Monat
        public bool ZeiterfassungLäuft;

        //Der Monat liegt im Zeitraum (wichtig f. GesamtIstkosten)
        public bool Zeitraum;

        // pro Monat
        private decimal planBruttoSekunden;
        private decimal istBruttoSekunden;

        public AuswertungAG AuswertungAG;

        private List<LEFzuordnung> lefzList;
        private List<ExtendedLEFmaschZeiterfassung> zeList;

        public DateTime BeginnUTC = DateTime.MaxValue;
        public DateTime EndeUTC = DateTime.MinValue;
        public DateTime BeginnIstUTC = DateTime.MaxValue;
        public DateTime EndeIstUTC = DateTime.MinValue;

        //Die Zeiten des Monats
        private DateTime beginnMonatUTC;
        private DateTime endeMonatUTC;

        private LEFmaschinenMonat lefMaschinenMonat;

        public AuswertungMO(DateTime monat, AuswertungAG auswertungAG)
        {
            Monat = monat;
            // monat is a local midnight on day 1, so both bounds are local month boundaries
            // expressed in UTC, and entries are clipped to this range.
            beginnMonatUTC = monat.ToUniversalTime();
            endeMonatUTC = monat.AddMonths(1).ToUniversalTime();
            AuswertungAG = auswertungAG;
            lefzList = new List<LEFzuordnung>();
            zeList = new List<ExtendedLEFmaschZeiterfassung>();
            // The cache is keyed by machine id and then by month. Every operation on the same
            // machine in the same month therefore shares one LEFmaschinenMonat, which is loaded
            // and calculated only on the first request.
            if (auswertungAG.Eigenleistung)
            {
                SortedList<DateTime, LEFmaschinenMonat> monate;
                if (!auswertungAG.AuswertungFA.lefMaschinenMonatListe.TryGetValue(auswertungAG.LefMaschine.ID, out monate))
                {
                    monate = new SortedList<DateTime, LEFmaschinenMonat>();
                    auswertungAG.AuswertungFA.lefMaschinenMonatListe.Add(auswertungAG.LefMaschine.ID, monate);
                }
                if (!monate.TryGetValue(monat, out lefMaschinenMonat))
                {
                    lefMaschinenMonat = LEFmaschinenMonat.GetBelegung(monat, auswertungAG.LefMaschine.ID, false);
                    lefMaschinenMonat.BerechneFallsNotwendig();
                    monate.Add(monat, lefMaschinenMonat);
                }
                // Hourly rates come from the machine month. Without a machine they stay 0 until
                // AuswertungAG.FLkostensatzErmitteln sets them.
                PlankostenProH = lefMaschinenMonat.PlanKostenNettoProStunde;
                IstkostenProH = lefMaschinenMonat.IstKostenNettoProStunde;
            }
        }

        public void AddLefZuordnung(LEFzuordnung lefz)
        {
            lefzList.Add(lefz);
            if (BeginnUTC > lefz.StartZeitUTC)
                BeginnUTC = lefz.StartZeitUTC;
            if (EndeUTC < lefz.EndeZeitUTC)
                EndeUTC = lefz.EndeZeitUTC;
            // Only minutes inside the month count, converted to seconds; for example, 90 minutes
            // become 5400.
            planBruttoSekunden += (decimal)lefz.BruttoMinutenVonBis(beginnMonatUTC, endeMonatUTC) * 60;
            if (AuswertungAG.Eigenleistung)
                PlanNettoSekunden += (decimal)lefz.NettoMinutenVonBis(beginnMonatUTC, endeMonatUTC) * 60;
            else
            {
                // Without a machine, the accumulated brutto time counts as plan net, actual brutto
                // and actual net time alike, and FLkostensatzErmitteln later prices it.
                PlanNettoSekunden = planBruttoSekunden;
                istBruttoSekunden = planBruttoSekunden;
                IstNettoSekunden = planBruttoSekunden;
            }
        }

        public void AddLEFmaschZeiterfassung(ExtendedLEFmaschZeiterfassung ze)
        {
            zeList.Add(ze);
            if (BeginnIstUTC > ze.StartZeitUTC)
                BeginnIstUTC = ze.StartZeitUTC;
            if (EndeIstUTC < ze.EndeZeitUTC)
                EndeIstUTC = ze.EndeZeitUTC;
            istBruttoSekunden += ze.SekundenVonBis(beginnMonatUTC, endeMonatUTC, true);
            // A single running recording is enough to mark the month as running.
            ZeiterfassungLäuft |= ze.Läuft;
        }

        /// <summary>
        /// Berechnet IstNettoSekunden.
        /// Falls Manuelle Korrekturen => verwende Daten aus LEFnettoIstZeit
        /// Falls keine Zeiterfassungsdaten => berechne IstKosten und IstNetoZeit aus Planvorgaben.
        /// </summary>
        public void IstNettoSekundenErmitteln()
        {
            if (!AuswertungAG.Eigenleistung)
                return;
            //Prüfe auf gespeicherte No-Me-Daten
            //Suche NettoIstZeit
            bool gefunden = false;
            // A stored net actual time for this operation and processing type takes precedence,
            // and the first match is used.
            if (lefMaschinenMonat.NettoIstZeitListe != null)
                foreach (LEFnettoIstZeit iz in lefMaschinenMonat.NettoIstZeitListe)
                    if (iz.FapAgID == AuswertungAG.FapAGid && iz.Bearbeitungstyp == AuswertungAG.BearbTyp)
                    {
                        IstNettoSekunden = iz.IstNettoZeitSekunden;
                        gefunden = true;
                        break;
                    }
            // Otherwise the recorded brutto time is scaled by the plan's net-to-brutto ratio; for
            // example, 3600 s recorded with 2700 net of 3600 planned gives 2700. Without planned
            // brutto time, the recorded time is used unchanged.
            if (!gefunden)
            {
                //Kein gespeicherter Datensatz
                //Keine Zeiterfassung 
                if (planBruttoSekunden > 0)
                    //alle PlanDaten
                    IstNettoSekunden = istBruttoSekunden * PlanNettoSekunden / planBruttoSekunden;
                //es kommt noch nicht alles in nettoIST an
                else
                    IstNettoSekunden = istBruttoSekunden;
            }
            // Costs are the hourly rate times seconds divided by 3600; for example, 60 per hour
            // over 2700 s gives 45.
            Plankosten = PlankostenProH * PlanNettoSekunden / 3600m;
            Istkosten = IstkostenProH * IstNettoSekunden / 3600m;
        }
    }
}
