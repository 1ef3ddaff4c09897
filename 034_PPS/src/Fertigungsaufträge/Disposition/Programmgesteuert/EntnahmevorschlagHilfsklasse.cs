/*
 * Works out, for one work-step order position, how much of each stock-kept material and each
 * allowed assembly is still missing. The missing amount is the target quantity, minus the good
 * quantity, minus the quantities of withdrawal proposals already in the given collection for the
 * same assignment ID. FehlendeMengenBerechnen turns every positive remainder into a new, unsaved
 * proposal, optionally dated to the work step's scheduled start. ExistierenFehlendeMengen runs the
 * same calculation but stops at the first shortfall. Both map each technology item to its order
 * sub-position through FindMatFap.
 */
using System;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WindowsControlLibrary.Globalization;

namespace PPS.Fertigungsaufträge.Disposition.Programmgesteuert {
    public class EntnahmevorschlagHilfsklasse {
        public static EntnahmevorschlagCollection FehlendeMengenBerechnen(EntnahmevorschlagCollection evc, FertigungsauftragPosition arbeitsgangFap, Technologie tech, Fertigungsauftrag auftrag, bool perAG) {
            var tp = arbeitsgangFap.TechPosition;
            EntnahmevorschlagCollection returnWert = new EntnahmevorschlagCollection();

            // A default DateTime equals DateTime.MinValue, which the check before
            // BenötigtBis_NONDB treats as "no date". It is replaced only when perAG is set and a
            // scheduled work step is found.
            DateTime start = default;


            if (perAG) {
                // The order position is looked up across the whole order by the technology
                // position ID. The scheduled work step may be absent, hence the null test that
                // follows.
                var ag = PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.TerminierterArbeitsgang.GetTerminierteAGbyFAP(auftrag.FindFapByTechPosID(tp.ID).ID);
                if (ag is object) start = ag.Start;
            }

            foreach (MaterialPosition matPos in tp.MaterialCollection) {
                // Materials without stock management never get a proposal. Assemblies below have
                // no such check.
                if (!matPos.Lagerführung) continue;

                FertigungsauftragPosition matFap = FindMatFap(matPos.MatZuOrdnungID, arbeitsgangFap);

                // Example: target 10, good 3, existing proposals of 4 and 2 for this assignment
                // leave 1 missing, so a proposal for 1 is created. Without a good quantity, only
                // the proposals are subtracted.
                WertEinheit fehlend = matFap.SollMenge;
                if (matFap.Gutmenge != null)
                    fehlend -= matFap.Gutmenge;

                foreach (Entnahmevorschlag ev in evc) {
                    if (ev.MatPosID == matPos.MatZuOrdnungID)
                        fehlend -= ev.Menge;
                }

                // Zero or negative remainders (fully covered or over-covered) produce nothing.
                if (fehlend.Wert > decimal.Zero) {
                    int lagerplatzID = matPos.LagerplatzIDVerifizieren();

                    // The proposal references the material's order sub-position ID and the
                    // technology assignment ID. Later runs use that assignment ID to count it
                    // against the same item.
                    Entnahmevorschlag neuEv = new Entnahmevorschlag(matPos.VariantenID, lagerplatzID, matFap.ID, fehlend, matPos.MatZuOrdnungID);

                    if (start != DateTime.MinValue)
                        neuEv.BenötigtBis_NONDB = start;

                    // Add skips an entry that the collection's Contains check already finds.
                    returnWert.Add(neuEv);
                }
            }

            // Only items that can be made in-house and cannot be bought are skipped. Assemblies
            // with both flags set, or with neither, still get proposals.
            foreach (BaugruppenPosition bgPos in tp.BaugruppenCollection) {
                // baugruppe nur wenn sie auch vom einkauf bestellt werden kann.
                if (bgPos.CanEigenleistung && !bgPos.CanEinkauf)
                    continue;

                FertigungsauftragPosition bgFap = FindMatFap(bgPos.MatZuOrdnungID, arbeitsgangFap);

                WertEinheit fehlend = bgFap.SollMenge;
                if (bgFap.Gutmenge != null)
                    fehlend -= bgFap.Gutmenge;

                foreach (Entnahmevorschlag ev in evc) {
                    if (ev.MatPosID == bgPos.MatZuOrdnungID)
                        fehlend -= ev.Menge;
                }

                if (fehlend.Wert > decimal.Zero) {
                    int lagerplatzID = bgPos.LagerplatzIDVerifizieren();

                    Entnahmevorschlag neuEv = new Entnahmevorschlag(bgPos.VariantenID, lagerplatzID, bgFap.ID, fehlend, bgPos.MatZuOrdnungID);

                    if (start != DateTime.MinValue)
                        neuEv.BenötigtBis_NONDB = start;

                    returnWert.Add(neuEv);
                }
            }

            return returnWert;
        }


        /// <summary>
        /// Returns true as soon as one stock-kept material or allowed assembly still has a positive
        /// remainder. It returns false when none has one, including when both collections are
        /// empty.
        /// </summary>
        public static bool  ExistierenFehlendeMengen(EntnahmevorschlagCollection evc, FertigungsauftragPosition arbeitsgangFap, Technologie tech, Fertigungsauftrag auftrag) {
            var tp = arbeitsgangFap.TechPosition;

            foreach (MaterialPosition matPos in tp.MaterialCollection) {
                if (!matPos.Lagerführung) continue;

                FertigungsauftragPosition matFap = FindMatFap(matPos.MatZuOrdnungID, arbeitsgangFap);

                WertEinheit fehlend = matFap.SollMenge;
                if (matFap.Gutmenge != null)
                    fehlend -= matFap.Gutmenge;

                foreach (Entnahmevorschlag ev in evc) {
                    if (ev.MatPosID == matPos.MatZuOrdnungID)
                        fehlend -= ev.Menge;
                }

                if (fehlend.Wert > decimal.Zero)
                    return true;
            }

            foreach (BaugruppenPosition bgPos in tp.BaugruppenCollection) {
                // baugruppe nur wenn sie auch vom einkauf beschafft werden kann.
                if (bgPos.CanEigenleistung && !bgPos.CanEinkauf)
                    continue;

                FertigungsauftragPosition bgFap = FindMatFap(bgPos.MatZuOrdnungID, arbeitsgangFap);

                WertEinheit fehlend = bgFap.SollMenge;
                if (bgFap.Gutmenge != null)
                    fehlend -= bgFap.Gutmenge;

                foreach (Entnahmevorschlag ev in evc) {
                    if (ev.MatPosID == bgPos.MatZuOrdnungID)
                        fehlend -= ev.Menge;
                }

                if (fehlend.Wert > decimal.Zero)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Searches only the direct sub-positions of the work-step position and returns the first
        /// match. Any item without a matching sub-position throws and aborts the whole calculation.
        /// </summary>
        private static FertigungsauftragPosition FindMatFap(int techPosMatZuordnungID, FertigungsauftragPosition agFap) {
            foreach (FertigungsauftragPosition fap in agFap.UnterPositionen) {
                if (fap.TechPosMatZuordnungID == techPosMatZuordnungID)
                    return fap;
            }

            throw new ApplicationException(Sprachtools.Translate("Es existiert ein Missmatch der Fertigungsauftrags-ID"));
        }
    }
}
