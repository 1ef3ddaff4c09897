/*
 * Handles the evaluation part of the Leitstand form. Checkbox handlers store notification and
 * collision options in userSettings, then refresh messages or reload. Two picker handlers keep the
 * selected Fertigungsauftrag and Technologie consistent. buAuswerten_Click collects matching
 * Fertigungsauftrag IDs for the date range and filters, loads their Zuordnungen and
 * Zeiterfassungen, and builds the auswertungen collection with AuswertungFA.Init.
 * AuswertungAnzeigen then rebuilds the list views from auswertungen and restores the previous
 * selection. AuswertungFA2Lvi and AuswertungAG2Lvi fill one row each, picking among precomputed
 * value sets according to cbNurZeitraum, cbNurFilter and rbSollIstVerhältnis. The *_Enabled flags
 * suppress handlers while code sets the controls, and isLoading stops settings from being written
 * while the form loads.
 */
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Auswertung;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BugReporterDialoge;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using DatabaseLibrary;

using PPS.Planung.Technologien;

using WaWi.Geschäftspartner;

using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using Microsoft.Win32;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public partial class LeitstandEinzelfertigungFormular : ZephirBaseForm2, IFertigungsauftragGetter
    {
        /// <summary>
        /// Benachrichtigung: Terminverletzung im Liefertermin
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbMTermineLieferdatum1_CheckedChanged(object sender, EventArgs e)
        {
            //Änderungen der Einstellung muss gesichert werden
            if (!isLoading)
            {
                // The setting is saved before the _Enabled check, so it is stored even when
                // cbMTermineLieferdatum2_CheckedChanged sets this box from code; only the
                // UpdateMeldungen call is skipped then.
                userSettings.MeldungTerminDeadline = cbMTermineLieferdatum1.Checked;
                userSettings.Save();
            }

            // This flag is false only while cbMTermineLieferdatum2_CheckedChanged checks this box
            // itself, so UpdateMeldungen runs once, from that handler, instead of twice.
            if (!cbMTermineLieferdatum1_CheckedChanged_Enabled)
                return;

            // The second option depends on the first: clearing the first also clears the second.
            // The flag stops the second handler from reacting and calling UpdateMeldungen a second
            // time.
            if (!cbMTermineLieferdatum1.Checked && cbMTermineLieferdatum2.Checked)
            {
                cbMTermineLieferdatum2_CheckedChanged_Enabled = false;
                cbMTermineLieferdatum2.Checked = false;
                cbMTermineLieferdatum2_CheckedChanged_Enabled = true;
            }

            UpdateMeldungen();
        }

        /// <summary>
        /// Benachrichtigung: Verminderung des Liefertermines durch
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbMTermineLieferdatum2_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the first checkbox, this handler writes no user setting, so the state of this
            // box is not kept in userSettings.
            if (!cbMTermineLieferdatum2_CheckedChanged_Enabled)
                return;

            // Checking the second option while the first is off turns the first on too. The first
            // handler still saves its setting, but it returns before UpdateMeldungen because its
            // flag is false.
            if (!cbMTermineLieferdatum1.Checked && cbMTermineLieferdatum2.Checked)
            {
                cbMTermineLieferdatum1_CheckedChanged_Enabled = false;
                cbMTermineLieferdatum1.Checked = true;
                cbMTermineLieferdatum1_CheckedChanged_Enabled = true;
            }

            UpdateMeldungen();
        }

        /// <summary>
        /// Benachrichtigung: Kosten des Fertigungsauftrages enthält unkalkulierte Sondermaschinenzeit
        /// oder liegt über Wert des Kundenauftrages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbMKostenAuftrag1_CheckedChanged(object sender, EventArgs e)
        {
            //Änderungen der Einstellung muss gesichert werden
            if (!isLoading)
            {
                // Saved only outside loading, so restoring the stored value into the checkbox does
                // not write it back.
                userSettings.MeldungKostenZuTeuer = cbMKostenAuftrag1.Checked;
                userSettings.Save();
            }

            if (!cbMKostenAuftrag1_CheckedChanged_Enabled)
                return;

            UpdateMeldungen();
        }

        /// <summary>
        /// Benachrichtigung Kosten einer Maschine gegenüber Maschinenstundensatz
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbMKostenAuslastung1_CheckedChanged(object sender, EventArgs e)
        {
            //Änderungen der Einstellung muss gesichert werden
            if (!isLoading)
            {
                // Same pattern as the other notification boxes: save outside loading, then refresh
                // messages unless suppressed.
                userSettings.MeldungKostenMaschinenauslastung = cbMKostenAuslastung1.Checked;
                userSettings.Save();
            }

            if (!cbMKostenAuslastung1_CheckedChanged_Enabled)
                return;

            UpdateMeldungen();
        }


        /// <summary>
        /// Änderungen der Einstellung muss gesichert werden
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbKollisionAufträge_CheckedChanged(object sender, EventArgs e)
        {
            // Nothing happens while loading, outside edit mode, or when the box already equals the
            // stored value. The last check stops a save and reload when the checkbox is set from
            // code to the value it already has.
            if (IsLoading || !editiermodus || cbKollisionAufträge.Checked == userSettings.KollisionInFertigungsauftrag)
                return;
            userSettings.KollisionInFertigungsauftrag = cbKollisionAufträge.Checked;
            userSettings.Save();
            // Neuladen runs only once data has been loaded, so toggling before the first load just
            // stores the option.
            if (geladen)
                Neuladen();
        }

        /// <summary>
        /// Änderungen der Einstellung muss gesichert werden
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbKollisionAG_CheckedChanged(object sender, EventArgs e)
        {
            // Same rule as cbKollisionAufträge: skip when loading, not editing or unchanged, else
            // save and reload if data is already loaded.
            if (IsLoading || !editiermodus || cbKollisionAG.Checked == userSettings.KollisionInArbeitsgang)
                return;
            userSettings.KollisionInArbeitsgang = cbKollisionAG.Checked;
            userSettings.Save();
            if (geladen)
                Neuladen();
        }

        /// <summary>
        ///  When a ListVeiw becomes focused all buttons will change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvZuordnungen_GotFocus(object sender, EventArgs e)
        {
            // UpdateButtons runs on focus so the buttons match whichever list is active.
            UpdateButtons();
        }

        /// <summary>
        /// When a ListVeiw becomes focused all buttons will change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvLefZuordnungen_GotFocus(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void uc_FA_AuswahlGeändert(object sender, EventArgs e)
        {
            // Suppresses uc_Technologie_AuswahlGeändert while the technology is set from code, so
            // that handler cannot react by clearing the order selection.
            uc_Technologie_AuswahlGeändert_Enabled = false;
            if (uc_FA.Fertigungsauftrag != null)
            {
                // Comparison uses the order's Stammtechnologie ID. The technology picker is only
                // replaced when it is empty or shows a different ID, which avoids reloading an
                // unchanged selection.
                int techID = uc_FA.Fertigungsauftrag.Technologie.GetStammtechnologieID();
                if (uc_Technologie.Technologie == null || uc_Technologie.Technologie.ID != techID)
                    uc_Technologie.Technologie = new Technologie(uc_FA.Fertigungsauftrag.Technologie.GetStammtechnologieID());
            }
            uc_Technologie_AuswahlGeändert_Enabled = true;
        }

        /// <summary>
        /// Änderung einer Technologie auswerten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uc_Technologie_AuswahlGeändert(object sender, EventArgs e)
        {
            // Returns for changes made by uc_FA_AuswahlGeändert itself.
            if (!uc_Technologie_AuswahlGeändert_Enabled)
                return;

            if (uc_FA.Fertigungsauftrag != null)
            {
                // If the technology is cleared while an order is selected, the order's own
                // Stammtechnologie is put back instead of dropping the order.
                if (uc_Technologie.Technologie == null)
                {
                    uc_FA_AuswahlGeändert(null, null);
                    return;
                }

                // A technology other than the order's Stammtechnologie makes the order selection
                // invalid, so the order picker is cleared. With no order selected, any technology
                // is accepted.
                if (uc_FA.Fertigungsauftrag.Technologie.GetStammtechnologieID() != uc_Technologie.Technologie.ID)
                    uc_FA.Fertigungsauftrag = null;
            }
        }

        #region Auswertung

        /// <summary>
        /// Button: Auswertung starten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buAuswerten_Click(object sender, System.EventArgs e)
        {
            // The button stays disabled for the whole run and is re-enabled at the end, also after
            // an error, so repeated clicks cannot start overlapping evaluations.
            if (!buAuswerten.Enabled)
                return;
            buAuswerten.Enabled = false;

            // Each filter ID is 0 when its picker has no selection.
            int agID = (uc_Arbeitsgang.Arbeitsgang == null) ? 0 : uc_Arbeitsgang.Arbeitsgang.ID;
            int faID = (uc_FA.Fertigungsauftrag == null) ? 0 : uc_FA.Fertigungsauftrag.ID;
            int apID = (uc_Auftrag.Beleg == null) ? 0 : uc_Auftrag.Beleg.ID;
            int kundeID = (uc_Kunde.Kunde == null) ? 0 : uc_Kunde.Kunde.ID;
            // The machine filter is not the resource ID itself but the LEF machine ID looked up
            // from it.
            int maID = (uc_Maschine.Ressource == null) ? 0 : LEFmaschine.LoadLEFmaschineID(uc_Maschine.Ressource.ID);
            // The article filter is used only when no order is selected and the technology has a
            // BasisArtikel with a DefaultVariante. A selected order therefore replaces the article
            // filter, and artID is 0 in every other case.
            int artID = (uc_Technologie.Technologie == null || uc_FA.Fertigungsauftrag != null || uc_Technologie.Technologie.BasisArtikel == null || uc_Technologie.Technologie.BasisArtikel.DefaultVariante == null) ? 0 : uc_Technologie.Technologie.BasisArtikel.DefaultVariante.ID;
            try
            {
                // Without both dates the method does nothing visible: no progress bar, no message,
                // and the previous auswertungen and lists stay as they were.
                if (dt_Bis.ZephirValue != null && dt_Von.ZephirValue != null)
                {
                    ProgressDialogAsync.StartProgressbar(ParentForm, Sprachtools.Translate("Auswertung gestartet..."));

                    SortedList<int, LEFlightWeightFertigungsauftrag> fas = new SortedList<int, LEFlightWeightFertigungsauftrag>();

                    // The end bound is the Bis date plus one day minus one minute, so a Bis date
                    // of day D covers D up to 23:59. Both loaders add into the same fas list, once
                    // from Zuordnungen and once from machine time records.
                    LEFzuordnung.LadeFaIDs(fas, dt_Von.ZephirValue.Date, dt_Bis.ZephirValue.Date.AddDays(1).AddMinutes(-1), kundeID, agID, artID, faID, maID, this, userSettings);
                    LEFmaschZeiterfassung.LadeFaIDs(fas, dt_Von.ZephirValue.Date, dt_Bis.ZephirValue.Date.AddDays(1).AddMinutes(-1), kundeID, agID, artID, faID, maID);

                    // Zuordnungen are loaded for all collected order IDs at once and then grouped
                    // into lists keyed by order ID.
                    SortedList<int, List<LEFzuordnung>> zuordnungen = LEFzuordnung.AufFertigungsaufträgeAufteilen(LEFzuordnung.ZurAuswertungLaden(fas.Keys, this, userSettings, true, true));

                    // Time records are loaded for the same set of order IDs, already grouped per
                    // order.
                    SortedList<int, List<ExtendedLEFmaschZeiterfassung>> zeiterfassungen = LEFmaschZeiterfassung.NachFertigungsaaufträgenSortiertLaden(fas.Keys);

                    // The same date range and the agID and maID filters are passed again, so Init
                    // can compute the period and filter variants of the values.
                    auswertungen = AuswertungFA.Init(fas, zuordnungen, zeiterfassungen, dt_Von.ZephirValue.Date, dt_Bis.ZephirValue.Date.AddDays(1).AddMinutes(-1), agID, maID, null);

                    AuswertungAnzeigen();

                    // On success the progress bar is closed here. The catch block closes it on
                    // failure.
                    ProgressDialogAsync.DisposeProgressbar();
                }
            }
            catch (Exception ex)
            {
                ProgressDialogAsync.DisposeProgressbar();
                // On failure the results and all four lists are cleared, so no partial or stale
                // evaluation stays visible.
                auswertungen = null;
                lvAG.Items.Clear();
                lvFA.Items.Clear();
                lvMO.Items.Clear();
                lvBelege.Items.Clear();

                using (ErrorDialog fehler = new ErrorDialog(ex, Sprachtools.S_Fehler, Sprachtools.Translate("Bei der Auswertung ist ein Fehler aufgetreten.")))
                {
                    fehler.ExitOnButtonClick = false;
                    fehler.ShowDialog(this);
                }
            }
            buAuswerten.Enabled = true;
        }

        /// <summary>
        /// Auswertung anzeigen
        /// </summary>
        private void AuswertungAnzeigen()
        {
            // The current selections are read before the lists are cleared, so they can be
            // selected again after the rebuild. Each default (0, MinValue) stands for no
            // selection.
            int selectedFaID = 0;
            ulong selectedAgIndex = 0;
            DateTime selectedMonat = DateTime.MinValue;
            int selectedBelegPos = 0;
            if (lvFA.SelectedItems.Count > 0)
                selectedFaID = ((AuswertungFA)lvFA.SelectedItems[0].Tag).FaID;
            if (lvAG.SelectedItems.Count > 0)
                selectedAgIndex = ((AuswertungAG)lvAG.SelectedItems[0].Tag).Index;
            if (lvMO.SelectedItems.Count > 0)
                selectedMonat = ((AuswertungMO)lvMO.SelectedItems[0].Tag).Monat;
            if (lvBelege.SelectedItems.Count > 0)
                selectedBelegPos = ((AuswertungBeleg)lvBelege.SelectedItems[0].Tag).BelegPosID;

            lvAG.Items.Clear();
            lvFA.Items.Clear();
            lvMO.Items.Clear();
            lvBelege.Items.Clear();

            // With no results, the lists stay empty and no selection is restored.
            if (auswertungen == null || auswertungen.Count == 0)
                return;

            #region FA

            foreach (AuswertungFA fa in auswertungen.Values)
            {
                // The item is created with one empty subitem per column, so every
                // SubItems[column.Index] access in AuswertungFA2Lvi finds a subitem.
                // UseItemStyleForSubItems is false so the per-cell colours and fonts take effect.
                ListViewItem lvi = new ListViewItem(new string[lvFA.Columns.Count]);
                lvi.UseItemStyleForSubItems = false;
                AuswertungFA2Lvi(fa, lvi, false);
                lvFA.Items.AddOptimiert(lvi);
            }

            // The sum row is built from all entries and added only when there is more than one
            // order. With a single order the sum would just repeat that row.
            ListViewItem ls = new ListViewItem(new string[lvFA.Columns.Count]);
            ls.UseItemStyleForSubItems = false;
            if (auswertungen.Count > 1)
            {
                AuswertungFA2Lvi(AuswertungFA.BerechnneSummeneintrag(auswertungen.Values), ls, false);
                lvFA.Items.AddOptimiert(ls);
            }

            // Sorting happens after all rows, including the sum row, are in the list, so the
            // reselect loop below works on the final order.
            lvFA.Items.ShowAddedListViewItems();
            lvFA.SortBy();

            foreach (ListViewItem lvi in lvFA.Items)
            {
                // Matching is by FaID. With no earlier selection, selectedFaID is 0, so only a row
                // whose FaID is 0 would be selected.
                if (((AuswertungFA)lvi.Tag).FaID == selectedFaID)
                {
                    lvi.Selected = true;
                    lvi.EnsureVisible();
                    break;
                }
            }
            #endregion

            #region AG

            foreach (ListViewItem lvi in lvAG.Items)
            {
                // The AG row is found again by its Index value, not by its position in the list.
                if (((AuswertungAG)lvi.Tag).Index == selectedAgIndex)
                {
                    lvi.Selected = true;
                    lvi.EnsureVisible();
                    break;
                }
            }
            #endregion

            #region Monate

            foreach (ListViewItem lvi in lvMO.Items)
            {
                // Months are matched by exact DateTime equality. The MinValue default matches only
                // a row whose Monat is MinValue.
                if (((AuswertungMO)lvi.Tag).Monat == selectedMonat)
                {
                    lvi.Selected = true;
                    lvi.EnsureVisible();
                    break;
                }
            }
            #endregion

            #region Belege

            foreach (ListViewItem lvi in lvBelege.Items)
            {
                // The Beleg row is found again by BelegPosID, with 0 as the no-selection default.
                if (((AuswertungBeleg)lvi.Tag).BelegPosID == selectedBelegPos)
                {
                    lvi.Selected = true;
                    lvi.EnsureVisible();
                    break;
                }
            }
            #endregion
        }

        /// <summary>
        /// Dates outside LeitstandEF.MINDATE..MAXDATE become an empty cell, so out-of-range values
        /// are not shown as dates. Other values are converted from UTC to local time and formatted
        /// with the default ToString format.
        /// </summary>
        private string ToLocalString(DateTime utc)
        {
            if (utc < LeitstandEF.MINDATE || utc > LeitstandEF.MAXDATE)
                return "";
            return utc.ToLocalTime().ToString();
        }

        /// <summary>
        /// Fills one order row. cbNurZeitraum picks the values limited to the date range, and
        /// cbNurFilter picks the values limited to the AG/machine filter, giving four value sets.
        /// With nurSollIst true only the two rate cells and their colours are updated, and Tag,
        /// texts and fonts of the other cells are left as they are.
        /// </summary>
        private void AuswertungFA2Lvi(AuswertungFA auswertungFA, ListViewItem lvi, bool nurSollIst)
        {
            decimal planSek;
            decimal istSek;
            decimal plankosten;
            decimal istkosten;

            if (cbNurZeitraum.Checked)
            {
                if (cbNurFilter.Checked)
                {
                    planSek = auswertungFA.PlanNettoSekunden_Zeitraum_Filter;
                    istSek = auswertungFA.IstNettoSekunden_Zeitraum_Filter;
                    plankosten = auswertungFA.Plankosten_Zeitraum_Filter;
                    istkosten = auswertungFA.Istkosten_Zeitraum_Filter;
                }
                else
                {
                    planSek = auswertungFA.PlanNettoSekunden_Zeitraum;
                    istSek = auswertungFA.IstNettoSekunden_Zeitraum;
                    plankosten = auswertungFA.Plankosten_Zeitraum;
                    istkosten = auswertungFA.Istkosten_Zeitraum;
                }
            }
            else
            {
                if (cbNurFilter.Checked)
                {
                    planSek = auswertungFA.PlanNettoSekunden_Filter;
                    istSek = auswertungFA.IstNettoSekunden_Filter;
                    plankosten = auswertungFA.Plankosten_Filter;
                    istkosten = auswertungFA.Istkosten_Filter;
                }
                else
                {
                    planSek = auswertungFA.PlanNettoSekunden;
                    istSek = auswertungFA.IstNettoSekunden;
                    plankosten = auswertungFA.Plankosten;
                    istkosten = auswertungFA.Istkosten;
                }
            }

            // Ratio mode shows actual as a percentage of plan. Example: plan 3600 s, actual 4500 s
            // gives 100*4500/3600 = 125.00 %, shown in red. The raw decimal goes into Tag.
            if (rbSollIstVerhältnis.Checked)
            {
                if (planSek > 0)
                {
                    decimal v = 100 * istSek / planSek;
                    lvi.SubItems[chFAzeitRate.Index].Text = v.ToString("n2") + " %";
                    lvi.SubItems[chFAzeitRate.Index].Tag = v;
                }
                else
                {
                    // With no planned time the ratio is undefined, so the cell shows " -- " and
                    // Tag is 0 instead of dividing by zero.
                    decimal v = 0;
                    lvi.SubItems[chFAzeitRate.Index].Text = " -- ";
                    lvi.SubItems[chFAzeitRate.Index].Tag = v;
                }

                if (plankosten > 0)
                {
                    decimal v = 100 * istkosten / plankosten;
                    lvi.SubItems[chFAkostenRate.Index].Text = v.ToString("n2") + " %";
                    lvi.SubItems[chFAkostenRate.Index].Tag = v;
                }
                else
                {
                    decimal v = 0;
                    lvi.SubItems[chFAkostenRate.Index].Text = " -- ";
                    lvi.SubItems[chFAkostenRate.Index].Tag = v;
                }
            }
            else
            {
                // Difference mode shows plan minus actual, so a negative value means more time or
                // cost than planned.
                lvi.SubItems[chFAzeitRate.Index].Text = WertEinheit.Time2String(planSek - istSek, 14);
                lvi.SubItems[chFAzeitRate.Index].Tag = planSek - istSek;
                lvi.SubItems[chFAkostenRate.Index].Text = (plankosten - istkosten).ToString(NKSpreis);
                lvi.SubItems[chFAkostenRate.Index].Tag = plankosten - istkosten;
            }

            // Red marks actual above plan, in both modes. Equal or lower values stay black.
            lvi.SubItems[chFAzeitRate.Index].ForeColor = (planSek < istSek ? System.Drawing.Color.Red : System.Drawing.Color.Black);
            lvi.SubItems[chFAkostenRate.Index].ForeColor = (plankosten < istkosten ? System.Drawing.Color.Red : System.Drawing.Color.Black);

            if (!nurSollIst)
            {
                lvi.Tag = auswertungFA;
                lvi.SubItems[chFA.Index].Text = auswertungFA.FAnummer;
                lvi.SubItems[chFA.Index].Tag = auswertungFA.FAnummerInt;
                lvi.SubItems[chFAartikel.Index].Text = auswertungFA.Artikel;
                lvi.SubItems[chFAwert.Index].Text = (auswertungFA.Auftragswert).ToString(NKSpreis);

                // The total and period-share cost columns are both filled from the filter or
                // non-filter set, whichever cbNurFilter selects. cbNurZeitraum only chooses the
                // date columns here and, below, which cost pair is bold.
                if (cbNurFilter.Checked)
                {
                    lvi.SubItems[chFAkostenPlan.Index].Text = auswertungFA.Plankosten_Filter.ToString(NKSpreis);
                    lvi.SubItems[chFAkostenIst.Index].Text = auswertungFA.Istkosten_Filter.ToString(NKSpreis);
                    lvi.SubItems[chFAkostenPlanAnt.Index].Text = auswertungFA.Plankosten_Zeitraum_Filter.ToString(NKSpreis);
                    lvi.SubItems[chFAkostenIstAnt.Index].Text = auswertungFA.Istkosten_Zeitraum_Filter.ToString(NKSpreis);
                    if (cbNurZeitraum.Checked)
                    {
                        lvi.SubItems[chFAbeginn.Index].Text = ToLocalString(auswertungFA.BeginnUTC_Zeitraum_Filter);
                        lvi.SubItems[chFAende.Index].Text = ToLocalString(auswertungFA.EndeUTC_Zeitraum_Filter);
                        lvi.SubItems[chFAbeginnIst.Index].Text = ToLocalString(auswertungFA.BeginnIstUTC_Zeitraum_Filter);
                        lvi.SubItems[chFAendeIst.Index].Text = ToLocalString(auswertungFA.EndeIstUTC_Zeitraum_Filter);
                    }
                    else
                    {
                        lvi.SubItems[chFAbeginn.Index].Text = ToLocalString(auswertungFA.BeginnUTC_Filter);
                        lvi.SubItems[chFAende.Index].Text = ToLocalString(auswertungFA.EndeUTC_Filter);
                        lvi.SubItems[chFAbeginnIst.Index].Text = ToLocalString(auswertungFA.BeginnIstUTC_Filter);
                        lvi.SubItems[chFAendeIst.Index].Text = ToLocalString(auswertungFA.EndeIstUTC_Filter);
                    }
                }
                else
                {
                    lvi.SubItems[chFAkostenPlan.Index].Text = auswertungFA.Plankosten.ToString(NKSpreis);
                    lvi.SubItems[chFAkostenIst.Index].Text = auswertungFA.Istkosten.ToString(NKSpreis);
                    lvi.SubItems[chFAkostenPlanAnt.Index].Text = auswertungFA.Plankosten_Zeitraum.ToString(NKSpreis);
                    lvi.SubItems[chFAkostenIstAnt.Index].Text = auswertungFA.Istkosten_Zeitraum.ToString(NKSpreis);
                    if (cbNurZeitraum.Checked)
                    {
                        lvi.SubItems[chFAbeginn.Index].Text = ToLocalString(auswertungFA.BeginnUTC_Zeitraum);
                        lvi.SubItems[chFAende.Index].Text = ToLocalString(auswertungFA.EndeUTC_Zeitraum);
                        lvi.SubItems[chFAbeginnIst.Index].Text = ToLocalString(auswertungFA.BeginnIstUTC_Zeitraum);
                        lvi.SubItems[chFAendeIst.Index].Text = ToLocalString(auswertungFA.EndeIstUTC_Zeitraum);
                    }
                    else
                    {
                        lvi.SubItems[chFAbeginn.Index].Text = ToLocalString(auswertungFA.BeginnUTC);
                        lvi.SubItems[chFAende.Index].Text = ToLocalString(auswertungFA.EndeUTC);
                        lvi.SubItems[chFAbeginnIst.Index].Text = ToLocalString(auswertungFA.BeginnIstUTC);
                        lvi.SubItems[chFAendeIst.Index].Text = ToLocalString(auswertungFA.EndeIstUTC);
                    }
                }

                // The pair matching the cbNurZeitraum choice is bold, so it is visible which costs
                // the rate columns are based on.
                if (cbNurZeitraum.Checked)
                {
                    lvi.SubItems[chFAkostenPlan.Index].Font = regularFont;
                    lvi.SubItems[chFAkostenIst.Index].Font = regularFont;
                    lvi.SubItems[chFAkostenPlanAnt.Index].Font = boldFont;
                    lvi.SubItems[chFAkostenIstAnt.Index].Font = boldFont;
                }
                else
                {
                    lvi.SubItems[chFAkostenPlan.Index].Font = boldFont;
                    lvi.SubItems[chFAkostenIst.Index].Font = boldFont;
                    lvi.SubItems[chFAkostenPlanAnt.Index].Font = regularFont;
                    lvi.SubItems[chFAkostenIstAnt.Index].Font = regularFont;
                }

                // The margin always uses the full Istkosten, whatever the filter and period
                // settings. Example: value 1000, actual costs 1200 gives -200 in red.
                lvi.SubItems[chFAwertIst.Index].Text = (auswertungFA.Auftragswert - auswertungFA.Istkosten).ToString(NKSpreis);
                lvi.SubItems[chFAwertIst.Index].ForeColor = (auswertungFA.Auftragswert < auswertungFA.Istkosten ? System.Drawing.Color.Red : System.Drawing.Color.Black);

                // The time cells use the selected variant of plan and actual seconds, and their
                // raw seconds go into Tag.
                lvi.SubItems[chFAzeitPlan.Index].Text = WertEinheit.Time2String(planSek, 14);
                lvi.SubItems[chFAzeitPlan.Index].Tag = planSek;
                lvi.SubItems[chFAzeitIst.Index].Text = WertEinheit.Time2String(istSek, 14);
                lvi.SubItems[chFAzeitIst.Index].Tag = istSek;

                lvi.SubItems[chFAzn.Index].Text = auswertungFA.FAzn;

                // Hourly rate is cost per second times 3600. Example: 500 over 7200 s gives 250.
                // Zero seconds gives 0 instead of a division by zero.
                if (planSek > 0)
                    lvi.SubItems[chFAkhSoll.Index].Text = (3600 * plankosten / planSek).ToString(NKSpreis);
                else
                    lvi.SubItems[chFAkhSoll.Index].Text = (0m).ToString(NKSpreis);

                if (istSek > 0)
                    lvi.SubItems[chFAkhIst.Index].Text = (3600 * istkosten / istSek).ToString(NKSpreis);
                else
                    lvi.SubItems[chFAkhIst.Index].Text = (0m).ToString(NKSpreis);

                // Set only while time recording runs; otherwise the cell keeps the empty text it
                // was created with.
                if (auswertungFA.ZeiterfassungLäuft)
                    lvi.SubItems[chFAzeLäuft.Index].Text = Sprachtools.Translate("läuft");

                // The sum row gets a light blue background on every cell, and its order number is
                // replaced by the text "Summe".
                if (auswertungFA.Summeneintrag)
                {
                    foreach (ListViewItem.ListViewSubItem lvs in lvi.SubItems)
                        lvs.BackColor = Color.LightBlue;
                    lvi.SubItems[chFA.Index].Text = Sprachtools.Translate("Summe");
                }
            }
        }

        /// <summary>
        /// Fills one AG row like AuswertungFA2Lvi, but it has no filter variant: only cbNurZeitraum
        /// chooses between full and period-limited values. The fonts of the four cost cells are set
        /// here for every call, including nurSollIst.
        /// </summary>
        private void AuswertungAG2Lvi(AuswertungAG auswertungAG, ListViewItem lvi, bool nurSollIst)
        {
            decimal planSek;
            decimal istSek;
            decimal plankosten;
            decimal istkosten;

            if (cbNurZeitraum.Checked)
            {
                planSek = auswertungAG.PlanNettoSekunden_Zeitraum;
                istSek = auswertungAG.IstNettoSekunden_Zeitraum;
                plankosten = auswertungAG.Plankosten_Zeitraum;
                istkosten = auswertungAG.Istkosten_Zeitraum;
                lvi.SubItems[chAGkostenPlan.Index].Font = regularFont;
                lvi.SubItems[chAGkostenIst.Index].Font = regularFont;
                lvi.SubItems[chAGkostenPlanAnt.Index].Font = boldFont;
                lvi.SubItems[chAGkostenIstAnt.Index].Font = boldFont;
            }
            else
            {
                planSek = auswertungAG.PlanNettoSekunden;
                istSek = auswertungAG.IstNettoSekunden;
                plankosten = auswertungAG.Plankosten;
                istkosten = auswertungAG.Istkosten;
                lvi.SubItems[chAGkostenPlan.Index].Font = boldFont;
                lvi.SubItems[chAGkostenIst.Index].Font = boldFont;
                lvi.SubItems[chAGkostenPlanAnt.Index].Font = regularFont;
                lvi.SubItems[chAGkostenIstAnt.Index].Font = regularFont;
            }

            // Same rate logic as for orders: percentage of plan with " -- " for zero plan, or plan
            // minus actual in difference mode.
            if (rbSollIstVerhältnis.Checked)
            {
                if (planSek > 0)
                {
                    decimal v = 100 * istSek / planSek;
                    lvi.SubItems[chAGzeitRate.Index].Text = v.ToString("n2") + " %";
                    lvi.SubItems[chAGzeitRate.Index].Tag = v;
                }
                else
                {
                    decimal v = 0;
                    lvi.SubItems[chAGzeitRate.Index].Text = " -- ";
                    lvi.SubItems[chAGzeitRate.Index].Tag = v;
                }

                if (plankosten > 0)
                {
                    decimal v = 100 * istkosten / plankosten;
                    lvi.SubItems[chAGkostenRate.Index].Text = v.ToString("n2") + " %";
                    lvi.SubItems[chAGkostenRate.Index].Tag = v;
                }
                else
                {
                    decimal v = 0;
                    lvi.SubItems[chAGkostenRate.Index].Text = " -- ";
                    lvi.SubItems[chAGkostenRate.Index].Tag = v;
                }
            }
            else
            {
                lvi.SubItems[chAGzeitRate.Index].Text = WertEinheit.Time2String(planSek - istSek, 14);
                lvi.SubItems[chAGzeitRate.Index].Tag = planSek - istSek;

                lvi.SubItems[chAGkostenRate.Index].Text = (plankosten - istkosten).ToString(NKSpreis);
                lvi.SubItems[chAGkostenRate.Index].Tag = plankosten - istkosten;
            }

            // Red whenever the actual time or cost exceeds the plan.
            lvi.SubItems[chAGzeitRate.Index].ForeColor = (planSek < istSek ? System.Drawing.Color.Red : System.Drawing.Color.Black);
            lvi.SubItems[chAGkostenRate.Index].ForeColor = (plankosten < istkosten ? System.Drawing.Color.Red : System.Drawing.Color.Black);

            if (!nurSollIst)
            {
                lvi.Tag = auswertungAG;
                lvi.SubItems[chAGpos.Index].Text = auswertungAG.PosNummer;
                lvi.SubItems[chAG.Index].Text = auswertungAG.AGbezeichnung;
                lvi.SubItems[chAGzuordnung.Index].Text = auswertungAG.ZuoBezeichnung;

                // Only Rüsten gets its own label. Every other Bearbeitungstyp is shown as
                // "Bearbeiten".
                lvi.SubItems[chAGbearbTyp.Index].Text = auswertungAG.BearbTyp == PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Rüsten ? Sprachtools.Translate("Rüsten") : Sprachtools.TranslateDom(Domain.PPS, "Bearbeiten");

                // Both the total and the period cost pairs are always shown. The font settings
                // below mark which pair the rate columns use.
                lvi.SubItems[chAGkostenPlan.Index].Text = auswertungAG.Plankosten.ToString(NKSpreis);
                lvi.SubItems[chAGkostenIst.Index].Text = auswertungAG.Istkosten.ToString(NKSpreis);
                lvi.SubItems[chAGkostenPlanAnt.Index].Text = auswertungAG.Plankosten_Zeitraum.ToString(NKSpreis);
                lvi.SubItems[chAGkostenIstAnt.Index].Text = auswertungAG.Istkosten_Zeitraum.ToString(NKSpreis);
                if (cbNurZeitraum.Checked)
                {
                    lvi.SubItems[chAGbeginn.Index].Text = ToLocalString(auswertungAG.BeginnUTC_Zeitraum);
                    lvi.SubItems[chAGende.Index].Text = ToLocalString(auswertungAG.EndeUTC_Zeitraum);
                    lvi.SubItems[chAGbeginnIst.Index].Text = ToLocalString(auswertungAG.BeginnIstUTC_Zeitraum);
                    lvi.SubItems[chAGendeIst.Index].Text = ToLocalString(auswertungAG.EndeIstUTC_Zeitraum);
                    lvi.SubItems[chAGkostenPlan.Index].Font = regularFont;
                    lvi.SubItems[chAGkostenIst.Index].Font = regularFont;
                    lvi.SubItems[chAGkostenPlanAnt.Index].Font = boldFont;
                    lvi.SubItems[chAGkostenIstAnt.Index].Font = boldFont;
                }
                else
                {
                    lvi.SubItems[chAGbeginn.Index].Text = ToLocalString(auswertungAG.BeginnUTC);
                    lvi.SubItems[chAGende.Index].Text = ToLocalString(auswertungAG.EndeUTC);
                    lvi.SubItems[chAGbeginnIst.Index].Text = ToLocalString(auswertungAG.BeginnIstUTC);
                    lvi.SubItems[chAGendeIst.Index].Text = ToLocalString(auswertungAG.EndeIstUTC);
                    lvi.SubItems[chAGkostenPlan.Index].Font = boldFont;
                    lvi.SubItems[chAGkostenIst.Index].Font = boldFont;
                    lvi.SubItems[chAGkostenPlanAnt.Index].Font = regularFont;
                    lvi.SubItems[chAGkostenIstAnt.Index].Font = regularFont;
                }

                // Hourly rates from the selected variant: cost times 3600 divided by seconds, or 0
                // when there are no seconds.
                if (planSek > 0)
                    lvi.SubItems[chAGkhSoll.Index].Text = (3600 * plankosten / planSek).ToString(NKSpreis);
                else
                    lvi.SubItems[chAGkhSoll.Index].Text = (0m).ToString(NKSpreis);

                if (istSek > 0)
                    lvi.SubItems[chAGkhIst.Index].Text = (3600 * istkosten / istSek).ToString(NKSpreis);
                else
                    lvi.SubItems[chAGkhIst.Index].Text = (0m).ToString(NKSpreis);

                // The raw seconds are stored in Tag next to the formatted time text.
                lvi.SubItems[chAGzeitSoll.Index].Text = WertEinheit.Time2String(planSek, 14);
                lvi.SubItems[chAGzeitSoll.Index].Tag = planSek;
                lvi.SubItems[chAGzeitIst.Index].Text = WertEinheit.Time2String(istSek, 14);
                lvi.SubItems[chAGzeitIst.Index].Tag = istSek;

                // The closed and running markers are only set when true; otherwise the cells stay
                // empty.
                if (auswertungAG.Abgeschlossen)
                    lvi.SubItems[chAGabgeschlossen.Index].Text = Sprachtools.Translate("abgeschl.");

                if (auswertungAG.ZeiterfassungLäuft)
                    lvi.SubItems[chAGzeLäuft.Index].Text = Sprachtools.Translate("läuft");
            }
        }
        #endregion
    }
}
