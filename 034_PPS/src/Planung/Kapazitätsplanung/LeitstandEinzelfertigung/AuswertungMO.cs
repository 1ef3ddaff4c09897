/*
 * Holds one operation's figures for one local calendar month: plan and actual times clipped to
 * that month and the costs derived from them. The parent AuswertungAG creates it on first use and
 * feeds it plan assignments and machine time records, and each call adds only the part inside this
 * month's UTC bounds. For in-house work, the constructor loads the machine's month data once per
 * machine and month through the order-wide cache lefMaschinenMonatListe and takes its hourly rates
 * from it. IstNettoSekundenErmitteln then sets the actual net seconds and both costs.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public class AuswertungMO
    {
        public DateTime BeginnUTC = DateTime.MaxValue;
        public DateTime EndeUTC = DateTime.MinValue;
        public DateTime BeginnIstUTC = DateTime.MaxValue;
        public DateTime EndeIstUTC = DateTime.MinValue;
        public DateTime Monat;
        public decimal Plankosten;
        public decimal Istkosten;
        public decimal PlankostenProH;
        public decimal IstkostenProH;
        public decimal PlanNettoSekunden;
        public decimal IstNettoSekunden;
        private decimal planBruttoSekunden;
        private decimal istBruttoSekunden;
        public bool ZeiterfassungLäuft;
        public bool Zeitraum;
        public Planung.Kapazitätsplanung.LeitstandEinzelfertigung.AuswertungAG AuswertungAG;

        private List<LEFzuordnung> lefzList;
        private List<ExtendedLEFmaschZeiterfassung> zeList;

        /// <summary>
        /// UTC bounds of the local month, used to clip every assignment and time record.
        /// </summary>
        private DateTime beginnMonatUTC;
        private DateTime endeMonatUTC;

        /// <summary>
        /// Only set for in-house work; for external work it stays null, and
        /// IstNettoSekundenErmitteln returns before using it.
        /// </summary>
        private LEFmaschinenMonat lefMaschinenMonat;

        public AuswertungMO(DateTime monat, Planung.Kapazitätsplanung.LeitstandEinzelfertigung.AuswertungAG auswertungAG)
        {
            this.Monat = monat;
            this.beginnMonatUTC = monat.ToUniversalTime();
            this.endeMonatUTC = monat.AddMonths(1).ToUniversalTime();
            this.AuswertungAG = auswertungAG;
            this.lefzList = new List<LEFzuordnung>();
            this.zeList = new List<ExtendedLEFmaschZeiterfassung>();

            if (auswertungAG.Eigenleistung)
            {
                SortedList<DateTime, LEFmaschinenMonat> sl;
                // Cached by machine ID and then month, so several operations on the same machine
                // share one loaded and computed machine month.
                if (!auswertungAG.AuswertungFA.lefMaschinenMonatListe.TryGetValue(auswertungAG.LefMaschine.ID, out sl))
                {
                    sl = new SortedList<DateTime, LEFmaschinenMonat>();
                    auswertungAG.AuswertungFA.lefMaschinenMonatListe.Add(auswertungAG.LefMaschine.ID, sl);
                }
                if (!sl.TryGetValue(monat, out this.lefMaschinenMonat))
                {
                    this.lefMaschinenMonat = LEFmaschinenMonat.GetBelegung(monat, auswertungAG.LefMaschine.ID, false);
                    this.lefMaschinenMonat.BerechneFallsNotwendig();
                    sl.Add(monat, this.lefMaschinenMonat);
                }

                this.PlankostenProH = lefMaschinenMonat.PlanKostenNettoProStunde;
                this.IstkostenProH = lefMaschinenMonat.IstKostenNettoProStunde;
            }
        }

        public void AddLefZuordnung(LEFzuordnung lefz)
        {
            this.lefzList.Add(lefz);
            if (this.BeginnUTC > lefz.StartZeitUTC)
            {
                this.BeginnUTC = lefz.StartZeitUTC;
            }
            if (this.EndeUTC < lefz.EndeZeitUTC)
            {
                this.EndeUTC = lefz.EndeZeitUTC;
            }

            // Brutto minutes inside this month, converted to seconds; this is the basis for
            // splitting actual time in IstNettoSekundenErmitteln.
            this.planBruttoSekunden += (decimal)lefz.BruttoMinutenVonBis(this.beginnMonatUTC, this.endeMonatUTC) * 60;
            if (this.AuswertungAG.Eigenleistung == true)
            {
                this.PlanNettoSekunden += (decimal)lefz.NettoMinutenVonBis(this.beginnMonatUTC, this.endeMonatUTC) * 60;
            }
            else
            {
                // External work has no separate net or actual time, so plan net and all actual
                // seconds mirror the accumulated plan brutto seconds.
                this.PlanNettoSekunden = this.planBruttoSekunden;
                this.istBruttoSekunden = this.planBruttoSekunden;
                this.IstNettoSekunden = this.planBruttoSekunden;
            }
        }

        public void AddLEFmaschZeiterfassung(ExtendedLEFmaschZeiterfassung ze)
        {
            this.zeList.Add(ze);
            if (this.BeginnIstUTC > ze.StartZeitUTC)
            {
                this.BeginnIstUTC = ze.StartZeitUTC;
            }
            if (this.EndeIstUTC < ze.EndeZeitUTC)
            {
                this.EndeIstUTC = ze.EndeZeitUTC;
            }

            // Only the seconds inside this month count; Läuft is or-ed, so one running record
            // marks the whole month.
            this.istBruttoSekunden += (decimal)ze.SekundenVonBis(this.beginnMonatUTC, endeMonatUTC, true);
            this.ZeiterfassungLäuft |= ze.Läuft;
        }

        public void IstNettoSekundenErmitteln()
        {
            if (!this.AuswertungAG.Eigenleistung)
            {
                return;
            }

            bool wurdeGefunden = false;
            // Prefers the machine month's own actual net time for this operation and processing
            // type.
            if (this.lefMaschinenMonat.NettoIstZeitListe != null)
            {
                foreach (LEFnettoIstZeit nz in this.lefMaschinenMonat.NettoIstZeitListe)
                {
                    if ((nz.FapAgID == this.AuswertungAG.FapAGid) && (nz.Bearbeitungstyp == this.AuswertungAG.BearbTyp))
                    {
                        this.IstNettoSekunden = (decimal)nz.IstNettoZeitSekunden;
                        wurdeGefunden = true;
                        break;
                    }
                }
            }

            if (!wurdeGefunden)
            {
                // Otherwise scales actual brutto by the plan net/brutto ratio, e.g. 4000 × 2700 /
                // 3600 = 3000; without plan brutto time, actual brutto is taken as it is.
                if (this.planBruttoSekunden > 0)
                {
                    this.IstNettoSekunden = (this.istBruttoSekunden * this.PlanNettoSekunden) / this.planBruttoSekunden;
                }
                else
                {
                    this.IstNettoSekunden = this.istBruttoSekunden;
                }
            }

            // Hourly rate times seconds / 3600, e.g. 60 per hour × 1800 s = 30.
            this.Plankosten = (this.PlankostenProH * this.PlanNettoSekunden) / 3600;
            this.Istkosten = (this.IstkostenProH * this.IstNettoSekunden) / 3600;
        }
    }
}
