/*
 * Accumulates running totals of booked quantity, scrap, rework, extra work and times over a
 * sequence of order history entries, and writes the totals reached so far back into each entry. A
 * caller creates one instance for a quantity unit and passes entries to
 * UpdateFertigungsauftragHistory one at a time. Every call adds to the shared fields and then
 * stamps the current sums onto the entry, so the values an entry receives depend on the entries
 * passed before it. Each status adds to at most one sum.
 */
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Fertigungsaufträge.Enum;

namespace PPS.Fertigungsaufträge.BDE
{
    class LaufendeSummen
    {
        public WertEinheit SummeIstmenge;
        public WertEinheit SummeMehrmenge;
        public WertEinheit SummeAusschuss;
        public WertEinheit SummeNacharbeit;
        public WertEinheit SummeZeit;
        public WertEinheit SummeZeitMaschine;
        public WertEinheit SummeRüstzeit;

        public WertEinheit TotalSummeAusschuss;
        public WertEinheit TotalSummeMehrmenge;
        public WertEinheit TotalSummeNacharbeit;
        private WertEinheit oldSummeNacharbeit;

        /// <summary>
        /// Quantity sums start at zero in the given unit, while the three time sums use the unit
        /// returned for ID 12, so time totals and quantity totals are kept in separate units.
        /// </summary>
        public LaufendeSummen(Einheit MengenEinheit)
        {
            SummeIstmenge = new WertEinheit(decimal.Zero, MengenEinheit);
            SummeMehrmenge = new WertEinheit(decimal.Zero, MengenEinheit);
            SummeAusschuss = new WertEinheit(decimal.Zero, MengenEinheit);
            SummeNacharbeit = new WertEinheit(decimal.Zero, MengenEinheit);
            TotalSummeAusschuss = new WertEinheit(decimal.Zero, MengenEinheit);
            TotalSummeMehrmenge = new WertEinheit(decimal.Zero, MengenEinheit);
            TotalSummeNacharbeit = new WertEinheit(decimal.Zero, MengenEinheit);
            SummeZeit = new WertEinheit(EinheitenTabelle.GetEinheitByID(12));
            SummeZeitMaschine = new WertEinheit(EinheitenTabelle.GetEinheitByID(12));
            SummeRüstzeit = new WertEinheit(EinheitenTabelle.GetEinheitByID(12));
            oldSummeNacharbeit = SummeNacharbeit;
        }


        /// <summary>
        /// Dispatches on fah.Status, adds fah.Wert to the matching running sum and overwrites the
        /// entry's quantity fields with totals; for example, two Zurückgemeldet entries of 10 and 5
        /// leave SummeIstmenge at 15, and the second entry ends with Istmenge 15 and scrap, rework
        /// and extra work set to zero.
        /// </summary>
        public void UpdateFertigungsauftragHistory(FertigungsauftragHistory fah)
        {
            oldSummeNacharbeit = SummeNacharbeit;

            // Setup time is reported through Istmenge, so for this status that field holds the
            // cumulative setup time rather than a quantity.
            if (fah.Status == ArbeitsgangStatus.Rüstzeit)
            {
                var summeZeit1 = fah.Wert.Wert;
                SummeRüstzeit.Wert += summeZeit1;
                fah.Istmenge.Wert = SummeRüstzeit.Wert;
                fah.Ausschuss.Wert = decimal.Zero;
                fah.Mehrarbeit.Wert = decimal.Zero;
                fah.Nacharbeit.Wert = decimal.Zero;
                return;
            }
            else if (fah.Status == ArbeitsgangStatus.Zeiterfassung)
            {
                var summeM1 = fah.Istmenge.Wert;
                var summeZeit1 = fah.Wert.Wert;

                // Time bookings are split by whether the entry is for personnel or for a machine;
                // an entry with neither flag adds nothing and falls through to the shared
                // assignments after the status chain.
                if (fah.IstPersonaleintrag)
                {
                    SummeZeit.Wert += summeZeit1;
                    summeM1 = SummeZeit.Wert;
                    fah.Istmenge.Wert = summeM1;
                    fah.Ausschuss.Wert = decimal.Zero;
                    fah.Nacharbeit.Wert = decimal.Zero;
                    return;
                }
                else if (fah.IstMaschineneintrag)
                {
                    // Machine time is summed with the WertEinheit addition operator on the whole
                    // value instead of on its Wert.
                    SummeZeitMaschine += fah.Wert;
                    fah.Istmenge = SummeZeitMaschine;
                    fah.Ausschuss.Wert = decimal.Zero;
                    fah.Nacharbeit.Wert = decimal.Zero;
                    return;
                }
            }
            else if (fah.Status == ArbeitsgangStatus.Zurückgemeldet)
            {
                decimal summeMenge1 = fah.Wert.Wert;
                SummeIstmenge.Wert += summeMenge1;
                fah.Istmenge.Wert = SummeIstmenge.Wert;
                fah.Mehrarbeit.Wert = decimal.Zero;
                fah.Ausschuss.Wert = decimal.Zero;
                fah.Nacharbeit.Wert = decimal.Zero;
                return;
            }
            else if (fah.Status == ArbeitsgangStatus.Ausschuss)
            {
                decimal ausschuss1 = fah.Wert.Wert;
                SummeAusschuss.Wert += ausschuss1;

                // Either way fah.Ausschuss ends with the cumulative scrap, while Istmenge is set
                // from the current good-quantity total.
                if (fah.Ausschuss.Wert != SummeAusschuss.Wert)
                {
                    fah.Ausschuss.Wert = SummeAusschuss.Wert;
                }
                fah.Mehrarbeit.Wert = decimal.Zero;
                fah.Nacharbeit.Wert = decimal.Zero;
                fah.Istmenge = SummeIstmenge;
                return;
            }
            else if (fah.Status == ArbeitsgangStatus.Nacharbeit)
            {
                decimal nachArbeit = fah.Wert.Wert;
                SummeNacharbeit.Wert += nachArbeit;
                // Unlike scrap, the entry keeps its own rework amount here, not the running rework
                // total.
                fah.Nacharbeit.Wert = nachArbeit;
                fah.Mehrarbeit.Wert = decimal.Zero;
                fah.Ausschuss.Wert = decimal.Zero;
                fah.Istmenge = SummeIstmenge;
                return;
            }
            else
            {
                // Only Mehrarbeit entries grow SummeMehrmenge; any other status reaching this
                // point adds nothing and just receives the current totals.
                if (fah.Status == ArbeitsgangStatus.Mehrarbeit)
                {
                    SummeMehrmenge += fah.Wert;
                }
                fah.Istmenge = SummeIstmenge;
            }

            // Reached by the final else branch and by time entries flagged as neither personnel
            // nor machine.
            fah.Mehrarbeit = SummeMehrmenge;
            fah.Ausschuss = SummeAusschuss;
            fah.Nacharbeit = SummeNacharbeit;

            if (oldSummeNacharbeit.Wert != decimal.Zero)
            {
                SummeNacharbeit = oldSummeNacharbeit;
            }
        }
    }
}
