/*
 * Records shop-floor feedback for a production-order position and reconciles it with the planned
 * quantities and times. MengenMelden splits reported quantities into good and extra parts via
 * modifyGutmengeMehrabeitIfnecessary. It writes a history entry per nonzero kind, triggers
 * automatic stock removal and updates IstMenge, Mehrarbeit, Ausschuss and Nacharbeit. ZeitErfassen
 * adds worker, machine or setup time to the matching Ist total and logs it. BDEIstSollAbgleich and
 * abschließen book a target quantity as reported and derive each assigned resource's time from the
 * operation's planned times, optionally first wiping recorded feedback through BDELöschen.
 */
#region

using System;
using System.Collections;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Logistik;
using PPS.Einrichtung;
using PPS.Fertigungsaufträge.Enum;
using PPS.Fertigungsaufträge.Fremdleistung;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Pool;
using WaWi;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;

#endregion

namespace PPS.Fertigungsaufträge;

public partial class FertigungsauftragPosition : IFertigungsauftragPosition
    {
        /// <summary>
        /// Hier können die Gut-, Mehr, Ausschuss- und Nacharbeitsmengen gemeldet werden.
        /// Parameter und Mengeneinheiten müssen dabei zur Struktur der Fertigungsposition passen.
        /// Bei der Gutmenge geht es alleine um die im Konstruktor mitgegebene Stückmenge.
        /// Obwohl als WertEinheit mitgeschickt, ist die Gutmenge(positive rückgemeldet) in Stücken zu erfragen.
        /// Ausschuss, Mehr- und Nacharbeit erwarten dagegen den korrekten Wert und eine Einheit, bzw das zu benutzende Attribut der Position.
        /// Anhand der Einheiten kann vergleichbarkeit der Mengen gewährleistet werden.
        /// Passiert so etwas wie das addieren von Stunden in Stück wird false zurückgegeben.
        /// Die Umrechnung der Einheiten soll die Robustheit gewährleisten. Nach außen erfolgt die Übergabe Decimal.
        /// </summary>
        /// <param name="zurückgemeldet">Rückgemeldete Menge.</param>
        /// <param name="ausschuss">Ausschussmenge</param>
        /// <param name="mehrmenge">Zu viel produzierte Menge.</param>
        /// <param name="nacharbeit">Im Verarbeitungsprozess angelaufene Kosten.</param>
        /// <param name="arbeitskraft">Der Mitarbeiter.</param>
        /// <param name="maschine">Die Maschine die benutzt wurde.</param>
        /// <param name="agID">ArbeitsgangID</param>
        /// <param name="terminal">BDE-Terminal?</param>
        public void MengenMelden(WertEinheit zurückgemeldet, WertEinheit ausschuss, WertEinheit mehrmenge,
            WertEinheit nacharbeit, Arbeitskraft arbeitskraft, Maschine maschine, int agID, bool terminal)
        {
            //nichts eingegeben
            if (zurückgemeldet.Wert == 0 && ausschuss.Wert == 0 && mehrmenge.Wert == 0 && nacharbeit.Wert == 0)
            {
                // Nothing is booked when all four values are zero: no history entry, stock removal
                // or total change happens.
                return;
            }
            // The good part of this report is the reported quantity minus scrap, so scrap counted
            // inside zurückgemeldet is not booked as good; e.g. 12 reported with 2 scrap gives 10.
            var bestDiff = zurückgemeldet - ausschuss;
            var maDiff = mehrmenge;

            // Totals including this report are captured before the rebalancing changes anything;
            // they are used when Ausschuss and Nacharbeit are rewritten at the end.
            var newNach = nacharbeit + Nacharbeit;
            var newAussch = ausschuss + Ausschuss;

            checkPositiveWerte(nacharbeit, ausschuss, bestDiff, maDiff);

            // Rebalances the good part against the extra part relative to SollMenge; the returned
            // array holds the new good part at index 0 and the extra part at index 1.
            WertEinheit[] gutmengeMehrabeit =
                modifyGutmengeMehrabeitIfnecessary(new[] { bestDiff, maDiff });
            bestDiff = gutmengeMehrabeit[0];
            maDiff = gutmengeMehrabeit[1];


            // newIst adds scrap back, so for an unadjusted report it equals zurückgemeldet; it
            // differs only by what the rebalancing moved.
            var newIst = bestDiff + ausschuss;
            // The wrapper starts from current good plus extra quantity; the first history entry
            // uses its Istmenge after zurückgemeldet is added.
            var gutmngen = new GutmengenWrapper(SollMenge, IstMenge + Mehrarbeit);
            if (newIst.Wert != 0)
            {
                gutmngen.Gutmenge += zurückgemeldet;
                HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Zurückgemeldet, newIst, SollMenge,
                    gutmngen.Istmenge, 1, terminal);
            }

            // History entries are written before IstMenge and Mehrarbeit change, so each passes
            // its running total explicitly. Example: IstMenge 50, newIst 10, maDiff 2 and
            // ausschuss 1 give 62 for the extra-quantity entry and 61 for the scrap and rework
            // entries.
            if (maDiff.Wert != 0)
            {
                gutmngen.Gutmenge += maDiff;
                HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Mehrarbeit, maDiff, SollMenge,
                    IstMenge + newIst + maDiff, 1, terminal);
            }

            if (ausschuss.Wert != 0)
            {
                gutmngen.Gutmenge += ausschuss;
                // Only the scrap entry receives the operation ID agID; the other entries use the
                // overload without it.
                HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Ausschuss, ausschuss, SollMenge,
                    IstMenge + newIst + maDiff - ausschuss, agID, 1, terminal);
            }

            if (nacharbeit.Wert != 0)
            {
                HistoryeintragAnlegen(arbeitskraft, maschine, ArbeitsgangStatus.Nacharbeit, nacharbeit, SollMenge,
                    IstMenge + newIst + maDiff - ausschuss, 1, terminal);
            }

            // The rebalancing keeps bestDiff plus maDiff unchanged, so the amount removed from
            // stock is zurückgemeldet plus mehrmenge in value.
            WertEinheit? auslagern = bestDiff + ausschuss + maDiff;
            if (auslagern.Wert != 0)
            {
                // Article data caching is switched on only for the removal, and the previous
                // setting is restored in finally even if the removal throws.
                var oldCache = Artikel.CacheDataFromDB;
                try
                {
                    Artikel.CacheDataFromDB = true;
                    AutoAuslagernBeiBDE(auslagern);
                }
                finally
                {
                    Artikel.CacheDataFromDB = oldCache;
                }
            }

            // With external work on an order that is not closed, the whole report, good part
            // included, counts as Mehrarbeit and IstMenge stays unchanged. Otherwise the good part
            // goes to IstMenge and only the extra part to Mehrarbeit, which shrinks when the
            // rebalancing made maDiff negative.
            if (Fremdleistung is not null && FEAuftrag.Status != FertigungsauftragStatus.Abgeschlossen)
            {
                Mehrarbeit += bestDiff + maDiff + ausschuss;
            }
            else
            {
                Mehrarbeit += maDiff;
                IstMenge += bestDiff;
            }

            // Together with the next line this leaves Ausschuss at its value before this report
            // plus ausschuss, because newAussch was taken before any change; Nacharbeit below is
            // handled the same way.
            Ausschuss = newAussch - ausschuss; //Zurücksetzen, sonst wird alte Kompenente hinzugerechnet.
            Ausschuss += ausschuss;

            Nacharbeit = newNach - nacharbeit;
            Nacharbeit += nacharbeit;

            // Passes only this report's scrap, not the new Ausschuss total.
            SpeichereFertigungsauftragAusschuss(ausschuss);

            // Only the order's last position passes its quantities on to the main position.
            if (ID == FEAuftrag.LetztePosition.ID)
            {
                HauptposMengenSetzen(terminal);
            }
        }

        //Gutmenge			Mehrmenge
        //Echte Mehrmenge bleibt Mehrmenge
        //Unechte Mehrmenge kann an Gutmenge gehen

        /// <summary>
        /// Verschiebt Menge von Mehrarbeit auf Gutmenge, wenn notwendig.
        /// </summary>
        /// <param name="gmANDma"></param>
        /// <returns></returns>
        private WertEinheit[] modifyGutmengeMehrabeitIfnecessary(WertEinheit[] gmANDma)
        {
            // Works on the array in place, so the caller's array comes back changed. Each of the
            // three moves adds an amount to one part and subtracts the same amount from the other,
            // so their sum never changes.
            var bestDiff = gmANDma[0];
            var maDiff = gmANDma[1];

            // A positive result is how far the good part would push IstMenge past SollMenge, and
            // that overshoot becomes extra quantity. Example: SollMenge 100, IstMenge 90 and
            // bestDiff 15 give 5, so bestDiff becomes 10 and maDiff grows by 5.
            var IstMnogeBerechnet = bestDiff + IstMenge - SollMenge;

            if (IstMnogeBerechnet.Wert > decimal.Zero)
            {
                bestDiff -= IstMnogeBerechnet;
                maDiff += IstMnogeBerechnet;
            }
            //Absicherung (glaube)nicht wirklich nötig da oben schon klar.
            IstMnogeBerechnet = bestDiff + IstMenge - SollMenge;
            // If IstMenge stays below SollMenge, this report's extra part fills the gap, using at
            // most all of maDiff. Example: SollMenge 100, IstMenge 80, bestDiff 10 and maDiff 5
            // give a gap of 10 capped to 5, so bestDiff becomes 15 and maDiff 0.
            if (IstMnogeBerechnet.Wert < decimal.Zero && maDiff.Wert > decimal.Zero)
            {
                // Ersatz is the gap as a positive value in the unit of the computed difference.
                var Ersatz = new WertEinheit((decimal.Zero - IstMnogeBerechnet.Wert), IstMnogeBerechnet.AktEinheit);
                if (Ersatz > maDiff)
                {
                    Ersatz = maDiff;
                }

                bestDiff += Ersatz;
                maDiff -= Ersatz;
            }

            // A negative good part, e.g. when scrap exceeds the reported quantity, is covered from
            // the position's existing Mehrarbeit up to its size. maDiff goes negative by that
            // amount, so Mehrarbeit += maDiff in MengenMelden lowers it. Example: bestDiff -3,
            // Mehrarbeit 10 and maDiff 0 give bestDiff 0 and maDiff -3.
            if (bestDiff.Wert < decimal.Zero && Mehrarbeit.Wert > decimal.Zero)
            {
                var Ersatz = new WertEinheit((decimal.Zero - bestDiff.Wert), bestDiff.AktEinheit);
                if (Ersatz > Mehrarbeit)
                {
                    Ersatz = Mehrarbeit;
                }

                bestDiff += Ersatz;
                maDiff -= Ersatz;
            }


            gmANDma[0] = bestDiff;
            gmANDma[1] = maDiff;

            return gmANDma;
        }

        /// <summary>
        /// Nimmt die von der BDE ermittelten Mengen entgegen und stellt die Position infomäßig richtig.
        /// </summary>
        /// <param name="dauer">Arbeitszeit</param>
        /// <param name="arbeitskraft">Der Mitarbeiter</param>
        /// <param name="maschine">Die Maschine</param>
        /// <param name="rüst">Rüstzeit?</param>
        public void ZeitErfassen(WertEinheit dauer, Arbeitskraft arbeitskraft,
            Maschine maschine, bool rüst)
        {
            // The public entry books one resource with pool size 1 and marks the entry as BDE
            // input.
            ZeitErfassen(dauer, arbeitskraft, maschine, rüst, 1, true);
        }

        /// <summary>
        /// Adds the time to at most one total. Setup time goes to RüstzeitIst when a worker is
        /// given; otherwise worker time goes to IstZeit, or machine time to IstZeitMaschine when
        /// only a machine is given. Setup time reported with only a machine, and calls with neither
        /// resource, add to no total but are still written to history.
        /// </summary>
        private void ZeitErfassen(WertEinheit dauer, Arbeitskraft arbeitskraft,
            Maschine maschine, bool rüst, int poolGröße, bool bdeEingabe)
        {
            //Wenn die Summe der angefallenen Zeiten gebildet wird, reichen diese Mengen in den 
            //folgenden Zeilen gesetzt werden.
            if (rüst && arbeitskraft is not null)
            {
                RüstzeitIst += dauer;
            }
            else if (arbeitskraft is not null)
            {
                IstZeit += dauer;
            }
            else if (maschine is not null && !rüst)
            {
                IstZeitMaschine += dauer;
            }


            // History is written after the totals change, so it receives the updated Ist value.
            // Within each branch the status expression always resolves to the same value: Rüstzeit
            // here and Zeiterfassung in the else branch.
            if (rüst)
            {
                HistoryeintragAnlegen(arbeitskraft, maschine,
                    rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung,
                    dauer, RüstzeitSoll, RüstzeitIst, poolGröße, bdeEingabe);
            }
            else
            {
                // For the Soll/Ist pair a worker takes precedence over a machine, the same order
                // used for the totals above.
                if (arbeitskraft is not null)
                {
                    HistoryeintragAnlegen(arbeitskraft, maschine,
                        rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung,
                        dauer, SollZeit, IstZeit, poolGröße, bdeEingabe);
                }
                else if (maschine is not null)
                {
                    HistoryeintragAnlegen(arbeitskraft, maschine,
                        rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung,
                        dauer, SollZeitMaschine, IstZeitMaschine, poolGröße, bdeEingabe);
                }
                else
                {
                    // With no resource there is no Soll or Ist to compare, so one new WertEinheit
                    // is passed for both.
                    var temp = new WertEinheit();
                    HistoryeintragAnlegen(arbeitskraft, maschine,
                        rüst ? ArbeitsgangStatus.Rüstzeit : ArbeitsgangStatus.Zeiterfassung,
                        dauer, temp, temp, poolGröße, bdeEingabe);
                }
            }
        }

        /// <summary>
        /// Clears the in-memory history first, then removes this position's feedback and operation
        /// status rows from the database; callers reset the time and quantity fields themselves
        /// afterwards.
        /// </summary>
        private void BDELöschen()
        {
            history.Clear();
            dbConn.nonquery(
                "DELETE FROM fertigungsauftragspositionsrueckmeldung WHERE PositionID=" + this.ID, Array.Empty<Parameter>());
            dbConn.nonquery(
                "DELETE FROM arbeitsgangstatus WHERE PositionID=" + ID, Array.Empty<Parameter>());

        }

        /// <summary>
        /// Uses the position's own SollMenge as the target.
        /// </summary>
        public void BDEIstSollAbgleich(bool überschreiben)
        {
            BDEIstSollAbgleich(überschreiben, SollMenge);
        }

        public void BDEIstSollAbgleich(bool überschreiben, WertEinheit sollMenge)
        {
            // Machine time recording for this position is ended before any check, so this also
            // happens when the method returns early.
            Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFmaschZeiterfassung.Beenden(ID);
            if (sollMenge == null || sollMenge.Wert == 0)
            {
                return;
            }

            decimal prozent = 1;
            WertEinheit? newEntryWE;
            Arbeitsgang? ag;

            // Without overwrite only the missing quantity is booked. Example: sollMenge 100 and
            // IstMengeKorrigiert 40 give prozent 0.6 and a new entry of 60, and the planned
            // processing times below are scaled by the same 0.6. The share is divided by the
            // position's SollMenge, not by the sollMenge argument.
            if (überschreiben == false)
            {
                var ratio = IstMengeKorrigiert.GetConverted(sollMenge.AktEinheit);
                prozent = (sollMenge.Wert - ratio.Wert) / SollMenge.Wert;
                // Nothing is missing when IstMengeKorrigiert already reaches or exceeds the
                // target, so nothing is booked.
                if (prozent <= decimal.Zero)
                {
                    return;
                }

                newEntryWE = sollMenge - ratio;
            }
            else
            {
                // With overwrite all recorded feedback is deleted and the full target is booked at
                // prozent 1. Times, Ausschuss and Mehrarbeit are reset here, while Nacharbeit
                // keeps its value.
                BDELöschen();
                newEntryWE = sollMenge;
                RüstzeitIst.Wert = 0;
                IstZeit.Wert = 0;
                IstZeitMaschine.Wert = 0;
                Ausschuss.Wert = 0;
                Mehrarbeit.Wert = 0;
            }

            // The deletion and resets above have already happened when this returns for a position
            // that is not an operation, or whose operation has CanEigen false.
            if (Typ != FAPositionsTyp.Arbeitsgang)
            {
                return;
            }

            ag = new Arbeitsgang(komponentenID);
            if (!ag.CanEigen)
            {
                return;
            }

            // The history entry passes sollMenge as both Soll and Ist.
            HistoryeintragAnlegen(null, null, ArbeitsgangStatus.Zurückgemeldet, newEntryWE, sollMenge, sollMenge,
                1, false);
            // For each resource of the operation's own work, processing time (TPLohn for workers,
            // TPMasch for machines) times MengeAGSoll times prozent is booked when the resource is
            // Bearbeiter, and setup time TS is booked when it is Einrichter. Bookings go through
            // the private ZeitErfassen with bdeEingabe false.
            foreach (EigenleistungRessourcen te in ag.Eigenleistung.Ressourcen)
            {
                if (te.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft)
                {
                    var Ma = new Arbeitskraft(te.Ressource.ID);
                    if (te.Bearbeiter)
                    {
                        ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TPLohn) *
                                     MengeAGSoll * prozent,
                            Ma, null, false, 1, false);
                    }

                    // Worker setup time is booked in full and is not scaled by prozent.
                    if (te.Einrichter)
                    {
                        ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TS), Ma, null, true,
                            1, false);
                    }
                }
                else if (te.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftpool)
                {
                    var Pool = new Lohnpool(te.Ressource.ID);
                    var Members = Pool.MemberList;
                    if (Members.Count == 0)
                    {
                        continue;
                    }

                    Arbeitskraft? Mitarbeiter;
                    // A pool books only one member: the most expensive one when the cost method is
                    // Höchste, the cheapest one otherwise. The pool's member count goes to history
                    // as poolGröße.
                    if (Pool.KostenBerechnungsmethode == PoolKostenBerechnung.Höchste)
                    {
                        Mitarbeiter = (Arbeitskraft)Pool.KostenintensivsteRess;
                    }
                    else
                    {
                        Mitarbeiter = (Arbeitskraft)Pool.GünstigsteRessource;
                    }

                    // Members are scanned for the selected one; if none compares equal, nothing is
                    // booked for this pool.
                    foreach (Arbeitskraft Ma in Members)
                    {
                        if (Mitarbeiter != Ma)
                        {
                            continue;
                        }

                        if (te.Bearbeiter)
                        {
                            ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TPLohn) *
                                         MengeAGSoll * prozent,
                                Ma, null, false, Members.Count, false);
                        }

                        if (te.Einrichter)
                        {
                            ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TS), Ma, null, true,
                                Members.Count, false);
                        }
                    }
                }
                else if (te.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftgruppe)
                {
                    var Grp = new ArbeitskraftGruppe(te.Ressource.ID);
                    var Members = Grp.ArbeitskraftListe;
                    if (Members.Count == 0)
                    {
                        continue;
                    }

                    // A team books the full time for every member, so the group's total is the
                    // time multiplied by the member count; abschließen splits it instead.
                    if (Grp.SpStatus == SpezifikationStatus.Team)
                    {
                        foreach (Arbeitskraft Ma in Members)
                        {
                            if (te.Bearbeiter)
                            {
                                ZeitErfassen(
                                    NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TPLohn) * MengeAGSoll *
                                    prozent, Ma, null, false, Members.Count, false);
                            }

                            if (te.Einrichter)
                            {
                                ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TS), Ma, null,
                                    true, Members.Count, false);
                            }
                        }
                    }
                    else if (Grp.SpStatus == SpezifikationStatus.Gespann)
                    {
                        // A Gespann books the time once, on the first member of the list, while
                        // still passing the member count.
                        if (te.Bearbeiter)
                        {
                            ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TPLohn) *
                                         MengeAGSoll * prozent,
                                (Arbeitskraft)Grp.ArbeitskraftListe[0], null, false, Members.Count, false);
                        }

                        if (te.Einrichter)
                        {
                            ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TS),
                                (Arbeitskraft)Grp.ArbeitskraftListe[0], null, true, Members.Count, false);
                        }
                    }
                }
                else if (te.Ressource.StrukturTyp == StrukturTyp.Maschine)
                {
                    var Mach = new Maschine(te.Ressource.ID);
                    if (te.Bearbeiter)
                    {
                        ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TPMasch) * MengeAGSoll *
                                     prozent,
                            null, Mach, false, 1, false);
                    }

                    if (te.Einrichter)
                    {
                        // Machine setup time is scaled by prozent here, unlike worker and
                        // machine-pool setup times. Without a worker, ZeitErfassen adds it to no
                        // total, so it appears only in history.
                        ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TS) * prozent, null, Mach,
                            true, 1, false);
                    }
                }
                else if (te.Ressource.StrukturTyp == StrukturTyp.Maschinenpool)
                {
                    var Pool = new Maschinenpool(te.Ressource.ID);
                    var Members = Pool.MemberList;
                    if (Members.Count == 0)
                    {
                        continue;
                    }

                    Maschine? Mitarbeiter;
                    if (Pool.KostenBerechnungsmethode == PoolKostenBerechnung.Höchste)
                    {
                        Mitarbeiter = (Maschine)Pool.KostenintensivsteRess;
                    }
                    else
                    {
                        Mitarbeiter = (Maschine)Pool.GünstigsteRessource;
                    }

                    foreach (Maschine Ma in Members)
                    {
                        if (Mitarbeiter != Ma)
                        {
                            continue;
                        }

                        if (te.Bearbeiter)
                        {
                            ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TPMasch) *
                                         MengeAGSoll *
                                         prozent, null, Ma, false, Members.Count, false);
                        }

                        if (te.Einrichter)
                        {
                            ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TS), null, Ma, true,
                                Members.Count, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the given time. For null it returns a new WertEinheit in the unit that
        /// EinheitenTabelle returns for ID 12, so the callers' multiplications by quantity and
        /// share do not run on null.
        /// </summary>
        private WertEinheit NullsafeWerteinheitZeit(WertEinheit we)
        {
            if (we != null)
            {
                return we;
            }

            return new WertEinheit(EinheitenTabelle.GetEinheitByID(12));
        }

        /// <summary>
        /// Books menge as reported and derives resource times like BDEIstSollAbgleich. It skips the
        /// position type and CanEigen checks and does not end machine time recording.
        /// </summary>
        private void abschließen(bool überschrieben, WertEinheit menge)
        {
            // A null or zero quantity books nothing and leaves the recorded feedback untouched.
            if (menge == null || menge.Wert == 0)
            {
                return;
            }

            // Both branches replace rückgem with menge, so the zero start value is never used.
            var rückgem = new WertEinheit(decimal.Zero, menge.AktEinheit);
            var prozent = decimal.One;

            // Overwrite wipes the feedback, resets all time and quantity fields including
            // Nacharbeit, and keeps prozent at 1. Otherwise prozent is menge's share of SollMenge,
            // e.g. 50 of 200 gives 0.25; the division uses the raw values with no unit conversion
            // of menge.
            if (überschrieben)
            {
                BDELöschen();
                rückgem = menge;
                RüstzeitIst.Wert = 0;
                IstZeit.Wert = 0;
                IstZeitMaschine.Wert = 0;
                Ausschuss.Wert = 0;
                Nacharbeit.Wert = 0;
                Mehrarbeit.Wert = 0;
            }
            else
            {
                prozent = menge.Wert / SollMenge.Wert;
                rückgem = menge;
            }

            // History gets menge itself as the Ist value, not a sum with the previous IstMenge.
            HistoryeintragAnlegen(null, null, ArbeitsgangStatus.Zurückgemeldet, rückgem, SollMenge, menge, 1,
                false);
            // The resource loop follows BDEIstSollAbgleich, except for the group handling and that
            // setup times here are never scaled by prozent.
            var ag = new Arbeitsgang(KomponentenID);
            foreach (EigenleistungRessourcen te in ag.Eigenleistung.Ressourcen)
            {
                if (te.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft)
                {
                    var Ma = new Arbeitskraft(te.Ressource.ID);
                    if (te.Bearbeiter)
                    {
                        ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TPLohn) * prozent *
                                     MengeAGSoll, Ma, null, false, 1, false);
                    }

                    if (te.Einrichter)
                    {
                        ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TS), Ma, null, true, 1,
                            false);
                    }
                }
                else if (te.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftpool)
                {
                    var Pool = new Lohnpool(te.Ressource.ID);
                    var Members = Pool.MemberList;
                    if (Members.Count == 0)
                    {
                        continue;
                    }

                    Arbeitskraft? Mitarbeiter;
                    if (Pool.KostenBerechnungsmethode == PoolKostenBerechnung.Höchste)
                    {
                        Mitarbeiter = (Arbeitskraft)Pool.KostenintensivsteRess;
                    }
                    else
                    {
                        Mitarbeiter = (Arbeitskraft)Pool.GünstigsteRessource;
                    }

                    foreach (Arbeitskraft Ma in Members)
                    {
                        if (Mitarbeiter != Ma)
                        {
                            continue;
                        }

                        if (te.Bearbeiter)
                        {
                            // Only the chosen pool member is booked, so it gets the full time.
                            // Group times below are split across the members.
                            ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TPLohn) *
                                         prozent *
                                         MengeAGSoll, Ma, null, false, Members.Count, false);
                        }

                        if (te.Einrichter)
                        {
                            ZeitErfassen(
                                NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TS), Ma,
                                null, true, Members.Count, false);
                        }
                    }
                }
                else if (te.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftgruppe)
                {
                    var Grp = new ArbeitskraftGruppe(te.Ressource.ID);
                    ArrayList? Members = Grp.ArbeitskraftListe;
                    if (Members.Count == 0)
                    {
                        continue;
                    }

                    // Every group member gets an equal share of processing and setup time,
                    // whatever the group's SpStatus. Example: three members get one third each,
                    // and decimal division makes the shares add up to slightly less than the full
                    // time.
                    decimal Anteil = decimal.One;
                    Anteil = decimal.One / Members.Count;

                    foreach (Arbeitskraft Ma in Members)
                    {
                        if (te.Bearbeiter)
                        {
                            ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TPLohn) *
                                         MengeAGSoll *
                                         Anteil * prozent, Ma, null, false, Members.Count, false);
                        }

                        if (te.Einrichter)
                        {
                            ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TS) * Anteil,
                                Ma, null, true, Members.Count, false);
                        }
                    }
                }
                else if (te.Ressource.StrukturTyp == StrukturTyp.Maschine)
                {
                    var Mach = new Maschine(te.Ressource.ID);
                    if (te.Bearbeiter)
                    {
                        ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TPMasch) * MengeAGSoll *
                                     prozent,
                            null, Mach, false, 1, false);
                    }

                    // Machine setup time is booked in full and, without a worker, adds to no Ist
                    // total in ZeitErfassen.
                    if (te.Einrichter)
                    {
                        ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TS), null, Mach, true,
                            1, false);
                    }
                }
                else if (te.Ressource.StrukturTyp == StrukturTyp.Maschinenpool)
                {
                    var Pool = new Maschinenpool(te.Ressource.ID);
                    var Members = Pool.MemberList;
                    if (Members.Count == 0)
                    {
                        continue;
                    }

                    Maschine? Mitarbeiter;
                    if (Pool.KostenBerechnungsmethode == PoolKostenBerechnung.Höchste)
                    {
                        Mitarbeiter = (Maschine)Pool.KostenintensivsteRess;
                    }
                    else
                    {
                        Mitarbeiter = (Maschine)Pool.GünstigsteRessource;
                    }

                    foreach (Maschine Ma in Members)
                    {
                        if (Mitarbeiter != Ma)
                        {
                            continue;
                        }

                        if (te.Bearbeiter)
                        {
                            ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TPMasch) *
                                         MengeAGSoll *
                                         prozent, null, Ma, false, Members.Count, false);
                        }

                        if (te.Einrichter)
                        {
                            ZeitErfassen(NullsafeWerteinheitZeit(ag.Eigenleistung.Zeitobjekt.TS), null, Ma, true,
                                Members.Count, false);
                        }
                    }
                }
            }
        }
    }
