/*
 * Builds and draws one machine row of the planning chart from planned operation assignments
 * (LEFzuordnung) and recorded machine time entries (LEFmaschZeiterfassung). Items sharing a
 * TechPosIndex are grouped into one container per bar, and each container is checked against the
 * current database time to give a bar color, warning messages and a tooltip. A sorted list keyed
 * by TechPosIndex holds the containers, and a second list keeps them in start-time order so they
 * can be packed into as few stacked sub-rows as their time spans allow. When a container's items
 * change, the code recomputes its extent, which also repairs the start order, and then runs the
 * row packing, which shifts vertical pixel coordinates and re-evaluates. The pixel coordinates are
 * stored on the items themselves and are moved in place when the row moves, when it switches
 * between 32 and 64 pixels per sub-row, or when the panel's display mode changes.
 */
using PPS.Ressourcen.Maschinen;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Controls
{
    /// <summary>
    /// Members used here but not declared in this class, such as zeilen, height, istBreit, panel,
    /// BGBrush, übersichtObjekt and disposed, are inherited from ZeichenObjekt.
    /// </summary>
    internal class MaschinenObjekt : ZeichenObjekt, IDisposable
    {
        /// <summary>
        /// Collects the assignments and time records that share one TechPosIndex into a single bar.
        /// It caches the group's overall start, end and horizontal pixel extent, and it holds the
        /// result of the latest evaluation: color, tooltip and messages.
        /// </summary>
        private class BalkenObjektContainer
        {
            #region Felder
            public List<Datenklassen.LEFzuordnung> zuordnungen = new List<Datenklassen.LEFzuordnung>(2);
            public List<Datenklassen.LEFmaschZeiterfassung> maschZeiterfassungen = new List<Datenklassen.LEFmaschZeiterfassung>(10);
            public List<Datenklassen.LEFagMeldung> meldungen = new List<Datenklassen.LEFagMeldung>();
            /// <summary>
            /// Both stay MinValue until AktualisiereStartUndEndeZeit runs, and startZeitUTC goes
            /// back to MinValue when the container becomes empty; the collection's start-order list
            /// is sorted on startZeitUTC.
            /// </summary>
            public DateTime startZeitUTC = System.DateTime.MinValue;
            public DateTime endeZeitUTC = System.DateTime.MinValue;
            /// <summary>
            /// These are taken from the item with the earliest start and the item with the latest
            /// end, so they span the whole group and are used to hit-test the container as one
            /// unit.
            /// </summary>
            public int DrawCoordLeft;
            public int DrawCoordRight;
            /// <summary>
            /// Zero-based sub-row inside the machine row. Only SetDrawLevel changes it, and that
            /// method also moves the items' vertical coordinates so they stay consistent.
            /// </summary>
            int drawLevel;
            /// <summary>
            /// Written only on the path of WerteAus that has assignments, so it stays zero for
            /// containers that hold only time records.
            /// </summary>
            uint DauerInSekundenIst = 0;
            uint DauerInSekundenSoll = 0;
            /// <summary>
            /// Passed to every time-record bar of this container when drawing. WerteAus resets it
            /// to green and can raise it to yellow, orange or red.
            /// </summary>
            public Color farbeZeiterfassung = LeitstandEF.Grün;
            public string ToolTip = "";
            /// <summary>
            /// Cached order and article texts for tooltips of containers that hold only time
            /// records. They are loaded once, on the first tooltip request, while faVolleNummer is
            /// still empty.
            /// </summary>
            private string faVolleNummer = "";
            private string fapPosNum = "";
            private string artNum = "";
            private string artBez = "";
            #endregion

            public int DrawLevel
            {
                get { return drawLevel; }
            }

            /// <summary>
            /// Moves every item to sub-row newDrawLevel by shifting its top and bottom by the level
            /// difference times the sub-row height. Example: wide mode, level 0 to level 2 gives a
            /// shift of (2 − 0) × 64 = +128 pixels. Items already on the target level are left
            /// alone, so repeated calls are harmless.
            /// </summary>
            public void SetDrawLevel(int newDrawLevel, bool istBreit)
            {
                foreach (Datenklassen.LEFzuordnung lefz in zuordnungen)
                {
                    if (lefz.DrawLevel != newDrawLevel)
                    {
                        lefz.DrawCoordTop += (newDrawLevel - lefz.DrawLevel) * (istBreit ? 64 : 32);
                        lefz.DrawCoordBottom += (newDrawLevel - lefz.DrawLevel) * (istBreit ? 64 : 32);
                        lefz.DrawLevel = newDrawLevel;
                    }
                }
                foreach (Datenklassen.LEFmaschZeiterfassung lefmz in maschZeiterfassungen)
                {
                    if (lefmz.DrawLevel != newDrawLevel)
                    {
                        lefmz.DrawCoordTop += (newDrawLevel - lefmz.DrawLevel) * (istBreit ? 64 : 32);
                        lefmz.DrawCoordBottom += (newDrawLevel - lefmz.DrawLevel) * (istBreit ? 64 : 32);
                        lefmz.DrawLevel = newDrawLevel;
                    }
                }
                this.drawLevel = newDrawLevel;
            }

            /// <summary>
            /// Recomputes color, messages and, when setToolTip is set, the tooltip from the
            /// container's items, comparing planned minutes with recorded seconds as of nowUTC. A
            /// container with neither kind of item stays green, with no messages and an empty
            /// tooltip. One with only time records returns early after the tooltip. One with
            /// assignments goes through structure checks, lateness checks and a forecast of whether
            /// the planned end can be kept.
            /// </summary>
            public void WerteAus(DateTime nowUTC, int lefMaschineID, bool setToolTip)
            {
                this.farbeZeiterfassung = LeitstandEF.Grün;
                this.ToolTip = "";
                // Messages are rebuilt on every call, so the machine's Meldungen reflect only the
                // most recent evaluation of each container.
                this.meldungen.Clear();

                // Istzeit
                uint DauerInSekundenIst = 0;
                bool läuftNoch = false;
                DateTime minAgZeiterfassungStartUTC = System.DateTime.MinValue;
                DateTime maxAgZeiterfassungsZeitPosUTC = System.DateTime.MaxValue;

                // Case of time records with no planned assignment. Only the tooltip is built here,
                // and the color stays green.
                if (this.zuordnungen.Count == 0 && this.maschZeiterfassungen.Count > 0)    // aber Zeiterfassungen vorhanden
                {
                    // Verschnitt, RA
                    if (setToolTip)
                    {
                        foreach (Datenklassen.LEFmaschZeiterfassung lefmz in this.maschZeiterfassungen)
                        {
                            DauerInSekundenIst += lefmz.SekundenVor(nowUTC, true);
                            if (lefmz.Läuft)
                            {
                                läuftNoch = true;
                            }
                            // Going by the comparisons, this variable ends up holding the latest
                            // record end and the next one the earliest record start. The tooltip
                            // prints them as earliest start − latest end.
                            if (minAgZeiterfassungStartUTC < lefmz.EndeZeitUTC)
                            {
                                minAgZeiterfassungStartUTC = lefmz.EndeZeitUTC;
                            }
                            if (maxAgZeiterfassungsZeitPosUTC > lefmz.StartZeitUTC)
                            {
                                maxAgZeiterfassungsZeitPosUTC = lefmz.StartZeitUTC;
                            }
                        }
                        // The designation is looked up through the first record's FapAgID and
                        // stored in the private fields, so later tooltips skip the lookup.
                        if (faVolleNummer == "")
                        {
                            Datenklassen.LEFmaschZeiterfassung.LadeFAbezeichnung(maschZeiterfassungen[0].FapAgID, out faVolleNummer, out fapPosNum, out artNum, out artBez);
                        }
                        // ToolTipp setzen
                        this.ToolTip = faVolleNummer + " (" + Sprachtools.Translate("Fertigungsauftrag") + ") "
                                    + artNum + " - " + artBez + " , Pos. " + fapPosNum + "\r\n\r\n"
                                    + Sprachtools.Translate("Istzeit") + ": " + maxAgZeiterfassungsZeitPosUTC.ToLocalTime().ToString()
                                    + " - " + minAgZeiterfassungStartUTC.ToLocalTime().ToString() + " (" + WertEinheit.Time2String((uint)DauerInSekundenIst, 14) + ")";
                    }
                    return;
                }

                // Planzeit
                uint geplanteDauerSek1 = 0;
                // All five sums are in seconds, since each term below is minutes × 60.
                // nettoMinuten also holds seconds despite its name. Sek1 covers the gross time
                // elapsed up to now, Sek0 the total gross time, erfassteDauerSek the total net
                // time, nettoMinuten the net time elapsed up to now, and BeiRate100 the net time
                // taken from the operation data.
                uint geplanteDauerSek0 = 0;
                uint erfassteDauerSek = 0;
                uint geplanteDauerSek1BeiRate100 = 0;
                uint nettoMinuten = 0;        // Summe aller AGs
                // Each extreme starts at the opposite end of the DateTime range, so after the loop
                // an untouched value shows that no item of that kind was found. For example,
                // maxAgBearbeitungEndeZeitUTC still equal to MinValue means there is no setup
                // assignment.
                DateTime maxAgEndeZeitUTC = System.DateTime.MinValue;
                DateTime minAgStartZeitUTC = System.DateTime.MaxValue;
                DateTime minAgBearbeitungsBeginnZeitUTC = System.DateTime.MaxValue;
                DateTime maxAgBearbeitungEndeZeitUTC = System.DateTime.MinValue;

                if (this.zuordnungen.Count > 0)
                {
                    Datenklassen.LEFzuordnung lefz_erster = this.zuordnungen[0];

                    // Fremdleistung auf Maschine gelegt
                    if (!lefz_erster.IsEigenleistung)
                    {
                        // Priority 2 is used when the first assignment belongs to an order
                        // (Auftrag), otherwise 1. Only the first assignment is checked, and it
                        // stands for the whole container.
                        this.meldungen.Add(new Datenklassen.LEFagMeldung(LEFagMeldungTyp.FL_MASCHINE, LEFfehlermeldungenTyp.PLANUNG_ELFL, (LEFfehlermeldungenPriorität)(lefz_erster.FertigungsauftragTyp == FertigungsauftragTyp.Auftrag ? 2 : 1),
                                                                            lefz_erster, Sprachtools.Translate("Arbeitsgang in Fremdleistung ist Maschine zugeordnet."), lefz_erster.RefBez + " - " + lefz_erster.BezeichnungArbeitsgang));
                    }
                    // An assignment for work done outside the company on a machine gets only that
                    // one message: no time sums, no lateness checks and no tooltip.
                    if (!lefz_erster.IsEigenleistung)
                    {
                        return;
                    }
                    foreach (Datenklassen.LEFzuordnung lefz in this.zuordnungen)
                    {
                        if (maxAgEndeZeitUTC < lefz.EndeZeitUTC)
                        {
                            maxAgEndeZeitUTC = lefz.EndeZeitUTC;
                        }
                        if (lefz.BearbTyp == Einplanung.Datenklassen.Bearbeitungstyp.Rüst && maxAgBearbeitungEndeZeitUTC < lefz.EndeZeitUTC)
                        {
                            maxAgBearbeitungEndeZeitUTC = lefz.EndeZeitUTC;
                        }
                        if (minAgStartZeitUTC > lefz.StartZeitUTC)
                        {
                            minAgStartZeitUTC = lefz.StartZeitUTC;
                        }
                        if (lefz.BearbTyp == Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf && minAgBearbeitungsBeginnZeitUTC > lefz.StartZeitUTC)
                        {
                            minAgBearbeitungsBeginnZeitUTC = lefz.StartZeitUTC;
                        }
                    }
                    // Setup checks run only if a setup assignment exists. Example: setup ends at
                    // 10:00 and processing starts at 09:30, so 09:30 < 10:00 and the warning is
                    // added. With no processing assignment at all, the other warning is added
                    // instead.
                    if (maxAgBearbeitungEndeZeitUTC != System.DateTime.MinValue)
                    {
                        if (minAgBearbeitungsBeginnZeitUTC == System.DateTime.MaxValue)
                        {
                            this.meldungen.Add(new Datenklassen.LEFagMeldung(LEFagMeldungTyp.RÜSTZEIT, LEFfehlermeldungenTyp.PLANUNG_REIHENFOLGE, LEFfehlermeldungenPriorität.WARNUNG,
                                                                            this.zuordnungen[0], Sprachtools.Translate("Rüstzeit ohne Bearbeitungszeit."), this.zuordnungen[0].RefBez + " - " + this.zuordnungen[0].BezeichnungArbeitsgang));
                        }
                        else if (minAgBearbeitungsBeginnZeitUTC < maxAgBearbeitungEndeZeitUTC)
                        {
                            this.meldungen.Add(new Datenklassen.LEFagMeldung(LEFagMeldungTyp.RÜSTZEIT, LEFfehlermeldungenTyp.PLANUNG_REIHENFOLGE, LEFfehlermeldungenPriorität.WARNUNG,
                                                                            this.zuordnungen[0], Sprachtools.Translate("Rüstzeit vor Bearbeitungszeit."), this.zuordnungen[0].RefBez + " - " + this.zuordnungen[0].BezeichnungArbeitsgang));
                        }
                    }
                    // Containers whose type is Angebot end after the structure checks, so they get
                    // no lateness messages and keep an empty tooltip.
                    if (lefz_erster.FertigungsauftragTyp == FertigungsauftragTyp.Angebot)
                    {
                        return;
                    }
                    foreach (Datenklassen.LEFzuordnung lefz in this.zuordnungen)
                    {
                        // Math.Max clamps negative minute values to zero before the cast to uint,
                        // so an item whose values come out negative adds nothing to the sums.
                        geplanteDauerSek1 += (uint)(60 * Math.Max(0, lefz.BruttoMinutenVor(nowUTC)));
                        nettoMinuten += (uint)(60 * Math.Max(0, lefz.NettoMinutenVor(nowUTC)));
                        geplanteDauerSek0 += (uint)(60 * Math.Max(0, lefz.BruttoMinuten));
                        erfassteDauerSek += (uint)(60 * Math.Max(0, lefz.NettoMinuten));
                        geplanteDauerSek1BeiRate100 += (uint)(60 * Math.Max(0, lefz.NettoMinutenLautAG));
                    }
                    // Same collection of recorded seconds, running flag and time extremes as in
                    // the records-only case.
                    foreach (Datenklassen.LEFmaschZeiterfassung lefmz in this.maschZeiterfassungen)
                    {
                        DauerInSekundenIst += lefmz.SekundenVor(nowUTC, true);
                        if (lefmz.Läuft)
                        {
                            läuftNoch = true;
                        }
                        if (minAgZeiterfassungStartUTC < lefmz.EndeZeitUTC)
                        {
                            minAgZeiterfassungStartUTC = lefmz.EndeZeitUTC;
                        }
                        if (maxAgZeiterfassungsZeitPosUTC > lefmz.StartZeitUTC)
                        {
                            maxAgZeiterfassungsZeitPosUTC = lefmz.StartZeitUTC;
                        }
                    }
                    this.DauerInSekundenIst = DauerInSekundenIst;
                    DauerInSekundenSoll = geplanteDauerSek0;

                    // With no time records, the bar is red even if the planned start is still in
                    // the future. The 'not yet begun' warning is added only once the planned start
                    // has passed and recording is not closed.
                    if (this.maschZeiterfassungen.Count == 0)
                    {
                        if (minAgStartZeitUTC < nowUTC && !lefz_erster.ZeiterfassungAbgeschlossen)
                        {
                            this.meldungen.Add(new Datenklassen.LEFagMeldung(LEFagMeldungTyp.NOCH_NICHT_BEGONNEN, LEFfehlermeldungenTyp.TERMINE_VERSPÄTET, LEFfehlermeldungenPriorität.WARNUNG,
                                                                            this.zuordnungen[0], Sprachtools.Translate("Arbeitsgang noch nicht begonnen."), this.zuordnungen[0].RefBez + " - " + this.zuordnungen[0].BezeichnungArbeitsgang));
                        }
                        this.farbeZeiterfassung = LeitstandEF.Rot;
                    }
                    else
                    {
                        // The earliest recorded start is compared with the earliest planned start.
                        // A late start turns the bar yellow only while recording is still open,
                        // but a later check below can still set red.
                        if (maxAgZeiterfassungsZeitPosUTC > minAgStartZeitUTC)
                        {
                            this.meldungen.Add(new Datenklassen.LEFagMeldung(LEFagMeldungTyp.VERSPÄTET_BEGONNEN, LEFfehlermeldungenTyp.TERMINE_VERSPÄTET, LEFfehlermeldungenPriorität.WARNUNG,
                                                                            this.zuordnungen[0], Sprachtools.Translate("Arbeitsgang verspätet begonnen."), this.zuordnungen[0].RefBez + " - " + this.zuordnungen[0].BezeichnungArbeitsgang));
                            if (!lefz_erster.ZeiterfassungAbgeschlossen)
                            {
                                this.farbeZeiterfassung = LeitstandEF.Gelb;
                            }
                        }
                        // The latest recorded end is compared with the latest planned end. The
                        // running flag picks the 'still not finished' text over 'finished late'.
                        // Red is set in both cases and overrides the yellow from the late start.
                        if (minAgZeiterfassungStartUTC > maxAgEndeZeitUTC)
                        {
                            if (läuftNoch)
                            {
                                this.meldungen.Add(new Datenklassen.LEFagMeldung(LEFagMeldungTyp.VERSPÄTET_NOCH_NICHT_BEENDET, LEFfehlermeldungenTyp.TERMINE_VERSPÄTET, LEFfehlermeldungenPriorität.WARNUNG,
                                                                                this.zuordnungen[0], Sprachtools.Translate("Arbeitsgang verspätet, noch nicht beendet."), this.zuordnungen[0].RefBez + " - " + this.zuordnungen[0].BezeichnungArbeitsgang));
                            }
                            else
                            {
                                this.meldungen.Add(new Datenklassen.LEFagMeldung(LEFagMeldungTyp.VERSPÄTET_BEENDET, LEFfehlermeldungenTyp.TERMINE_VERSPÄTET, LEFfehlermeldungenPriorität.WARNUNG,
                                                                                this.zuordnungen[0], Sprachtools.Translate("Arbeitsgang verspätet beendet."), this.zuordnungen[0].RefBez + " - " + this.zuordnungen[0].BezeichnungArbeitsgang));
                            }
                            this.farbeZeiterfassung = LeitstandEF.Rot;
                        }
                    }
                    // Gross seconds still planned after now. Example: 3600 planned in total, 1200
                    // already elapsed, gives 2400.
                    uint zeitDifferenz = Math.Max(0u, geplanteDauerSek0 - geplanteDauerSek1);
                    // Net seconds still planned after now, that is the total net time minus the
                    // net time elapsed up to now.
                    uint zeitDifferenzNetto = Math.Max(0u, erfassteDauerSek - nettoMinuten);
                    double voraussichtlicheZeit = 0;
                    // Forecast when gross time has already elapsed. The net-to-gross ratio of the
                    // elapsed plan is applied to the recorded seconds. Example: 600 net / 1200
                    // gross = 0.5, 800 recorded × 0.5 = 400 net done, 1800 net total − 400 = 1400
                    // still needed. Since 1400 > 2400 is false and 1400 > 1800 − 600 = 1200 is
                    // true, the yellow warning about the planned load is added.
                    if (geplanteDauerSek1 > 0)
                    {
                        double ausschussProzent = nettoMinuten / (double)geplanteDauerSek1;
                        double erwarteteIstzeitNetto = DauerInSekundenIst * ausschussProzent;
                        voraussichtlicheZeit = (erfassteDauerSek - erwarteteIstzeitNetto);
                        if (!lefz_erster.ZeiterfassungAbgeschlossen)
                        {
                            if (voraussichtlicheZeit > zeitDifferenz && !lefz_erster.ZeiterfassungAbgeschlossen)
                            {
                                // Red when the total net time exceeds the recorded seconds plus
                                // the remaining gross time. Otherwise orange: the end date is only
                                // probably at risk.
                                if (erfassteDauerSek > (double)DauerInSekundenIst + zeitDifferenz)
                                {
                                    this.meldungen.Add(new Datenklassen.LEFagMeldung(LEFagMeldungTyp.NETTOZEIT, LEFfehlermeldungenTyp.TERMINE_LIEFERDATUM, LEFfehlermeldungenPriorität.KRITISCH,
                                                                                        this.zuordnungen[0], Sprachtools.Translate("Endetermin von Arbeitsgang nicht haltbar"), this.zuordnungen[0].RefBez + " - " + this.zuordnungen[0].BezeichnungArbeitsgang));
                                    this.farbeZeiterfassung = LeitstandEF.Rot;
                                }
                                else
                                {
                                    this.meldungen.Add(new Datenklassen.LEFagMeldung(LEFagMeldungTyp.NETTOZEIT, LEFfehlermeldungenTyp.TERMINE_LIEFERDATUM, LEFfehlermeldungenPriorität.KRITISCH,
                                                                                       this.zuordnungen[0], Sprachtools.Translate("Endetermin von Arbeitsgang wahrscheinlich nicht haltbar"), this.zuordnungen[0].RefBez + " - " + this.zuordnungen[0].BezeichnungArbeitsgang));
                                    this.farbeZeiterfassung = LeitstandEF.Orange;
                                }
                            }
                            else if (voraussichtlicheZeit > zeitDifferenzNetto && !lefz_erster.ZeiterfassungAbgeschlossen)
                            {
                                // Lower level: the remaining planned gross time still covers the
                                // forecast, but the remaining net time at the planned rate does
                                // not.
                                this.meldungen.Add(new Datenklassen.LEFagMeldung(LEFagMeldungTyp.NETTOZEIT_MIT_RATE, LEFfehlermeldungenTyp.TERMINE_LIEFERDATUM, LEFfehlermeldungenPriorität.WARNUNG,
                                                                                    this.zuordnungen[0], Sprachtools.Translate("Endetermin von Arbeitsgang mit geplanter Auslastung nicht haltbar"), this.zuordnungen[0].RefBez + " - " + this.zuordnungen[0].BezeichnungArbeitsgang));
                                this.farbeZeiterfassung = LeitstandEF.Gelb;
                            }
                        }
                    }
                    else if (geplanteDauerSek0 > 0)
                    {
                        // Nothing gross has elapsed yet but gross time is planned. Here the
                        // forecast uses the overall net-to-gross ratio, and it feeds only the
                        // tooltip percentage, with no message.
                        double ausschussProzent = erfassteDauerSek / (double)geplanteDauerSek0;
                        double erwarteteIstzeitNetto = DauerInSekundenIst * ausschussProzent;
                        voraussichtlicheZeit = geplanteDauerSek1BeiRate100 - erwarteteIstzeitNetto;
                    }
                    // The tooltip is built from the first assignment only, plus the sums gathered
                    // above.
                    if (setToolTip)
                    {
                        this.ToolTip = lefz_erster.RefBez + " (";
                        // A FapAgID of zero labels the tooltip as an offer (Angebot), whatever the
                        // order type.
                        if (lefz_erster.FapAgID == 0)
                        {
                            this.ToolTip += Sprachtools.Translate("Angebot");
                        }
                        else
                        {
                            if (lefz_erster.FertigungsauftragTyp == FertigungsauftragTyp.Angebot)
                            {
                                this.ToolTip += Sprachtools.Translate("Fertigungsangebot");
                            }
                            else
                            {
                                this.ToolTip += Sprachtools.Translate("Fertigungsauftrag");
                            }
                        }
                        this.ToolTip += ") " + lefz_erster.ArtikelNummer + " - " + lefz_erster.ArtikelBezeichnung + "\r\n";
                        this.ToolTip += Sprachtools.Translate("Pos.") + " " + lefz_erster.PositionAGinFA + " " + lefz_erster.BezeichnungArbeitsgang + " (" + lefz_erster.BearbTypToString.ToString() + ")";
                        if (geplanteDauerSek0 > 0)
                        {
                            // Share of the gross plan elapsed, using integer division. Example:
                            // 1200 of 3600 seconds gives 33.
                            int prozent = (int)(100 * geplanteDauerSek1) / (int)geplanteDauerSek0;
                            this.ToolTip += "\r\n\r\n" + Sprachtools.Translate("Planzeit") + "\r\n" + minAgStartZeitUTC.ToLocalTime().ToString() + " - " + maxAgEndeZeitUTC.ToLocalTime().ToString()
                                         + "\r\n" + Sprachtools.Translate("Zeit Brutto") + ": " + WertEinheit.Time2String((uint)geplanteDauerSek0, 14) + " (" + prozent.ToString() + "%)"
                                         + "\r\n" + Sprachtools.Translate("Zeit Netto") + ": " + WertEinheit.Time2String((uint)erfassteDauerSek, 14);
                            if (erfassteDauerSek > 0)
                            {
                                // Share of the net plan elapsed, shown only when net time is
                                // planned, which also avoids dividing by zero.
                                prozent = (int)(100 * nettoMinuten) / (int)erfassteDauerSek;
                                this.ToolTip += " (" + prozent.ToString() + "%)";
                            }
                            this.ToolTip += "\r\n\r\n" + Sprachtools.Translate("Istzeiten") + "\r\n";
                            // The recorded time range is printed only when some seconds were
                            // recorded, and '(läuft)' is added while a record is still running.
                            if (DauerInSekundenIst > 0)
                            {
                                this.ToolTip += maxAgZeiterfassungsZeitPosUTC.ToLocalTime().ToString() + " - " + minAgZeiterfassungStartUTC.ToLocalTime().ToString();
                                if (läuftNoch)
                                {
                                    this.ToolTip += " (" + Sprachtools.Translate("läuft") + ")";
                                }
                                this.ToolTip += "\r\n";
                            }
                            this.ToolTip += Sprachtools.Translate("Summe") + ": " + WertEinheit.Time2String((uint)DauerInSekundenIst, 14);
                            // Closed recording is shown as 100% with no forecast, whatever the
                            // sums are.
                            if (lefz_erster.ZeiterfassungAbgeschlossen)
                            {
                                this.ToolTip += " (100%)\r\n" + Sprachtools.Translate("Arbeitsgang ist abgeschlossen.");
                            }
                            else
                            {
                                if (DauerInSekundenIst > 0 && erfassteDauerSek > 0)
                                {
                                    if (voraussichtlicheZeit > 0 && geplanteDauerSek1BeiRate100 > 0)
                                    {
                                        // Forecast progress is 100 minus the share of the
                                        // operation's net time still needed. Example: 1400 still
                                        // needed out of 2000 gives 100 − 70 = 30%.
                                        prozent = (int)(100 - ((100 * voraussichtlicheZeit) / geplanteDauerSek1BeiRate100));
                                        this.ToolTip += " (" + prozent.ToString() + "% " + Sprachtools.Translate("progn.") + ")";
                                    }
                                    else
                                    {
                                        this.ToolTip += " (100%";
                                        if (läuftNoch)
                                        {
                                            this.ToolTip += " " + Sprachtools.Translate("progn.") + ")";
                                        }
                                        else
                                        {
                                            this.ToolTip += ")";
                                        }
                                    }
                                }
                                else
                                {
                                    // With no recorded seconds or no net plan, progress is shown
                                    // as 0%.
                                    this.ToolTip += " (0%)";
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Aktualisiert startZeitUTC und endeZeitUTC und setzt Drawcoords neu
            /// </summary>
            public bool AktualisiereStartUndEndeZeit(BalkenObjektContainerCollection itsCollection)
            {
                // The old start is kept so that the collection is asked to reorder only when the
                // start really moves. Passing null, as the constructor does, skips reordering
                // altogether.
                DateTime vormals = startZeitUTC;
                endeZeitUTC = DateTime.MinValue;
                DrawCoordLeft = 0;
                DrawCoordRight = 0;
                // An empty container gets MinValue as start and end, zero pixel extent and returns
                // false.
                if (zuordnungen.Count == 0 && maschZeiterfassungen.Count == 0)
                {
                    startZeitUTC = DateTime.MinValue;
                    if (itsCollection != null && vormals != startZeitUTC)
                    {
                        itsCollection.AktualisiereStartZeitSortierung();
                    }
                    return false;
                }
                else
                {
                    startZeitUTC = DateTime.MaxValue;
                    // Strict comparisons keep the first item reaching an extreme, and assignments
                    // are scanned before time records, so on an equal start the assignment's left
                    // edge is kept.
                    foreach (Datenklassen.LEFzuordnung lefz in zuordnungen)
                    {
                        if (startZeitUTC > lefz.StartZeitUTC)
                        {
                            startZeitUTC = lefz.StartZeitUTC;
                            DrawCoordLeft = lefz.DrawCoordLeft;
                        }
                        if (endeZeitUTC < lefz.EndeZeitUTC)
                        {
                            endeZeitUTC = lefz.EndeZeitUTC;
                            DrawCoordRight = lefz.DrawCoordRight;
                        }
                    }
                    foreach (Datenklassen.LEFmaschZeiterfassung lefmz in maschZeiterfassungen)
                    {
                        if (startZeitUTC > lefmz.StartZeitUTC)
                        {
                            startZeitUTC = lefmz.StartZeitUTC;
                            DrawCoordLeft = lefmz.DrawCoordLeft;
                        }
                        if (endeZeitUTC < lefmz.EndeZeitUTC)
                        {
                            endeZeitUTC = lefmz.EndeZeitUTC;
                            DrawCoordRight = lefmz.DrawCoordRight;
                        }
                    }
                    if (itsCollection != null && vormals != startZeitUTC)
                    {
                        itsCollection.AktualisiereStartZeitSortierung();
                    }
                    return true;
                }
            }

            /// <summary>
            /// True once the last item has been removed; Remove uses this to drop the container
            /// from the collection.
            /// </summary>
            public bool IsEmpty
            {
                get { return zuordnungen.Count == 0 && maschZeiterfassungen.Count == 0; }
            }

            /// <summary>
            /// Start- und Endezeiten werden zum Vergleich herangezogen
            /// </summary>
            public bool KollidiertMit(BalkenObjektContainer boc)
            {
                // Overlap test on half-open spans [start, end). Example: A 08–10 and B 10–12. The
                // first test fails because 10 <= 08 is false, and the second fails because 10 > 10
                // is false, so spans that only touch do not collide.
                return (boc.endeZeitUTC > startZeitUTC && boc.startZeitUTC <= startZeitUTC)
                        || (startZeitUTC <= boc.startZeitUTC && endeZeitUTC > boc.startZeitUTC);
            }
        }

        /// <summary>
        /// Containers keyed by TechPosIndex in the inherited SortedList order, plus a second list
        /// that keeps the same containers in ascending startZeitUTC order for row packing. Add,
        /// Clear and Remove hide the base members with new rather than overriding them, so the two
        /// lists stay in step only when these are called through a BalkenObjektContainerCollection
        /// reference.
        /// </summary>
        private class BalkenObjektContainerCollection : SortedList<long, BalkenObjektContainer>
        {
            /// <summary>
            /// Same containers as the sorted list, ordered by startZeitUTC.
            /// AktualisiereStartZeitSortierung repairs it after a container's start changes.
            /// </summary>
            private List<BalkenObjektContainer> datumSortierteListe = new List<BalkenObjektContainer>();

            /// <summary>
            /// Merges the two input lists by StartZeitUTC, in the order they are given, and puts
            /// each item into the container of its TechPosIndex, creating the container when its
            /// first item appears. Containers are therefore appended to the date list in the order
            /// of their first item. Two empty lists leave the collection empty.
            /// </summary>
            public BalkenObjektContainerCollection(List<Datenklassen.LEFzuordnung> zuordnungenSortiert, List<Datenklassen.LEFmaschZeiterfassung> zeiterfassungenSortiert)
            {
                if (zuordnungenSortiert.Count == 0 && zeiterfassungenSortiert.Count == 0)
                {
                    return;
                }
                int i_z = 0; int i_zfz = 0;
                while (i_z < zuordnungenSortiert.Count || i_zfz < zeiterfassungenSortiert.Count)
                {
                    bool zuordnung;
                    if (zuordnungenSortiert.Count == i_z)
                    {
                        zuordnung = false;
                    }
                    else if (zeiterfassungenSortiert.Count == i_zfz)
                    {
                        zuordnung = true;
                    }
                    else
                    {
                        // On equal start times the assignment is taken before the time record.
                        zuordnung = zuordnungenSortiert[i_z].StartZeitUTC <= zeiterfassungenSortiert[i_zfz].StartZeitUTC;
                    }
                    if (zuordnung)
                    {
                        Datenklassen.LEFzuordnung lefz = zuordnungenSortiert[i_z];
                        BalkenObjektContainer boc;
                        // base.Add is used here instead of the hiding Add, because the container
                        // is appended to the date list directly on the next line.
                        if (!this.TryGetValue(lefz.TechPosIndex, out boc))
                        {
                            boc = new BalkenObjektContainer();
                            boc.zuordnungen.Add(lefz);
                            base.Add(lefz.TechPosIndex, boc);
                            datumSortierteListe.Add(boc);
                            // The extent computed here covers only the first item. The loop after
                            // the merge computes it again once all items are in.
                            boc.AktualisiereStartUndEndeZeit(null);
                        }
                        else if (!boc.zuordnungen.Contains(lefz))
                        {
                            boc.zuordnungen.Add(lefz);
                        }
                        i_z++;
                    }
                    else
                    {
                        Datenklassen.LEFmaschZeiterfassung zfz = zeiterfassungenSortiert[i_zfz];
                        BalkenObjektContainer boc;
                        if (!this.TryGetValue(zfz.TechPosIndex, out boc))
                        {
                            boc = new BalkenObjektContainer();
                            boc.maschZeiterfassungen.Add(zfz);
                            base.Add(zfz.TechPosIndex, boc);
                            datumSortierteListe.Add(boc);
                            boc.AktualisiereStartUndEndeZeit(null);
                        }
                        else if (!boc.maschZeiterfassungen.Contains(zfz))
                        {
                            boc.maschZeiterfassungen.Add(zfz);
                        }
                        i_zfz++;
                    }
                }
                foreach (BalkenObjektContainer boc in this.Values)
                {
                    boc.AktualisiereStartUndEndeZeit(null);
                }
            }

            /// <summary>
            /// Inserts after the last container whose start is not later, so equal starts keep
            /// insertion order. Example: starts [8, 9, 11] and a new 10 stops at index 2, giving
            /// [8, 9, 10, 11]. A new container whose start is still MinValue lands at the front.
            /// </summary>
            public new void Add(long key, BalkenObjektContainer value)
            {
                base.Add(key, value);
                int i_vor = datumSortierteListe.Count;
                while (i_vor > 0 && datumSortierteListe[i_vor - 1].startZeitUTC > value.startZeitUTC)
                {
                    i_vor--;
                }
                datumSortierteListe.Insert(i_vor, value);
            }

            public new void Clear()
            {
                base.Clear();
                datumSortierteListe.Clear();
            }
            /// <summary>
            /// The container is taken out of the date list before the keyed removal, while it can
            /// still be found by key.
            /// </summary>
            public new bool Remove(long key)
            {
                BalkenObjektContainer boc;
                if (this.TryGetValue(key, out boc))
                {
                    datumSortierteListe.Remove(boc);
                }
                return base.Remove(key);
            }
            public new void RemoveAt(int index)
            {
                // Damit wird nichts anderes gelöscht
            }

            /// <summary>
            /// Returns a separate array, so callers can loop over it while the date list is
            /// changed.
            /// </summary>
            public BalkenObjektContainer[] GetStartZeitSortiertesArray()
            {
                BalkenObjektContainer[] containers = new BalkenObjektContainer[datumSortierteListe.Count];
                for (int i = 0; i < datumSortierteListe.Count; i++)
                {
                    containers[i] = datumSortierteListe[i];
                }
                return containers;
            }

            /// <summary>
            /// Repairs the date list after one container's start changed. The first pass finds the
            /// first descent and moves that container to just before the first container with a
            /// later start. Example: [1, 5, 3, 7] gives von = 1 and bis = 3; removing index 1 and
            /// inserting at 2 yields [1, 3, 5, 7].
            /// </summary>
            public void AktualisiereStartZeitSortierung()
            {
                int von = -1;
                int bis = datumSortierteListe.Count;
                for (int i = 0; i < datumSortierteListe.Count - 1; i++)
                {
                    if (datumSortierteListe[i].startZeitUTC > datumSortierteListe[i + 1].startZeitUTC)
                    {
                        von = i;
                        for (int j = von + 1; j < datumSortierteListe.Count; j++)
                        {
                            if (datumSortierteListe[von].startZeitUTC < datumSortierteListe[j].startZeitUTC)
                            {
                                bis = j;
                                break;
                            }
                        }
                        BalkenObjektContainer boc = datumSortierteListe[von];
                        datumSortierteListe.RemoveAt(von);
                        datumSortierteListe.Insert(bis - 1, boc);
                        break;
                    }
                }
                // The second pass walks backwards from the end. Each container that starts before
                // its predecessor is moved just after the nearest earlier container with a smaller
                // start, or to the front if there is none, which handles a start that moved
                // earlier.
                von = 0;
                bis = datumSortierteListe.Count;
                for (int i = datumSortierteListe.Count - 1; i > 0; i--)
                {
                    if (datumSortierteListe[i].startZeitUTC < datumSortierteListe[i - 1].startZeitUTC)
                    {
                        bis = i;
                        for (int j = bis - 1; j >= 0; j--)
                        {
                            if (datumSortierteListe[bis].startZeitUTC > datumSortierteListe[j].startZeitUTC)
                            {
                                von = j + 1;
                                break;
                            }
                        }
                        BalkenObjektContainer boc = datumSortierteListe[bis];
                        datumSortierteListe.RemoveAt(bis);
                        datumSortierteListe.Insert(von, boc);
                    }
                }
            }
        }

        #region Felder
        /// <summary>
        /// Cleared by ZeilenzahlFestlegen when the row count changes, which forces GetHeight to
        /// recompute.
        /// </summary>
        bool höheErmittelt = false;
        int locationY = 0;
        /// <summary>
        /// Makes the first Draw compute horizontal coordinates even if the display mode has not
        /// changed.
        /// </summary>
        bool firstDraw = true;
        Font textFont;
        SolidBrush textBrush;
        StringFormat stringFormat;
        Datenklassen.LEFmaschine lefMaschine;
        /// <summary>
        /// Display mode of the panel seen at the last Draw. A difference triggers a recompute of
        /// every horizontal coordinate.
        /// </summary>
        Anzeigemodus.Art anzeigemodus;
        BalkenObjektContainerCollection balkenObjekte;
        #endregion

        /// <summary>
        /// Starts with one sub-row and zero height. panel must be assigned before the
        /// SetInitialDrawLevel calls, since they convert times through it. The items get their
        /// level-0 coordinates before they are grouped into containers.
        /// </summary>
        public MaschinenObjekt(Datenklassen.LEFmaschine lefMaschine, List<Datenklassen.LEFzuordnung> lefzList, List<Datenklassen.LEFmaschZeiterfassung> lefmzList, Color bgColor, ZeichenPanel panel, bool kommentar)
        {
            this.zeilen = 1;
            this.height = 0;
            this.textFont = new Font("Arial", 8);
            this.textBrush = new SolidBrush(Color.Black);
            this.stringFormat = new StringFormat();
            this.stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            this.stringFormat.Alignment = StringAlignment.Center;
            this.stringFormat.LineAlignment = StringAlignment.Center;
            this.BGBrush = new System.Drawing.SolidBrush(bgColor);
            // The label marks archived machines as shut down (stillgelegt), and the machine's
            // description is passed on only when kommentar is set.
            this.übersichtObjekt = new ÜbersichtObjekt(lefMaschine.MaschNr + " - " + lefMaschine.MaschBez + (lefMaschine.Archiv ? "\r\n(" + Sprachtools.Translate("stillgelegt") + ")" : ""), kommentar ? lefMaschine.Beschreibung : "",
                                                        new Font("Arial", 10), new Font("Arial", 8), this.textBrush, this);
            this.panel = panel;
            this.lefMaschine = lefMaschine;
            this.anzeigemodus = panel.AnzeigeModus;
            foreach (Datenklassen.LEFzuordnung lefz in lefzList)
            {
                this.SetInitialDrawLevel(lefz);
            }
            foreach (Datenklassen.LEFmaschZeiterfassung lefmz in lefmzList)
            {
                this.SetInitialDrawLevel(lefmz);
            }
            this.balkenObjekte = new BalkenObjektContainerCollection(lefzList, lefmzList);
            // Evaluations use the database server's clock converted to UTC, not the local clock.
            DateTime now_UTC = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();
            foreach (BalkenObjektContainer boc in balkenObjekte.Values)
            {
                // Each container is evaluated once here without a tooltip. ZeilenzahlFestlegen
                // below evaluates again only the containers whose level changes.
                boc.WerteAus(now_UTC, this.lefMaschine.ID, false);
            }
            ZeilenzahlFestlegen(null);
        }

        public override bool IstBreit
        {
            get { return this.istBreit; }
        }

        /// <summary>
        /// Setting a new Y shifts every item's top and bottom by the difference, so the stored
        /// coordinates always sit relative to the current row position.
        /// </summary>
        public override int LocationY
        {
            get
            {
                return this.locationY;
            }
            set
            {
                int diffY = value - this.locationY;
                this.locationY = value;
                if (diffY != 0)
                {
                    foreach (BalkenObjektContainer boc in balkenObjekte.Values)
                    {
                        foreach (Datenklassen.LEFzuordnung lefz in boc.zuordnungen)
                        {
                            lefz.DrawCoordTop += diffY;
                            lefz.DrawCoordBottom += diffY;
                        }
                        foreach (Datenklassen.LEFmaschZeiterfassung lefmz in boc.maschZeiterfassungen)
                        {
                            lefmz.DrawCoordTop += diffY;
                            lefmz.DrawCoordBottom += diffY;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A new list is built on every call, in TechPosIndex order, so changing it does not change
        /// the containers.
        /// </summary>
        public override List<Datenklassen.LEFzuordnung> Zuordnungen
        {
            get
            {
                List<Datenklassen.LEFzuordnung> zuordnungen = new List<Datenklassen.LEFzuordnung>();
                foreach (BalkenObjektContainer boc in this.balkenObjekte.Values)
                {
                    zuordnungen.AddRange(boc.zuordnungen);
                }
                return zuordnungen;
            }
        }

        /// <summary>
        /// Returns the other assignments in the same TechPosIndex container, compared by ID. The
        /// list is empty when the container is not found.
        /// </summary>
        public override List<Datenklassen.LEFzuordnung> GetVerwandteZuordnungen(Datenklassen.LEFzuordnung lefz)
        {
            List<Datenklassen.LEFzuordnung> verwandte = new List<Datenklassen.LEFzuordnung>();
            BalkenObjektContainer boc;
            if (this.balkenObjekte.TryGetValue(lefz.TechPosIndex, out boc))
            {
                foreach (Datenklassen.LEFzuordnung lefz_l in boc.zuordnungen)
                {
                    if (lefz.ID != lefz_l.ID)
                    {
                        verwandte.Add(lefz_l);
                    }
                }
            }
            return verwandte;
        }

        /// <summary>
        /// Collects the messages left by each container's latest WerteAus call.
        /// </summary>
        public override List<Datenklassen.LEFagMeldung> Meldungen
        {
            get
            {
                List<Datenklassen.LEFagMeldung> agMeldungen = new List<Datenklassen.LEFagMeldung>();
                foreach (BalkenObjektContainer boc in this.balkenObjekte.Values)
                {
                    agMeldungen.AddRange(boc.meldungen);
                }
                return agMeldungen;
            }
        }

        /// <summary>
        /// The cached height is returned unless it was invalidated or the width mode changes. On a
        /// change, vertical coordinates are rescaled relative to locationY. Going wide, offset o
        /// becomes 2o + 1: a narrow assignment top at o = 4 becomes 9. Going narrow, o becomes o −
        /// ((o + 1) &gt;&gt; 1): 41 becomes 20. These match the narrow and wide values of the
        /// coordinate helpers.
        /// </summary>
        public override int GetHeight(bool istBreit)
        {
            if (!this.höheErmittelt || istBreit != this.istBreit)
            {
                if (this.istBreit != istBreit)
                {
                    if (istBreit)
                    {
                        foreach (BalkenObjektContainer boc in this.balkenObjekte.Values)
                        {
                            foreach (Datenklassen.LEFzuordnung lefz in boc.zuordnungen)
                            {
                                lefz.DrawCoordTop += lefz.DrawCoordTop - this.locationY + 1;
                                lefz.DrawCoordBottom += lefz.DrawCoordBottom - this.locationY + 1;
                            }
                            foreach (Datenklassen.LEFmaschZeiterfassung lefmz in boc.maschZeiterfassungen)
                            {
                                lefmz.DrawCoordTop += lefmz.DrawCoordTop - this.locationY + 1;
                                lefmz.DrawCoordBottom += lefmz.DrawCoordBottom - this.locationY + 1;
                            }
                        }
                    }
                    else
                    {
                        foreach (BalkenObjektContainer boc in this.balkenObjekte.Values)
                        {
                            foreach (Datenklassen.LEFzuordnung lefz in boc.zuordnungen)
                            {
                                lefz.DrawCoordTop -= ((lefz.DrawCoordTop - this.locationY + 1) >> 1);
                                lefz.DrawCoordBottom -= ((lefz.DrawCoordBottom - this.locationY + 1) >> 1);
                            }
                            foreach (Datenklassen.LEFmaschZeiterfassung lefmz in boc.maschZeiterfassungen)
                            {
                                lefmz.DrawCoordTop -= ((lefmz.DrawCoordTop - this.locationY + 1) >> 1);
                                lefmz.DrawCoordBottom -= ((lefmz.DrawCoordBottom - this.locationY + 1) >> 1);
                            }
                        }
                    }
                }
                this.istBreit = istBreit;
                if (istBreit)
                {
                    // Height is the number of sub-rows times 64 pixels in wide mode or 32 in
                    // narrow mode.
                    this.height = this.zeilen * 64;
                }
                else
                {
                    this.height = this.zeilen * 32;
                }
                höheErmittelt = true;
            }
            return this.height;
        }

        public Datenklassen.LEFmaschine LEFMaschine
        {
            get { return this.lefMaschine; }
        }

        /// <summary>
        /// After a mode change or on the first call, every item's horizontal coordinates are
        /// recomputed from its times and the container extents are updated. Then the row is drawn
        /// unless it is off screen, together with its bottom line, the assignments and the time
        /// records that overlap the visible range.
        /// </summary>
        public override void Draw(Graphics gDraw, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX)
        {
            if (this.anzeigemodus != panel.AnzeigeModus || firstDraw)
            {
                firstDraw = false;
                this.anzeigemodus = panel.AnzeigeModus;
                foreach (BalkenObjektContainer boc in this.balkenObjekte.Values)
                {
                    foreach (Datenklassen.LEFzuordnung lefz in boc.zuordnungen)
                    {
                        lefz.DrawCoordLeft = panel.UTC2Offset(lefz.StartZeitUTC);
                        lefz.DrawCoordRight = panel.UTC2Offset(lefz.EndeZeitUTC);
                    }
                    foreach (Datenklassen.LEFmaschZeiterfassung lefmz in boc.maschZeiterfassungen)
                    {
                        lefmz.DrawCoordLeft = panel.UTC2Offset(lefmz.StartZeitUTC);
                        lefmz.DrawCoordRight = panel.UTC2Offset(lefmz.EndeZeitUTC);
                    }
                    boc.AktualisiereStartUndEndeZeit(null);
                }
            }
            int paneCoordLeft = 0;
            int paneCoordTop = this.locationY - offsetY;
            // Nothing is drawn before the height is known, or when the row lies entirely above or
            // below the visible pane.
            if (!höheErmittelt || this.height == 0 || paneCoordTop > heightDrawPane || paneCoordTop + this.height < 0)
            {
                return;
            }
            Rectangle rec = new Rectangle(paneCoordLeft, paneCoordTop, widthDrawPane, this.height);
            // The separator is drawn on the row's last pixel line.
            gDraw.DrawLine(ZeichenObjekt.penBlack, paneCoordLeft, paneCoordTop + this.height - 1, paneCoordLeft + widthDrawPane, paneCoordTop + this.height - 1);

            foreach (BalkenObjektContainer boc in this.balkenObjekte.Values)
            {
                foreach (Datenklassen.LEFzuordnung lefz in boc.zuordnungen)
                {
                    if (lefz.DrawCoordRight >= offsetX && lefz.DrawCoordLeft <= (offsetX + widthDrawPane))
                    {
                        lefz.Draw(gDraw, offsetX, offsetY, false);
                    }
                }
                foreach (Datenklassen.LEFmaschZeiterfassung lefmz in boc.maschZeiterfassungen)
                {
                    if (lefmz.DrawCoordRight >= offsetX && lefmz.DrawCoordLeft <= (offsetX + widthDrawPane))
                    {
                        // Time records are drawn with the container's color, and with the first
                        // assignment's order number and position when an assignment exists.
                        lefmz.Draw(gDraw, offsetX, offsetY, boc.farbeZeiterfassung, boc.zuordnungen.Count > 0 ? boc.zuordnungen[0].FertigungsauftragVolleNummer : "",
                                                                            boc.zuordnungen.Count > 0 ? boc.zuordnungen[0].PositionAGinFA : "", this.panel.BreiteBalken);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first assignment, in TechPosIndex order, whose rectangle contains the point.
        /// Points outside the assignment band of every sub-row give null straight away.
        /// </summary>
        public override Datenklassen.LEFzuordnung GetLEFzuordnung(int x, int y)
        {
            bool beiAblageObjekten = true;
            for (int zeile = 1; zeile <= this.zeilen; zeile++)
            {
                if (y >= this.LEFzuordnungCoordTop(zeile) && y <= this.LEFzuordnungCoordBottom(zeile))
                {
                    beiAblageObjekten = false;
                    break;
                }
            }
            if (!beiAblageObjekten)
            {
                foreach (BalkenObjektContainer boc in this.balkenObjekte.Values)
                {
                    foreach (Datenklassen.LEFzuordnung lefz in boc.zuordnungen)
                    {
                        if (x >= lefz.DrawCoordLeft && x <= lefz.DrawCoordRight && y >= lefz.DrawCoordTop && y <= lefz.DrawCoordBottom)
                        {
                            return lefz;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Hit-tests whole containers over the full height of their sub-row and returns the
        /// TechPosIndex, or 0 when nothing is hit. The description and time range are filled only
        /// when the first assignment has an order ID above zero; otherwise they keep their empty
        /// and MINDATE defaults.
        /// </summary>
        public long GetTechPosIndex(int x, int y, out string agBez, out DateTime vonUTC, out DateTime bisUTC)
        {
            agBez = "";
            vonUTC = LeitstandEF.MINDATE;
            bisUTC = LeitstandEF.MINDATE;
            bool beiAblageObjekt = true;
            for (int zeile = 1; zeile <= this.zeilen; zeile++)
            {
                if (y >= CoordTop(zeile) && y <= LEFmaschZeiterfassungCoordBottom(zeile))
                {
                    beiAblageObjekt = false;
                    break;
                }
            }
            if (!beiAblageObjekt)
            {
                foreach (KeyValuePair<long, BalkenObjektContainer> item in this.balkenObjekte)
                {
                    BalkenObjektContainer boc = item.Value;
                    if (x >= boc.DrawCoordLeft && x <= boc.DrawCoordRight && y >= CoordTop(boc.DrawLevel + 1) && y <= LEFmaschZeiterfassungCoordBottom(boc.DrawLevel + 1))
                    {
                        if (boc.zuordnungen.Count > 0 && boc.zuordnungen[0].FertigungsauftragID > 0)
                        {
                            agBez = boc.zuordnungen[0].FertigungsauftragVolleNummer + ", Pos. " + boc.zuordnungen[0].PositionAGinFA + " - " + boc.zuordnungen[0].Bezeichnung;
                            vonUTC = boc.startZeitUTC;
                            bisUTC = boc.endeZeitUTC;
                            // Start and end are clamped to the LeitstandEF MINDATE–MAXDATE range,
                            // which keeps MinValue and MaxValue extents of a container out of the
                            // results.
                            if (vonUTC < LeitstandEF.MINDATE)
                            {
                                vonUTC = LeitstandEF.MINDATE;
                            }
                            if (vonUTC > LeitstandEF.MAXDATE)
                            {
                                vonUTC = LeitstandEF.MAXDATE;
                            }
                            if (bisUTC < LeitstandEF.MINDATE)
                            {
                                bisUTC = LeitstandEF.MINDATE;
                            }
                            if (bisUTC > LeitstandEF.MAXDATE)
                            {
                                bisUTC = LeitstandEF.MAXDATE;
                            }
                        }
                        return item.Key;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Only the time-record band of each sub-row responds, and the empty string means no hit.
        /// </summary>
        public string GetToolTip(int x, int y)
        {
            bool beiAblageObjekten = true;
            for (int zeile = 1; zeile <= this.zeilen; zeile++)
            {
                if (y >= this.LEFmaschZeiterfassungCoordTop(zeile) && y <= this.LEFmaschZeiterfassungCoordBottom(zeile))
                {
                    beiAblageObjekten = false;
                    break;
                }
            }
            if (!beiAblageObjekten)
            {
                foreach (BalkenObjektContainer boc in this.balkenObjekte.Values)
                {
                    if (x >= boc.DrawCoordLeft && x <= boc.DrawCoordRight && y >= this.LEFmaschZeiterfassungCoordTop(boc.DrawLevel + 1) && y <= this.LEFmaschZeiterfassungCoordBottom(boc.DrawLevel + 1))
                    {
                        // Re-evaluates with the current database time, which also rebuilds the
                        // container's messages and color as a side effect of showing a tooltip.
                        boc.WerteAus(User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime(), this.lefMaschine.ID, true);
                        return boc.ToolTip;
                    }
                }
            }
            return "";
        }

        #region private methods

        /// <summary>
        /// Row numbers start at 1. Narrow example, row 2: CoordTop is locationY + 33, the
        /// assignment band runs from +36 to +52 and the time-record band from +56 to +63. In wide
        /// mode row 1 gives +1, +9 to +41 and +49 to +63.
        /// </summary>
        private int CoordTop(int zeile)
        {
            if (this.istBreit)
            {
                return this.locationY + 64 * zeile - 63;
            }
            else
            {
                return this.locationY + 32 * zeile - 31;
            }
        }

        public int LEFzuordnungCoordTop(int zeile)
        {
            if (this.istBreit)
            {
                return this.locationY + 64 * zeile - 55;
            }
            else
            {
                return this.locationY + 32 * zeile - 28;
            }
        }

        public int LEFzuordnungCoordBottom(int zeile)
        {
            if (this.istBreit)
            {
                return this.locationY + 64 * zeile - 23;
            }
            else
            {
                return this.locationY + 32 * zeile - 12;
            }
        }


        private int LEFmaschZeiterfassungCoordTop(int zeile)
        {
            if (this.istBreit)
            {
                return this.locationY + 64 * zeile - 15;
            }
            else
            {
                return this.locationY + 32 * zeile - 8;
            }
        }

        private int LEFmaschZeiterfassungCoordBottom(int zeile)
        {
            if (this.istBreit)
            {
                return this.locationY + 64 * zeile - 1;
            }
            else
            {
                return this.locationY + 32 * zeile - 1;
            }
        }

        /// <summary>
        /// Places dropped assignments on this machine one after another. The first takes its time
        /// from the drop position; each later one starts at the previous end (forward) or ends at
        /// the previous start (backward). Returns null when y misses this row or the item has no
        /// list. Assignments whose Save throws are left out of the result, and exception is set to
        /// true.
        /// </summary>
        public override List<Datenklassen.LEFzuordnung> ItemDrop(LeitstandEFdragDropItem item, int x, int y, int offsetX, int offsetY, int widthDrawPane, int heightDrawPane, int maxOffsetX, bool vorwärts, out bool exception)
        {
            exception = false;
            List<Datenklassen.LEFzuordnung> alleLEFz = new List<Datenklassen.LEFzuordnung>();  // sammelt die LEFz  (= gedroppte LEFz + Nachbarn) falls das InsertMethode einmal brauchen wird
            if (y < this.locationY - offsetY || y > (this.locationY - offsetY + this.height) || item.LEFzuordnungen == null)
            {
                return null;
            }
            // An empty list gives an empty result, not null, so the caller can tell a drop on this
            // row from a miss.
            if (item.LEFzuordnungen.Count == 0)   // z.B: beim Verschieben einer Maschinenzeiterfassung wird möglicherweis nichts übergeben
            {
                return alleLEFz;
            }
            #region Maschinen
            if (item.Source != null && item.LEFzuordnungen != null)
            {
                // Sorted by the drop direction, so the chained times run the right way from the
                // anchor.
                List<Datenklassen.LEFzuordnung> lefSortiert = Datenklassen.LEFzuordnung.QuickSortNachZugehörigkeit(item.LEFzuordnungen, LEFzugehörigkeit.IGNORIEREN, vorwärts, false);
                DateTime neuerStartOderEndeZeitpunktUTC = this.panel.Offset2UTC(offsetX + x);      // ist eigentlich obsolent
                foreach (Datenklassen.LEFzuordnung lefz in lefSortiert)
                {
                    // When the source is a chart row and the assignment's own bar covers the drop
                    // x, the time snaps to that bar's left edge (forward) or right edge (backward)
                    // instead of the raw position.
                    if (item.Source is ZeichenObjekt && lefz.DrawCoordLeft <= offsetX + x && lefz.DrawCoordRight >= offsetX + x)
                    {
                        neuerStartOderEndeZeitpunktUTC = vorwärts ? this.panel.Offset2UTC(lefz.DrawCoordLeft) : this.panel.Offset2UTC(lefz.DrawCoordRight);
                    }
                    // The assignment is taken from its previous row only if that row is another
                    // object.
                    if (item.Source != this)
                    {
                        item.Source.Remove(item, lefz);
                    }
                    lefz.SetZeichenObjekt(this);
                    if (vorwärts)
                    {
                        // Forward drops fix the start and recompute the end; backward drops fix
                        // the end and recompute the start.
                        lefz.SetStartZeitUTC(neuerStartOderEndeZeitpunktUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
                    }
                    else
                    {
                        lefz.SetEndeZeitUTC(neuerStartOderEndeZeitpunktUTC, LEFzeitberechnung.ÄNDERE_STARTZEIT);
                    }
                    this.AktualisiereLefZuordnungIntern(lefz);       // InsertedLefZuordnung kommt wegen Routingorganisation evtl. von einer anderen Maschine
                    try
                    {
                        // Only after a successful Save is the assignment added to the result, its
                        // neighbours aligned and the chain time moved on. On failure the next
                        // assignment reuses the same time.
                        lefz.Save(); // call back AktualisiereLefZuordnung liefert dann die Zeilenanzahl fürs Redraw
                        alleLEFz.Add(lefz);

                        if (lefz.NachbarObjekte.Count > 0)
                        {
                            this.AktualisiereNachbarObjekte(lefz.NachbarObjekte);
                            lefz.NachbarObjekte.Clear();
                        }
                        neuerStartOderEndeZeitpunktUTC = vorwärts ? lefz.EndeZeitUTC : lefz.StartZeitUTC;
                    }
                    catch
                    {
                        exception = true;
                    }
                }
            }
            #endregion
            return alleLEFz;
        }

        /// <summary>
        /// Wird vom Datenmodul bei neu gespeicherten ArbeitsgangZuordnungen aufgerufen
        /// </summary>
        public override void InsertZuordnung(Datenklassen.LEFzuordnung lefz)
        {
            // Adds an assignment reported as newly saved unless its container already holds one
            // with the same ID, which keeps a repeated notification from adding a second copy.
            BalkenObjektContainer boc;
            long techPos = lefz.TechPosIndex;
            if (!this.balkenObjekte.TryGetValue(techPos, out boc))
            {
                this.AktualisiereLefZuordnungIntern(lefz);
                return;
            }
            foreach (Datenklassen.LEFzuordnung lefz_l in boc.zuordnungen)
            {
                if (lefz_l.ID == lefz.ID)
                {
                    return;
                }
            }
            this.AktualisiereLefZuordnungIntern(lefz);
        }

        /// <summary>
        /// The order matters. The reset puts the assignment on level-0 coordinates, the container
        /// lookup or creation includes it, the extent update repairs the start order, and the row
        /// packing then shifts it to its sub-row and evaluates its container.
        /// </summary>
        private void AktualisiereLefZuordnungIntern(Datenklassen.LEFzuordnung lefz)
        {
            this.SetInitialDrawLevel(lefz);
            BalkenObjektContainer boc = this.GetInsertBalkenObjektContainer(lefz);
            boc.AktualisiereStartUndEndeZeit(this.balkenObjekte);
            this.ZeilenzahlFestlegen(boc);
        }

        /// <summary>
        /// Wird vom Datenmodul nach dem Editieren einer LEFzuordnung aufgerufen
        /// </summary>
        public override void AktualisiereLefZuordnung(Datenklassen.LEFzuordnung lefz)
        {
            // The machine ID is stamped even when the assignment turns out not to belong to this
            // row. Assignments not held here are ignored.
            lefz.LefMaschineID = this.lefMaschine.ID;
            long techPos = lefz.TechPosIndex;
            BalkenObjektContainer boc;
            if (!this.balkenObjekte.TryGetValue(techPos, out boc))
            {
                return;
            }
            if (!boc.zuordnungen.Contains(lefz))
            {
                return;
            }
            this.AktualisiereLefZuordnungIntern(lefz);
        }

        /// <summary>
        /// Only the container of the first neighbour's TechPosIndex is searched, and only
        /// assignments in it with a matching ID are updated. Each takes the neighbour's start, its
        /// end is recomputed, and its horizontal coordinates are redone before extent and row
        /// layout.
        /// </summary>
        public override void AktualisiereNachbarObjekte(List<Datenklassen.LEFzuordnung> nachbarObjekte)
        {
            if (nachbarObjekte.Count > 0)
            {
                BalkenObjektContainer boc;
                if (!this.balkenObjekte.TryGetValue(nachbarObjekte[0].TechPosIndex, out boc))
                {
                    return;
                }
                for (int i_boc_lefz = boc.zuordnungen.Count - 1; i_boc_lefz >= 0; i_boc_lefz--) // die übergebenen Nachbarobjekte haben nur 1 Zeitkomponente aktualisiert -> die andere aktualisieren
                {
                    Datenklassen.LEFzuordnung lefzBoc = boc.zuordnungen[i_boc_lefz];
                    foreach (Datenklassen.LEFzuordnung lefzNachbar in nachbarObjekte)
                    {
                        if (lefzBoc.ID == lefzNachbar.ID)
                        {
                            lefzBoc.SetStartZeitUTC(lefzNachbar.StartZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
                            lefzBoc.DrawCoordLeft = panel.UTC2Offset(lefzBoc.StartZeitUTC);
                            lefzBoc.DrawCoordRight = panel.UTC2Offset(lefzBoc.EndeZeitUTC);
                            break;
                        }
                    }
                }
                boc.AktualisiereStartUndEndeZeit(this.balkenObjekte);
                this.ZeilenzahlFestlegen(boc);
            }
        }


        /// <summary>
        /// Puts the assignment on sub-row 0 of row 1 at the pixel positions of its times and marks
        /// it as belonging to this machine rather than to any Ablage.
        /// </summary>
        internal void SetInitialDrawLevel(Datenklassen.LEFzuordnung lefz)
        {
            lefz.DrawCoordLeft = panel.UTC2Offset(lefz.StartZeitUTC);
            lefz.DrawCoordTop = this.LEFzuordnungCoordTop(1);
            lefz.DrawCoordRight = panel.UTC2Offset(lefz.EndeZeitUTC);
            lefz.DrawCoordBottom = this.LEFzuordnungCoordBottom(1);
            lefz.DrawLevel = 0;
            lefz.LefMaschineID = this.lefMaschine.ID;
            lefz.LefAblageID = 0;
        }
        /// <summary>
        /// Same level-0 placement for a time record. Unlike assignments, no owner IDs are set.
        /// </summary>
        internal void SetInitialDrawLevel(Datenklassen.LEFmaschZeiterfassung lefmz)
        {
            lefmz.DrawCoordLeft = panel.UTC2Offset(lefmz.StartZeitUTC);
            lefmz.DrawCoordTop = this.LEFmaschZeiterfassungCoordTop(1);
            lefmz.DrawCoordRight = panel.UTC2Offset(lefmz.EndeZeitUTC);
            lefmz.DrawCoordBottom = this.LEFmaschZeiterfassungCoordBottom(1);
            lefmz.DrawLevel = 0;
        }

        /// <summary>
        /// Entfernt eine oder alle Zuordnungen einer LeitstandEFdragDropItem-Instanz aus einem Maschinenobjekt
        /// </summary>
        /// <param name="item">LeitstandEFdragDropItem-Instanz, welche die Zuordnungen beinhaltet</param>
        /// <param name="lefz">Zuordnung welche entfernt werden soll. Wenn diese null ist, werden alle entfernt.</param>
        public override void Remove(LeitstandEFdragDropItem item, Datenklassen.LEFzuordnung lefz)
        {
            // For each matching assignment of the item, the matching entry in the containers is
            // removed. A container left empty is dropped from the collection; otherwise its extent
            // is recomputed. The rows are then packed again. The item's own list is not changed.
            if (item == null || item.LEFzuordnungen == null)
            {
                return;
            }
            for (int i_item = item.LEFzuordnungen.Count - 1; i_item >= 0; i_item--)
            {
                Datenklassen.LEFzuordnung lefz_item = item.LEFzuordnungen[i_item];
                if (lefz == null || lefz.ID == lefz_item.ID)
                {
                    for (int i_bocs = 0; i_bocs < this.balkenObjekte.Values.Count; i_bocs++)
                    {
                        for (int i_bocs_lefzs = 0; i_bocs_lefzs < this.balkenObjekte.Values[i_bocs].zuordnungen.Count; i_bocs_lefzs++)
                        {
                            BalkenObjektContainer boc = this.balkenObjekte.Values[i_bocs];
                            if (boc.zuordnungen[i_bocs_lefzs] == lefz_item)
                            {
                                boc.zuordnungen.RemoveAt(i_bocs_lefzs);
                                if (boc.IsEmpty)
                                {
                                    // The hiding Remove is used here, so the container also leaves
                                    // the date list.
                                    this.balkenObjekte.Remove(lefz_item.TechPosIndex);
                                }
                                else
                                {
                                    boc.AktualisiereStartUndEndeZeit(this.balkenObjekte);
                                }
                                // For a container that was just dropped, the container is no
                                // longer in the array, so the layout simply repacks the remaining
                                // containers.
                                this.ZeilenzahlFestlegen(boc);
                                break;      // aktuelle Boc kann auch gelöscht sein
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds or creates the container for the assignment's TechPosIndex and makes sure it is in
        /// it. A new container is added while its start is still MinValue, so it first lands at the
        /// front of the date list until its extent is computed.
        /// </summary>
        BalkenObjektContainer GetInsertBalkenObjektContainer(Datenklassen.LEFzuordnung lefz)
        {
            lefz.LefMaschineID = this.lefMaschine.ID;
            long techPos = lefz.TechPosIndex;
            BalkenObjektContainer boc;
            if (!this.balkenObjekte.TryGetValue(techPos, out boc))
            {
                boc = new BalkenObjektContainer();
                boc.zuordnungen.Add(lefz);
                this.balkenObjekte.Add(lefz.TechPosIndex, boc);
            }
            if (!boc.zuordnungen.Contains(lefz))
            {
                boc.zuordnungen.Add(lefz);
            }
            return boc;
        }

        /// <summary>
        /// First-fit packing in start order: each container goes into the first sub-row whose
        /// latest end is not after its start, or into a new sub-row. Example: A 08–10, B 09–11, C
        /// 10–12 gives A in row 0, B in row 1 (10 &gt; 09) and C in row 0 (10 &lt;= 10), so two
        /// sub-rows.
        /// </summary>
        private void ZeilenzahlFestlegen(BalkenObjektContainer aktBoc)
        {
            BalkenObjektContainer[] bocs = this.balkenObjekte.GetStartZeitSortiertesArray();
            List<DateTime> zeileenEndeUTC = new List<DateTime>();  // merkt sich die höchsten Endezeiten der Zeilen

            DateTime tempDateTime = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();   // nur zur WertSetzung gebraucht
            bool boolTemp;
            foreach (BalkenObjektContainer boc in bocs)
            {
                boolTemp = false;
                for (int i = 0; i < zeileenEndeUTC.Count; i++)
                {
                    if (zeileenEndeUTC[i] <= boc.startZeitUTC)  // in die Zeile passt noch die Arbeitsgang
                    {
                        // A container is moved when its level changes, and the container given as
                        // aktBoc is always moved and evaluated. With aktBoc null, every moved
                        // container is evaluated again.
                        if (boc.DrawLevel != i || (boc == aktBoc))
                        {
                            boc.SetDrawLevel(i, this.istBreit);
                            if (aktBoc == null || aktBoc == boc)
                            {
                                boc.WerteAus(tempDateTime, this.lefMaschine.ID, false);
                            }
                        }
                        if (zeileenEndeUTC[i] < boc.endeZeitUTC)
                        {
                            zeileenEndeUTC[i] = boc.endeZeitUTC;
                        }
                        boolTemp = true;
                        break;
                    }
                }
                if (!boolTemp) // kein Platz mehr darin
                {
                    zeileenEndeUTC.Add(boc.endeZeitUTC);
                    if (boc.DrawLevel != zeileenEndeUTC.Count - 1 || (boc == aktBoc))
                    {
                        boc.SetDrawLevel(zeileenEndeUTC.Count - 1, this.istBreit);
                        if (aktBoc == null || aktBoc == boc)
                        {
                            boc.WerteAus(tempDateTime, this.lefMaschine.ID, false);
                        }
                    }
                }
            }
            // The row count never drops below one. A change clears the height cache and recomputes
            // the height right away.
            if (zeileenEndeUTC.Count != this.zeilen)
            {
                this.zeilen = Math.Max(1, zeileenEndeUTC.Count);
                this.höheErmittelt = false;
                this.GetHeight(this.istBreit);
            }
        }

        #endregion

        /// <summary>
        /// The font, brush and format are disposed only once, guarded by the inherited disposed
        /// flag, while base.Dispose runs on every call.
        /// </summary>
        public override void Dispose()
        {
            if (!disposed)
            {
                this.textFont.Dispose();
                this.textBrush.Dispose();
                this.stringFormat.Dispose();
            }
            base.Dispose();
        }
    }
}
