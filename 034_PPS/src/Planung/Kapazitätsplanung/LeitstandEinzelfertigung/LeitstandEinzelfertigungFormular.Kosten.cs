/*
 * Builds and colours the cost and time evaluation shown on this form: a per-machine list for one
 * month, a tree of production orders with their documents and work steps, and the summary fields
 * computed from the list. FillMaschinenLV pairs each machine with its month record, computing the
 * record if needed, and renders each row through Maschine2lvi. Maschine2lvi stores the month
 * record in the machine-number cell's Tag. AuswertungSummenBerechnen reads those Tags back to
 * total the list, so it gives meaningful sums only after the list has been filled.
 * FillFertigungsauftragTreeListView builds the order tree and marks cost overruns through
 * CheckKosten, while dt_Von_Leave keeps the selected date range clamped and aligned to whole
 * months.
 */
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung;
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;

using WindowsControlLibrary.SpecialControls.TreeListView;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{

    public partial class LeitstandEinzelfertigungFormular : ZephirBaseForm2, IFertigungsauftragGetter
    {
        /// <summary>
        /// Totals the machine list into the summary fields: cost, target, planned, actual and
        /// forecast hours, plus profit and traffic-light colours.
        /// </summary>
        private void AuswertungSummenBerechnen()
        {
            // All summary fields are cleared first, so an empty list leaves zeros, blank texts and
            // a protected cost field. Background colours are only set inside the non-empty branch,
            // so with no rows they keep whatever the last run left.
            dbSollkosten.Value = 0.00M;
            dbSollkosten.Tag = 0.00M;
            dbSollkosten.Protected = true;
            dbGewinn.Value = 0.00M;

            dbSollstunden.Value = 0.00M;
            dbPlanstunden.Value = 0.00M;
            dbIststunden.Value = 0.00M;
            dbPrognose.Value = 0.00M;

            tbSollstunden.Text = "";
            tbPlanstunden.Text = "";
            tbIststunden.Text = "";
            tbPrognose.Text = "";


            if (lvMaschinen.Items.Count > 0)
            {
                decimal anzahlSollkosten = 0.00M;
                decimal anzahlSollstunden = 0.00M;
                decimal anzahlPlanstunden = 0.00M;
                decimal anzahlRestplan = 0.00M;
                decimal anzahlIststunden = 0.00M;

                foreach (ListViewItem lvi in lvMaschinen.Items)
                {
                    // The month record comes from the Tag that Maschine2lvi put on the
                    // machine-number cell, so every row must have been filled by that method.
                    LEFmaschinenMonat lefMaschMo = (LEFmaschinenMonat)lvi.SubItems[chSTmaschNr.Index].Tag;
                    anzahlSollkosten += lefMaschMo.SollKostenGesamt;
                    // Each time value is converted to the unit with ID 13 before it is added, so
                    // machines whose values are held in different units sum consistently.
                    anzahlSollstunden += lefMaschMo.SollZeit.Convert(EinheitenTabelle.GetEinheitByID(13)).Wert;
                    anzahlPlanstunden += lefMaschMo.PlanZeitNetto.Convert(EinheitenTabelle.GetEinheitByID(13)).Wert;
                    anzahlRestplan += lefMaschMo.PlanZeitNettoRest.Convert(EinheitenTabelle.GetEinheitByID(13)).Wert;
                    anzahlIststunden += lefMaschMo.IstZeitNetto.Convert(EinheitenTabelle.GetEinheitByID(13)).Wert;
                }

                dbSollkosten.Value = anzahlSollkosten;
                // Tag keeps a copy of the computed total next to Value, and the field becomes
                // editable only when there was at least one row to sum.
                dbSollkosten.Tag = dbSollkosten.Value;
                dbSollkosten.Protected = false;
                // Profit is order value minus the external-work cost field minus summed target
                // costs, e.g. 10 000 − 1 500 − 7 000 = 1 500, which is positive and is shown green
                // below.
                dbGewinn.Value = dbAuftragswert.Value - dbKostenFL.Value - anzahlSollkosten;

                dbSollstunden.Value = anzahlSollstunden;
                dbPlanstunden.Value = anzahlPlanstunden;
                dbIststunden.Value = anzahlIststunden;
                // The forecast is actual hours plus remaining planned hours, e.g. 30 actual + 15
                // remaining = 45.
                dbPrognose.Value = anzahlIststunden + anzahlRestplan;

                // The sums are multiplied by 3600 and rounded to a whole number before Time2String
                // formats them. The forecast line reuses dbPrognose.Value, which was just
                // assigned.
                tbSollstunden.Text = WertEinheit.Time2String(Math.Round(3600 * anzahlSollstunden), 14);
                tbPlanstunden.Text = WertEinheit.Time2String(Math.Round(3600 * anzahlPlanstunden), 14);
                tbIststunden.Text = WertEinheit.Time2String(Math.Round(3600 * anzahlIststunden), 14);
                tbPrognose.Text = WertEinheit.Time2String(Math.Round(3600 * dbPrognose.Value), 14);

                //Farben setzen / Gewinn
                if (dbGewinn.Value < 0)
                {
                    // A loss is red, a gain light green, and exactly zero falls back to the
                    // protected background colour.
                    dbGewinn.BackColor = Color.Red;
                }
                else if (dbGewinn.Value > 0)
                {
                    dbGewinn.BackColor = Color.LightGreen;
                }
                else
                {
                    dbGewinn.BackColor = ZephirColors.ProtectedBackColor;
                }

                //Farben setzen / Plandauer
                if (anzahlPlanstunden < anzahlSollstunden)
                {
                    // Planned below target is red and above target is green. The comparison uses
                    // the unrounded sums, so texts that look equal can still be coloured.
                    dbPlanstunden.BackColor = Color.Red;
                    tbPlanstunden.BackColor = Color.Red;
                }
                else if (anzahlPlanstunden > anzahlSollstunden)
                {
                    dbPlanstunden.BackColor = Color.LightGreen;
                    tbPlanstunden.BackColor = Color.LightGreen;
                }
                else
                {
                    dbPlanstunden.BackColor = ZephirColors.ProtectedBackColor;
                    tbPlanstunden.BackColor = ZephirColors.ProtectedBackColor;
                }


                //Farben setzen / Prognose
                if (dbPrognose.Value < anzahlPlanstunden)
                {
                    // Actual and forecast fields are coloured by forecast versus plan: with 40
                    // planned hours, a forecast of 45 is green and a forecast of 38 is red.
                    dbIststunden.BackColor = Color.Red;
                    tbIststunden.BackColor = Color.Red;
                    dbPrognose.BackColor = Color.Red;
                    tbPrognose.BackColor = Color.Red;
                }
                else if (dbPrognose.Value > anzahlPlanstunden)
                {
                    dbIststunden.BackColor = Color.LightGreen;
                    tbIststunden.BackColor = Color.LightGreen;
                    dbPrognose.BackColor = Color.LightGreen;
                    tbPrognose.BackColor = Color.LightGreen;
                }
                else
                {
                    dbIststunden.BackColor = ZephirColors.ProtectedBackColor;
                    tbIststunden.BackColor = ZephirColors.ProtectedBackColor;
                    dbPrognose.BackColor = ZephirColors.ProtectedBackColor;
                    tbPrognose.BackColor = ZephirColors.ProtectedBackColor;
                }
            }
        }

        /// <summary>
        /// Writes one machine's month figures into a list row. Each cell gets formatted text plus
        /// the underlying typed value in its Tag, and cells are marked red where plan or actual
        /// falls behind.
        /// </summary>
        private void Maschine2lvi(LEFmaschine m, LEFmaschinenMonat lm, ListViewItem lvi)
        {
            // Forecast is actual plus remaining plan, and planHbis is plan minus remaining plan,
            // e.g. plan 40, remaining 15 gives 25.
            WertEinheit istPlanZusammen = lm.IstZeitNetto + lm.PlanZeitNettoRest;
            WertEinheit planHbis = lm.PlanZeitNetto - lm.PlanZeitNettoRest;

            lvi.SubItems[chSTmaschNr.Index].Text = m.MaschNr;
            // AuswertungSummenBerechnen casts this Tag back to LEFmaschinenMonat, so it must stay
            // the month record.
            lvi.SubItems[chSTmaschNr.Index].Tag = lm;
            lvi.SubItems[chSTmaschBez.Index].Text = m.MaschBez;

            lvi.SubItems[chSTsollh.Index].Text = WertEinheit.Time2String(lm.SollZeit, false, 14);
            lvi.SubItems[chSTsollh.Index].Tag = lm.SollZeit;

            lvi.SubItems[chSTplanh.Index].Text = WertEinheit.Time2String(lm.PlanZeitNetto, false, 14);
            lvi.SubItems[chSTplanh.Index].Tag = lm.PlanZeitNetto;

            // The percentage is computed only when target time is positive; zero or negative
            // target time shows a fixed 0,00 % instead of dividing.
            if (lm.SollZeit.Wert > 0)
            {
                // ConvertTo is called for its effect, bringing planned time into the target's unit
                // so the two Wert values are comparable. For example, 6 planned against 8 target
                // gives 75,00 %.
                lm.PlanZeitNetto.ConvertTo(lm.SollZeit.AktEinheit);
                decimal prozent = 100 * lm.PlanZeitNetto.Wert / lm.SollZeit.Wert;
                lvi.SubItems[chSTplanaus.Index].Text = prozent.ToString("n2") + " %";
                lvi.SubItems[chSTplanaus.Index].Tag = prozent;
            }
            else
            {
                lvi.SubItems[chSTplanaus.Index].Text = "0,00 %";
                lvi.SubItems[chSTplanaus.Index].Tag = 0M;
            }


            // Planned below target marks both the planned-hours and the planned-percentage cells
            // red.
            if (lm.PlanZeitNetto < lm.SollZeit)
            {
                lvi.SubItems[chSTplanh.Index].ForeColor = Color.Red;
                lvi.SubItems[chSTplanaus.Index].ForeColor = Color.Red;
            }

            lvi.SubItems[chSTisth.Index].Text = WertEinheit.Time2String(lm.IstZeitNetto, false, 14);
            lvi.SubItems[chSTisth.Index].Tag = lm.IstZeitNetto;

            lvi.SubItems[chSTplanrest.Index].Text = WertEinheit.Time2String(lm.PlanZeitNettoRest, false, 14);
            lvi.SubItems[chSTplanrest.Index].Tag = lm.PlanZeitNettoRest;

            lvi.SubItems[chSTprognoseh.Index].Text = WertEinheit.Time2String(istPlanZusammen, false, 14);
            lvi.SubItems[chSTprognoseh.Index].Tag = istPlanZusammen;

            lvi.SubItems[chSTplanhbis.Index].Text = WertEinheit.Time2String(planHbis, false, 14);
            lvi.SubItems[chSTplanhbis.Index].Tag = planHbis;

            // Actual-to-plan percentage uses the same guard and unit alignment, e.g. 30 actual of
            // 40 planned gives 75,00 %.
            if (lm.PlanZeitNetto.Wert > 0)
            {
                lm.IstZeitNetto.ConvertTo(lm.PlanZeitNetto.AktEinheit);
                decimal prozent = 100 * lm.IstZeitNetto.Wert / lm.PlanZeitNetto.Wert;
                lvi.SubItems[chSTistaus.Index].Text = prozent.ToString("n2") + " %";
                lvi.SubItems[chSTistaus.Index].Tag = prozent;
            }
            else
            {
                lvi.SubItems[chSTistaus.Index].Text = "0,00 %";
                lvi.SubItems[chSTistaus.Index].Tag = 0M;
            }


            // Actual time is marked red when it exceeds planHbis, the planned share that is no
            // longer part of the remaining plan.
            if (planHbis < lm.IstZeitNetto)
            {
                lvi.SubItems[chSTisth.Index].ForeColor = Color.Red;
            }

            lvi.SubItems[chSTsollk.Index].Text = lm.SollKostenGesamt.ToString(NKSpreis);
            lvi.SubItems[chSTsollk.Index].Tag = lm.SollKostenGesamt;

            lvi.SubItems[chSTsollks.Index].Text = lm.SollKostenProStunde.ToString(NKSpreis);
            lvi.SubItems[chSTsollks.Index].Tag = lm.SollKostenProStunde;

            lvi.SubItems[chSTplanks.Index].Text = lm.PlanKostenNettoProStunde.ToString(NKSpreis);
            lvi.SubItems[chSTplanks.Index].Tag = lm.PlanKostenNettoProStunde;

            // Forecast cost per unit is the total target cost divided by actual-plus-remaining
            // time, taken in the unit with ID 13. For example, 900 over 30 gives 30. With no such
            // time the cell shows zero.
            if (istPlanZusammen.Wert > 0)
            {
                istPlanZusammen.ConvertTo(EinheitenTabelle.GetEinheitByID(13));
                decimal sollKostenBezPlan = lm.SollKostenGesamt / istPlanZusammen.Wert;
                lvi.SubItems[chSTprogks.Index].Text = sollKostenBezPlan.ToString(NKSpreis);
            }
            else
            {
                lvi.SubItems[chSTprogks.Index].Text = 0.ToString(NKSpreis);
            }
            

            // Archived machines are recoloured after all red marks are set: red cells turn orange
            // and every other cell turns grey.
            if (m.Archiv)
            {
                for (int i = 0; i < lvi.SubItems.Count; i++)
                {
                    if (lvi.SubItems[i].ForeColor == Color.Red)
                    {
                        lvi.SubItems[i].ForeColor = Color.Orange;
                    }
                    else
                    {
                        lvi.SubItems[i].ForeColor = Color.Gray;
                    }
                }
            }

            // The row's own Tag holds the machine, while the machine-number cell's Tag holds the
            // month record.
            lvi.Tag = m;
        }

        /// <summary>
        /// Builds one branch per order: a bold header row, a documents group and a work-step group.
        /// Steps are summed into a forecast and a period share of the order value, which the header
        /// row then shows.
        /// </summary>
        private void FillFertigungsauftragTreeListView(SortedList<int, AuswertungFA> auswertungenStatus)
        {
            foreach (AuswertungFA fbaufgl in auswertungenStatus.Values)
            {
                // UseItemStyleForSubItems is switched off so the per-cell fonts and colours set
                // below take effect; the Tag holds the order ID as ulong.
                TreeListViewItem tlviFBA = new TreeListViewItem(new string[tlvFA.Columns.Count], false);
                tlviFBA.UseItemStyleForSubItems = false;
                tlviFBA.Tag = (ulong)fbaufgl.FaID;
                tlvFA.Items.Add(tlviFBA);

                foreach (ListViewItem.ListViewSubItem lvsi in tlviFBA.SubItems)
                {
                    lvsi.Font = boldFont;
                    lvsi.BackColor = ZephirColors.SelectionColor_A;
                }

                tlviFBA.SubItems[chTnummer.Index].Text = fbaufgl.FAnummer;
                tlviFBA.SubItems[chTbezeichnung.Index].Text = fbaufgl.Artikel;
                tlviFBA.SubItems[chTmenge.Index].Text = fbaufgl.SollUndMehrmenge.ToString(NKSmenge);
                tlviFBA.SubItems[chTwert.Index].Text = fbaufgl.Auftragswert.ToString(NKSpreis);
                tlviFBA.SubItems[chTplank.Index].Text = fbaufgl.Plankosten_Zeitraum.ToString(NKSpreis);
                tlviFBA.SubItems[chTistk.Index].Text = fbaufgl.Istkosten_Zeitraum.ToString(NKSpreis);
                tlviFBA.SubItems[chTplanz.Index].Text = WertEinheit.Time2String(Math.Round(fbaufgl.PlanNettoSekunden_Zeitraum), 14);
                tlviFBA.SubItems[chTistz.Index].Text = WertEinheit.Time2String(Math.Round(fbaufgl.IstNettoSekunden_Zeitraum), 14);
                // Period times are stored in UTC and converted to local time only for display.
                tlviFBA.SubItems[chTbeginnp.Index].Text = this.ToLocalString(fbaufgl.BeginnUTC_Zeitraum.ToLocalTime());
                tlviFBA.SubItems[chTendep.Index].Text = this.ToLocalString(fbaufgl.EndeUTC_Zeitraum.ToLocalTime());
                tlviFBA.SubItems[chTbeginni.Index].Text = this.ToLocalString(fbaufgl.BeginnIstUTC_Zeitraum.ToLocalTime());
                tlviFBA.SubItems[chTendei.Index].Text = this.ToLocalString(fbaufgl.EndeIstUTC_Zeitraum.ToLocalTime());

                // The group row's Tag is a tlvModifier value cast to ulong, the same type used for
                // order rows.
                TreeListViewItem tlviFBAbelege = new TreeListViewItem(new string[tlvFA.Columns.Count], false);
                tlviFBAbelege.SubItems[chTbezeichnung.Index].Text = Sprachtools.Translate("Belege");
                tlviFBAbelege.UseItemStyleForSubItems = false;
                tlviFBAbelege.Tag = (ulong)TreeListView.tlvModifier.Belege;
                tlviFBA.Items.Add(tlviFBAbelege);

                foreach (ListViewItem.ListViewSubItem lvsi in tlviFBAbelege.SubItems)
                {
                    lvsi.BackColor = ZephirColors.ProtectedBackColor;
                }



                foreach (AuswertungBeleg ab in fbaufgl.ListAuswertungBeleg.Values)
                {
                    TreeListViewItem tlviAG = new TreeListViewItem(new string[tlvFA.Columns.Count], false);
                    tlviAG.UseItemStyleForSubItems = false;
                    tlviAG.Tag = ab.BelegPosID;
                    tlviFBAbelege.Items.Add(tlviAG);

                    // The position number is appended after " / " only when it is present.
                    tlviAG.SubItems[chTnummer.Index].Text = ab.BelegName + (string.IsNullOrEmpty(ab.PosNummer) ? "" : " / " + ab.PosNummer);
                    tlviAG.SubItems[chTbezeichnung.Index].Text = ab.KundeBezeichnung;

                    tlviAG.SubItems[chTmenge.Index].Text = ab.Menge.ToString(NKSmenge) + " " + ab.Einheit;
                    tlviAG.SubItems[chTwert.Index].Text = ab.Gesamtpreis.ToString(NKSpreis);
                    tlviAG.SubItems[chTistz.Index].Text = WertEinheit.Time2String(Math.Round(fbaufgl.IstNettoSekunden_Zeitraum), 14);
                    // A delivery date is shown only when it lies strictly between MINDATE and
                    // MAXDATE; boundary values leave the cell empty.
                    if (ab.Lieferdatum > LeitstandEF.MINDATE && ab.Lieferdatum < LeitstandEF.MAXDATE)
                    {
                        tlviAG.SubItems[chTendep.Index].Text = ab.Lieferdatum.ToShortDateString();
                    }
                }

                // These accumulators are declared inside the order loop, so every order starts
                // from zero.
                decimal wertgef = 0.00M;
                decimal wertgef_pl_f = 0.00M;
                decimal wertgef_pl = 0.00M;

                decimal plankosten_pl_f = 0.00M;
                decimal planzeiten = 0.00M;
                decimal planzeiten_pl_f = 0.00M;

                decimal prognose_f = 0.00M;
                decimal prognose_zeit_f = 0.00M;

                TreeListViewItem tlviAGs = new TreeListViewItem(new string[tlvFA.Columns.Count], false);
                tlviAGs.SubItems[chTbezeichnung.Index].Text = Sprachtools.Translate("Technologiepositionen");
                tlviAGs.UseItemStyleForSubItems = false;
                tlviAGs.Tag = (ulong)TreeListView.tlvModifier.Technologie;
                tlviFBA.Items.Add(tlviAGs);

                foreach (ListViewItem.ListViewSubItem lvsi in tlviAGs.SubItems)
                {
                    lvsi.BackColor = ZephirColors.ProtectedBackColor;
                }

                foreach (AuswertungAG agetn in fbaufgl.Values)
                {
                    // Steps with neither planned nor actual time in the period get no row and add
                    // nothing to the totals.
                    if ((agetn.PlanNettoSekunden_Zeitraum != 0) || (agetn.IstNettoSekunden_Zeitraum != 0))
                    {
                        TreeListViewItem tlviAG = new TreeListViewItem(new string[tlvFA.Columns.Count], false);
                        tlviAG.UseItemStyleForSubItems = false;
                        tlviAG.Tag = agetn.Index;
                        tlviAGs.Items.Add(tlviAG);

                        // The suffix marks own work as set-up or processing and everything else as
                        // external work.
                        tlviAG.SubItems[chTnummer.Index].Text = agetn.PosNummer + (agetn.Eigenleistung ? ((agetn.BearbTyp == PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Rüsten) ? Sprachtools.Translate(" (Rüsten)") : Sprachtools.Translate(" (Bearbeiten)")) : Sprachtools.Translate(" (FL)"));
                        tlviAG.SubItems[chTbezeichnung.Index].Text = agetn.AGbezeichnung;
                        tlviAG.SubItems[chTmenge.Index].Text = agetn.ZuoBezeichnung;
                        tlviAG.SubItems[chTplank.Index].Text = agetn.Plankosten_Zeitraum.ToString(NKSpreis);
                        tlviAG.SubItems[chTistk.Index].Text = agetn.Istkosten_Zeitraum.ToString(NKSpreis);
                        tlviAG.SubItems[chTplanz.Index].Text = WertEinheit.Time2String(Math.Round(agetn.PlanNettoSekunden_Zeitraum), 14);
                        tlviAG.SubItems[chTistz.Index].Text = WertEinheit.Time2String(Math.Round(agetn.IstNettoSekunden_Zeitraum), 14);
                        tlviAG.SubItems[chTbeginnp.Index].Text = this.ToLocalString(agetn.BeginnUTC_Zeitraum.ToLocalTime());
                        tlviAG.SubItems[chTendep.Index].Text = this.ToLocalString(agetn.EndeUTC_Zeitraum.ToLocalTime());
                        tlviAG.SubItems[chTbeginni.Index].Text = this.ToLocalString(agetn.BeginnIstUTC_Zeitraum.ToLocalTime());
                        tlviAG.SubItems[chTendei.Index].Text = this.ToLocalString(agetn.EndeIstUTC_Zeitraum.ToLocalTime());


                        // Only own-work steps feed the basis for the value share: total and
                        // in-period planned costs and planned times.
                        if (agetn.Eigenleistung)
                        {
                            wertgef_pl += agetn.Plankosten;

                            wertgef_pl_f += agetn.Plankosten_Zeitraum;

                            planzeiten += agetn.PlanNettoSekunden;

                            planzeiten_pl_f += agetn.PlanNettoSekunden_Zeitraum;
                        }
                        else
                        {
                            plankosten_pl_f += agetn.Plankosten_Zeitraum;
                        }

                        decimal prognoseUndPlan_f;
                        decimal prognoseUndPlan;
                        // A finished step forecasts its actual figures; an open step forecasts the
                        // larger of actual and plan, e.g. plan 100 and actual 120 gives 120.
                        if (agetn.Abgeschlossen)
                        {
                            tlviAG.SubItems[chThinweis.Index].Text = Sprachtools.Translate("abgeschlossen");
                            prognoseUndPlan_f = agetn.Istkosten_Zeitraum;
                            prognoseUndPlan = agetn.IstNettoSekunden_Zeitraum;
                        }
                        else
                        {
                            tlviAG.SubItems[chThinweis.Index].Text = (agetn.IstNettoSekunden_Zeitraum > 0) ? Sprachtools.Translate("läuft") : Sprachtools.Translate("nicht begonnen");
                            prognoseUndPlan_f = Math.Max(agetn.Istkosten_Zeitraum, agetn.Plankosten_Zeitraum);
                            prognoseUndPlan = Math.Max(agetn.IstNettoSekunden_Zeitraum, agetn.PlanNettoSekunden_Zeitraum);
                        }

                        prognose_f += prognoseUndPlan_f;
                        prognose_zeit_f += prognoseUndPlan;

                        tlviAG.SubItems[chTprognk.Index].Text = prognoseUndPlan_f.ToString(NKSpreis);
                        tlviAG.SubItems[chTprognz.Index].Text = WertEinheit.Time2String(Math.Round(prognoseUndPlan), 14);

                        // Step rows pass decimal.MaxValue as the value, so the two value
                        // comparisons in CheckKosten can never mark them; only
                        // plan-versus-forecast and plan-versus-actual apply.
                        CheckKosten(tlviAG, decimal.MaxValue, agetn.Plankosten_Zeitraum, agetn.Istkosten_Zeitraum, prognoseUndPlan_f);
                    }
                }

                // The order value is split by the first available ratio: in-period to total
                // own-work plan cost, then plan time. For example, 10 000 × 1 000 / 4 000 gives 2
                // 500.
                if (wertgef_pl > 0)
                {
                    wertgef = fbaufgl.Auftragswert * wertgef_pl_f / wertgef_pl;
                }
                else if (planzeiten > 0)
                {
                    wertgef = fbaufgl.Auftragswert * planzeiten_pl_f / planzeiten;
                }
                else if (fbaufgl.IstNettoSekunden > 0)
                {
                    // With no own-work plan data, the share follows actual time in the period
                    // against total actual time.
                    wertgef = fbaufgl.Auftragswert * fbaufgl.IstNettoSekunden_Zeitraum / fbaufgl.IstNettoSekunden;
                }
                else
                {
                    // When none of the three bases is positive, the whole order value counts for
                    // the period.
                    wertgef = fbaufgl.Auftragswert;
                }

                tlviFBA.SubItems[chTwertant.Index].Text = wertgef.ToString(NKSpreis);
                tlviFBA.SubItems[chTprognk.Index].Text = prognose_f.ToString(NKSpreis);
                tlviFBA.SubItems[chTprognz.Index].Text = WertEinheit.Time2String(Math.Round(prognose_zeit_f), 14);
                tlviFBA.SubItems[chThinweis.Index].Text = fbaufgl.FAstatus;
                tlviFBA.SubItems[chTzn.Index].Text = fbaufgl.FAzn;

                // The header row is checked against its value share, so forecasts or plans above
                // that share turn red.
                CheckKosten(tlviFBA, wertgef, fbaufgl.Plankosten_Zeitraum, fbaufgl.Istkosten_Zeitraum, prognose_f);
            }
        }

        /// <summary>
        /// Marks cells red for four overruns: plan or forecast above the value, forecast above
        /// plan, and actual above plan. It never resets colours, so a cell hit by several checks
        /// stays red. For example, plan 100, actual 110 and forecast 120 marks plan, actual and
        /// forecast.
        /// </summary>
        private void CheckKosten(TreeListViewItem tlvi, decimal aw, decimal plankosten, decimal istkosten, decimal prognose)
        {
            if (aw < plankosten)
            {
                tlvi.SubItems[chTwertant.Index].ForeColor = Color.Red;
                tlvi.SubItems[chTplank.Index].ForeColor = Color.Red;
            }
            if (aw < prognose)
            {
                tlvi.SubItems[chTwertant.Index].ForeColor = Color.Red;
                tlvi.SubItems[chTprognk.Index].ForeColor = Color.Red;
            }
            if (plankosten < prognose)
            {
                tlvi.SubItems[chTplank.Index].ForeColor = Color.Red;
                tlvi.SubItems[chTprognk.Index].ForeColor = Color.Red;
            }
            if (plankosten < istkosten)
            {
                tlvi.SubItems[chTplank.Index].ForeColor = Color.Red;
                tlvi.SubItems[chTistk.Index].ForeColor = Color.Red;
            }
        }



        /// <summary>
        /// Walks the machines in key order alongside monateSortiert, which must be sorted ascending
        /// by LefMaschineID because the cursor only moves forward. Missing month records are
        /// created and inserted into the caller's list.
        /// </summary>
        private void FillMaschinenLV(List<LEFmaschinenMonat> monateSortiert, SortedList<int, LEFmaschine> lmSortiert, DateTime monat, DateTime utcNow)
        {
            // The cursor is shared across all machines and keeps its position between iterations.
            int veryDirtyHack = 0;
            LEFmaschinenMonat lmo = null;

            lvMaschinen.Items.Clear();
            foreach (KeyValuePair<int, LEFmaschine> kvp in lmSortiert)
            {
                ListViewItem lvi = new ListViewItem(new String[lvMaschinen.Columns.Count]);
                lvi.UseItemStyleForSubItems = false;

                // Advances while the machine key is larger, stopping at the last index at most.
                // For example, machines 3, 5, 7 and records 3, 7: key 5 stops on record 7, which
                // does not match, so a new record is inserted there.
                for (; (veryDirtyHack < monateSortiert.Count - 1) && (kvp.Key > (monateSortiert[veryDirtyHack].LefMaschineID)); veryDirtyHack++) ;
                if (veryDirtyHack < monateSortiert.Count && (kvp.Key == monateSortiert[veryDirtyHack].LefMaschineID))
                {
                    lmo = monateSortiert[veryDirtyHack];
                }
                else
                {
                    // An empty list also ends here: the cursor stays 0 and the new record becomes
                    // the first entry.
                    lmo = LEFmaschinenMonat.NeuerMaschinenMonat(monat, kvp.Key, false);
                    monateSortiert.Insert(veryDirtyHack, lmo);
                }

                // In both branches the entry at the cursor is lmo, so this computes the record
                // shown in the row, passing the caller's current UTC time.
                monateSortiert[veryDirtyHack].BerechneFallsNotwendig(utcNow);

                Maschine2lvi(kvp.Value, lmo, lvi);

                lvMaschinen.Items.Add(lvi);
            }

            // Rows are added one by one in the loop and shown and sorted once afterwards.
            lvMaschinen.Items.ShowAddedListViewItems();
            lvMaschinen.SortBy();
        }

        /// <summary>
        /// Normalises the range after the start date is left: clamps the start, keeps the end
        /// between the start and five years later, then widens both to whole months.
        /// </summary>
        private void dt_Von_Leave(object sender, EventArgs e)
        {
            // With no start date nothing is adjusted, not even the end date.
            if (dt_Von.ZephirValue == null)
            {
                return;
            }

            // The start is clamped into the MINDATE to MAXDATE window.
            if (dt_Von.ZephirValue.Date < LeitstandEF.MINDATE)
            {
                dt_Von.ZephirValue = LeitstandEF.MINDATE;
            }
            else if (dt_Von.ZephirValue.Date > LeitstandEF.MAXDATE)
            {
                dt_Von.ZephirValue = LeitstandEF.MAXDATE;
            }

            // An end before the start is moved up to the start date.
            if ((dt_Bis.ZephirValue != null) && (dt_Bis.ZephirValue.Date < dt_Von.ZephirValue.Date))
            {
                dt_Bis.ZephirValue = new ZephirDate(dt_Von.ZephirValue.Date);
            }

            if (dt_Bis.ZephirValue != null)
            {
                // The five-year cap is applied before the start is moved back to day 1, so the
                // final span can slightly exceed five years.
                if (dt_Bis.ZephirValue.Date > dt_Von.ZephirValue.Date.AddYears(5))
                {
                    dt_Bis.ZephirValue = new ZephirDate(dt_Von.ZephirValue.Date.AddYears(5));
                }
            }


            // Moves the start back to day 1: a start on day 17 goes back 16 days.
            dt_Von.ZephirValue = dt_Von.ZephirValue.Date.AddDays(1 - dt_Von.ZephirValue.Date.Day);
            if (dt_Bis.ZephirValue != null)
            {
                // Moves the end to its month's last day: day 10 becomes day 10 of the next month,
                // then steps back 10 days to the last day of the original month.
                DateTime monatBis = dt_Bis.ZephirValue.Date.AddMonths(1);
                dt_Bis.ZephirValue = monatBis.AddDays(-monatBis.Day);
            }
        }
    }
}
