/*
 * Event handlers for the working-time form. As focus moves between group boxes, they switch which
 * one is active. They pass list view add, edit and delete requests on behind an edit-mode gate.
 * They keep the period radio buttons mutually exclusive while locking or unlocking the date, month
 * and year pickers, and they write holiday account fields back to the loaded employee. Most period
 * handlers reload attendance at once and clear geladen; tcFormular_SelectedIndexChanged later
 * reads geladen and zeitkontogeladen to choose between MaskenLaden and reloading only the current
 * tab's lists.
 */
using DatabaseLibrary.Base;
using PersonalModul.Leiharbeiter;
using PersonalModul.Projektstunden;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace PersonalModul.Arbeitszeiterfassung
{
    public partial class ArbeitszeitFormular : WindowsControlLibrary.Base.ZephirBaseForm2
    {
        /// <summary>
        /// Standard disposal: the designer's components container is disposed only on an explicit
        /// Dispose, not from a finalizer, and the base form is always disposed afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Leaving the absence group hands activation back to the personnel group box in the search
        /// panel, so that one stays highlighted while focus is elsewhere.
        /// </summary>
        private void FehlzeitenGroupBox_LostFocus(object sender, System.EventArgs e)
        {
            // With neither an employee nor a temporary worker loaded, the activation state is left
            // unchanged and the buttons are not refreshed.
            if (personal == null && leiharbeiter == null)
            {
                return;
            }
            ucSuchPanel.PersonalGroupBox.Activated = true;
            UrlaubGroupBox.Activated = false;
            KrankmeldGroupBox.Activated = false;
            FehlzeitenGroupBox.Activated = false;
            AnwesenheitenGroupBox.Activated = false;
            UpdateButtons();
        }

        /// <summary>
        /// Entering the sick-note group makes it the only active group box of the five;
        /// UpdateButtons then refreshes the toolbar for that group.
        /// </summary>
        private void KrankmeldGroupBox_GotFocus(object sender, System.EventArgs e)
        {
            if (personal == null && leiharbeiter == null)
            {
                return;
            }
            ucSuchPanel.PersonalGroupBox.Activated = false;
            UrlaubGroupBox.Activated = false;
            KrankmeldGroupBox.Activated = true;
            FehlzeitenGroupBox.Activated = false;
            AnwesenheitenGroupBox.Activated = false;
            UpdateButtons();
        }

        /// <summary>
        /// Same hand-back as for the absence group: the personnel group box becomes active again
        /// and every list group is deactivated.
        /// </summary>
        private void KrankmeldGroupBox_LostFocus(object sender, System.EventArgs e)
        {
            if (personal == null && leiharbeiter == null)
            {
                return;
            }
            ucSuchPanel.PersonalGroupBox.Activated = true;
            UrlaubGroupBox.Activated = false;
            KrankmeldGroupBox.Activated = false;
            FehlzeitenGroupBox.Activated = false;
            AnwesenheitenGroupBox.Activated = false;
            UpdateButtons();
        }

        // The lists' dialogs store at once and their Neu enters the edit mode itself: outside the edit mode only
        // where Bearbeiten is on.
        private void lvAnwesenheiten_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            AnwesenheitBearbeiten();
        }

        private void lvAnwesenheiten_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            AnwesenheitNeu();
        }

        private void lvAnwesenheiten_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            AnwesenheitenLöschen();
        }


        /// <summary>
        /// Same gate as for the attendance list: the request is dropped silently unless editing
        /// mode is on or the edit toolbar button is enabled.
        /// </summary>
        private void lvFehlzeiten_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            FehlzeitBearbeiten();
        }

        private void lvFehlzeiten_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            FehlzeitNeu();
        }

        private void lvFehlzeiten_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            FehlzeitLöschen();
        }

        /// <summary>
        /// A changed selection can change which toolbar actions apply, so the buttons are refreshed
        /// on every change.
        /// </summary>
        private void lvFehlzeiten_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Sick notes use the same edit gate as the other lists before being passed to their edit,
        /// add or delete method.
        /// </summary>
        private void lvKrankmeldung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            KrankmeldungBearbeiten();
        }

        private void lvKrankmeldung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            KrankmeldungNeu();
        }

        private void lvKrankmeldung_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            KrankmeldungLöschen();
        }

        private void lvKrankmeldung_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Holiday entries follow the same gate; a blocked request does nothing and shows no
        /// message.
        /// </summary>
        private void lvUrlaub_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            UrlaubBearbeiten();
        }

        private void lvUrlaub_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            UrlaubNeu();
        }

        private void lvUrlaub_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            UrlaubLöschen();
        }

        /// <summary>
        /// The attendance list can hold both attendance and absence rows. Whether the row's Tag is
        /// an Abwesenheit or an Anwesenheit decides which context menu entries are enabled.
        /// </summary>
        private void lvAnwesenheiten_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // While inserting, a selection change is ignored entirely; with an empty selection
            // only the buttons are refreshed and the context menu is left as it was.
            if (inserting || lvAnwesenheiten.SelectedItems.Count < 1)
            {
                if (lvAnwesenheiten.SelectedItems.Count < 1)
                {
                    UpdateButtons();
                }
                return;
            }
            UpdateButtons();
            if (lvAnwesenheiten.SelectedItems[0].Tag == null)
            {
                return;
            }
            // For an absence row, context menu entries 1 and 2 are disabled and the rest are left
            // as they were.
            if (lvAnwesenheiten.SelectedItems[0].Tag.GetType() == typeof(Abwesenheit))
            {
                lvAnwesenheiten.ContextMenu.MenuItems[1].Enabled = false;
                lvAnwesenheiten.ContextMenu.MenuItems[2].Enabled = false;
                return;
            }
            // For an attendance row, every context menu entry is enabled again, which undoes what
            // an earlier absence row disabled.
            if (lvAnwesenheiten.SelectedItems[0].Tag.GetType() == typeof(Anwesenheit))
            {
                for (int j = 0; j < lvAnwesenheiten.ContextMenu.MenuItems.Count; j++)
                {
                    lvAnwesenheiten.ContextMenu.MenuItems[j].Enabled = true;
                }
            }
        }


        /// <summary>
        /// Builds a sick-day overview for every active employee who is not an applicant and has a
        /// PersID above 1, then opens it in a preview window; with no such employee nothing is
        /// shown.
        /// </summary>
        private void miAlleKrankTage_Click(object sender, System.EventArgs e)
        {
            System.Collections.IList mitarbeiter = dbConn.getSingleColumn("select PersID from Personal where PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0 ");
            if (mitarbeiter.Count == 0)
            {
                return;
            }
            // The DataSet and table names and the four column names are what the preview receives
            // together with the DataSet.
            DataSet ds = new DataSet("Krankentageliste");
            DataTable tab = new DataTable("Krankentageliste");
            DataColumn col_0 = new DataColumn("dcPersNr", typeof(string));
            DataColumn col_1 = new DataColumn("dcPersVollName", typeof(string));
            DataColumn col_2 = new DataColumn("dcKrankVorJahr", typeof(int));
            DataColumn col_3 = new DataColumn("dcKrankAktJahr", typeof(int));
            tab.Columns.Add(col_0);
            tab.Columns.Add(col_1);
            tab.Columns.Add(col_2);
            tab.Columns.Add(col_3);
            foreach (string idPers in mitarbeiter)
            {
                // BuchungsmonatAusgeben runs before KrankListe is built because KrankListe reads
                // dtBuchungsmonat and nurJahr; with nurJahr set, month 0 is passed instead of the
                // booking month.
                Personal p = new Personal(int.Parse(idPers));
                BuchungsmonatAusgeben(p, null);
                KrankListe krank = new KrankListe(p, (nurJahr ? 0 : dtBuchungsmonat.Month), dtBuchungsmonat.Year, cbGebuchtKrank.Checked);
                DataRow row = tab.NewRow();
                row[col_0] = p.Nummer;
                row[col_1] = p.VollName;
                // Previous-year days include the employee's carried-over sick days: for example, 5
                // days from KrankListe plus a carry-over of 2 gives 7.
                row[col_2] = krank.TageVJ() + p.KranktageVortrag;
                // Only the first element of the array returned by TageAkt is used for the
                // current-year column.
                row[col_3] = krank.TageAkt()[0];
                tab.Rows.Add(row);
            }
            ds.Tables.Add(tab);
            //Preview anzeigen
            MdiHelper.AddChild(new FormularModul.PreviewForm(user, FormularModul.ModulNummer.PersonalModul, FormularModul.Formular.Maske.fmLeer, FormularModul.Formular.SubMaske.ssDlg_Preview_Krankentage, 0, null, null, -1, ds)
            {
                Caption = "Zeitwirtschaft/Krankentage : Alle".Translate()
            }, this);
        }

        private void miEinzel_Click(object sender, System.EventArgs e)
        {
            Einzeldruck();
        }


        /// <summary>
        /// A click on the print drop-down button opens its menu and is not passed to the base
        /// handler; every other toolbar item goes to the base class.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsDruckenDropDown)
            {
                tsDruckenDropDown.ShowDropDown();
                return;
            }
            base.OnToolstripItemClick(e);
        }

        /// <summary>
        /// Both the toolbar-print and the tab-print key bindings open the print drop-down, and
        /// returning true keeps the base form from handling the key as well.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.KeyToolbarPrint))
            {
                this.tsDruckenDropDown.ShowDropDown();
                return true;
            }

            if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.KeyTabPrint))
            {
                this.tsDruckenDropDown.ShowDropDown();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The period radio buttons are kept mutually exclusive by hand: each handler unchecks the
        /// others when it becomes checked. Current date locks the date, month and year pickers and
        /// reloads attendance at once.
        /// </summary>
        private void raAktDatum_CheckedChanged(object sender, System.EventArgs e)
        {
            if (raAktDatum.Checked == true)
            {
                raAuswahlDatum.Checked = false;
                raLfdMonat.Checked = false;
                raAuswahlMonat.Checked = false;
                raLfdJahr.Checked = false;
                raAuswahlJahr.Checked = false;
                raFolgemonat.Checked = false;
                raFolgejahr.Checked = false;
                cobMonat.Protected = true;
                cobJahr.Protected = true;
                ucDateAnzeige.Protected = true;
                AnwesenheitenLaden();
            }
            // Clearing geladen in every case, checked or not, makes the next tab change run
            // MaskenLaden instead of reloading only the tab's lists.
            geladen = false;
        }

        /// <summary>
        /// A chosen date unlocks only the date picker; attendance is reloaded only when a date is
        /// already entered, otherwise ucDateAnzeige_ContentChanged loads once one is entered.
        /// </summary>
        private void raAuswahlDatum_CheckedChanged(object sender, System.EventArgs e)
        {
            if (raAuswahlDatum.Checked == true)
            {
                raAktDatum.Checked = false;
                raLfdMonat.Checked = false;
                raAuswahlMonat.Checked = false;
                raLfdJahr.Checked = false;
                raAuswahlJahr.Checked = false;
                raFolgemonat.Checked = false;
                raFolgejahr.Checked = false;
                cobMonat.Protected = true;
                cobJahr.Protected = true;
                ucDateAnzeige.Protected = false;
                if (ucDateAnzeige.ZephirValue != null)
                {
                    AnwesenheitenLaden();
                }
            }
            geladen = false;
        }

        /// <summary>
        /// A chosen year always comes with a chosen month: raAuswahlMonat is checked here, so the
        /// test below always finds it checked and the month combo ends up unlocked. The year combo
        /// is unlocked as well.
        /// </summary>
        private void raAuswahlJahr_CheckedChanged(object sender, System.EventArgs e)
        {
            if (raAuswahlJahr.Checked == true)
            {
                raAktDatum.Checked = false;
                raAuswahlDatum.Checked = false;
                raLfdJahr.Checked = false;
                raFolgejahr.Checked = false;
                raLfdMonat.Checked = false;
                raFolgemonat.Checked = false;
                raAuswahlMonat.Checked = true;
                ucDateAnzeige.Protected = true;
                if (raAuswahlMonat.Checked == true)
                {
                    cobMonat.Protected = false;
                }
                else
                {
                    cobMonat.Protected = true;
                }
                cobJahr.Protected = false;
                // The month combo is refilled before attendance loads, so the months offered fit
                // the year selection.
                ComboMonateLaden();
                AnwesenheitenLaden();
            }
            geladen = false;
        }

        /// <summary>
        /// A chosen month needs one of the three year options. If none is checked, the current year
        /// is checked as the default. This handler unlocks the pickers but loads nothing itself.
        /// </summary>
        private void raAuswahlMonat_CheckedChanged(object sender, System.EventArgs e)
        {
            if (raAuswahlMonat.Checked == true)
            {
                raAktDatum.Checked = false;
                raAuswahlDatum.Checked = false;
                raLfdMonat.Checked = false;
                raFolgemonat.Checked = false;
                if (!raLfdJahr.Checked && !raAuswahlJahr.Checked && !raFolgejahr.Checked)
                {
                    raLfdJahr.Checked = true;
                    raFolgejahr.Checked = false;
                    raAuswahlJahr.Checked = false;
                }
                ucDateAnzeige.Protected = true;
                // The year combo stays editable only when the year option is the chosen-year one;
                // with current or following year it is locked.
                if (raAuswahlJahr.Checked == true)
                {
                    cobJahr.Protected = false;
                }
                else
                {
                    cobJahr.Protected = true;
                }
                cobMonat.Protected = false;
            }
            geladen = false;
        }

        /// <summary>
        /// Following year locks the year combo but keeps a chosen month, so the month combo is
        /// unlocked, refilled and attendance reloaded.
        /// </summary>
        private void raFolgejahr_CheckedChanged(object sender, System.EventArgs e)
        {
            if (raFolgejahr.Checked == true)
            {
                raAktDatum.Checked = false;
                raAuswahlDatum.Checked = false;
                raAuswahlJahr.Checked = false;
                raLfdJahr.Checked = false;
                raLfdMonat.Checked = false;
                raFolgemonat.Checked = false;
                raAuswahlMonat.Checked = true;
                ucDateAnzeige.Protected = true;
                cobJahr.Protected = true;
                if (raAuswahlMonat.Checked != true)
                {
                    cobMonat.Protected = true;
                }
                else
                {
                    cobMonat.Protected = false;
                }
                ComboMonateLaden();
                AnwesenheitenLaden();
            }
            geladen = false;
        }

        /// <summary>
        /// Following month needs no picker, so the date, month and year controls are all locked
        /// before attendance is reloaded.
        /// </summary>
        private void raFolgemonat_CheckedChanged(object sender, System.EventArgs e)
        {
            if (raFolgemonat.Checked == true)
            {
                raAktDatum.Checked = false;
                raAuswahlDatum.Checked = false;
                raAuswahlMonat.Checked = false;
                raLfdJahr.Checked = false;
                raAuswahlJahr.Checked = false;
                raFolgejahr.Checked = false;
                raLfdMonat.Checked = false;
                ucDateAnzeige.Protected = true;
                cobJahr.Protected = true;
                cobMonat.Protected = true;
                AnwesenheitenLaden();
            }
            geladen = false;
        }

        /// <summary>
        /// The selected year text is copied into strJahr on every change of this option, checked or
        /// unchecked, before the checked test below.
        /// </summary>
        private void raLfdJahr_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cobJahr.SelectedIndex > -1)
            {
                strJahr = cobJahr.SelectedItem.ToString();
            }
            if (raLfdJahr.Checked == true)
            {
                raAktDatum.Checked = false;
                raAuswahlDatum.Checked = false;
                raAuswahlJahr.Checked = false;
                raFolgejahr.Checked = false;
                raLfdMonat.Checked = false;
                raFolgemonat.Checked = false;
                // Current year, like the other year options, checks the chosen-month option, so
                // the month combo becomes editable while the year combo stays locked.
                raAuswahlMonat.Checked = true;
                ucDateAnzeige.Protected = true;
                cobJahr.Protected = true;
                if (raAuswahlMonat.Checked != true)
                {
                    cobMonat.Protected = true;
                }
                else
                {
                    cobMonat.Protected = false;
                }
                ComboMonateLaden();
                AnwesenheitenLaden();
            }
            geladen = false;
        }

        /// <summary>
        /// Current month, like following month, locks all three pickers and reloads attendance
        /// straight away.
        /// </summary>
        private void raLfdMonat_CheckedChanged(object sender, System.EventArgs e)
        {
            if (raLfdMonat.Checked == true)
            {
                raAktDatum.Checked = false;
                raAuswahlDatum.Checked = false;
                raAuswahlMonat.Checked = false;
                raLfdJahr.Checked = false;
                raAuswahlJahr.Checked = false;
                raFolgemonat.Checked = false;
                raFolgejahr.Checked = false;
                ucDateAnzeige.Protected = true;
                cobJahr.Protected = true;
                cobMonat.Protected = true;
                AnwesenheitenLaden();
            }
            geladen = false;
        }

        /// <summary>
        /// Every change of the date control reloads attendance, whichever period option is checked,
        /// and marks the loaded masks as stale.
        /// </summary>
        private void ucDateAnzeige_ContentChanged(object sender, System.EventArgs e)
        {
            AnwesenheitenLaden();
            geladen = false;
        }

        /// <summary>
        /// Entering the holiday group makes it the only active group box; leaving it hands
        /// activation back to the personnel group box.
        /// </summary>
        private void UrlaubGroupBox_GotFocus(object sender, System.EventArgs e)
        {
            if (personal == null && leiharbeiter == null)
            {
                return;
            }
            ucSuchPanel.PersonalGroupBox.Activated = false;
            UrlaubGroupBox.Activated = true;
            KrankmeldGroupBox.Activated = false;
            FehlzeitenGroupBox.Activated = false;
            AnwesenheitenGroupBox.Activated = false;
            UpdateButtons();
        }

        private void UrlaubGroupBox_LostFocus(object sender, System.EventArgs e)
        {
            if (personal == null && leiharbeiter == null)
            {
                return;
            }
            ucSuchPanel.PersonalGroupBox.Activated = true;
            UrlaubGroupBox.Activated = false;
            KrankmeldGroupBox.Activated = false;
            FehlzeitenGroupBox.Activated = false;
            AnwesenheitenGroupBox.Activated = false;
            UpdateButtons();
        }

        /// <summary>
        /// Event-Handler für SelectedIndexChanged wird ausgelöst, wenn in der ListView ein anderer Eintrag gewählt wurde.
        /// </summary>
        public void UrlaubListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Each tab Enter handler sets aktRolle to that tab's code, applies the tab's read-only
        /// state and renames the single-report menu item to fit the tab.
        /// </summary>
        private void tpAnwesenheiten_Enter(object sender, System.EventArgs e)
        {
            aktRolle = "B2";
            tpAnwesenheitenSchreibgeschützt();
            miEinzel.Text = "Einzelbericht Anwesenheiten".Translate();
        }

        private void tpFehlzeiten_Enter(object sender, System.EventArgs e)
        {
            aktRolle = "B5";
            tpFehlzeitenSchreibgeschützt();
            miEinzel.Text = "Einzelbericht Fehlzeiten".Translate();
        }

        /// <summary>
        /// The projects tab leaves the single-report text unchanged;
        /// tcFormular_SelectedIndexChanged disables the print drop-down on this tab.
        /// </summary>
        private void tpProjektstunden_Enter(object sender, System.EventArgs e)
        {
            aktRolle = "B3";
            tpProjektstundenSchreibgeschützt();
        }

        /// <summary>
        /// Only an admin with the field unlocked and an employee loaded can change the remaining
        /// previous-year holiday. The stored value excludes the carry-over: a shown 12 with 3
        /// carried over stores RestVJ 9.
        /// </summary>
        private void tbRestVJ_Leave(object sender, System.EventArgs e)
        {
            if (!tbRestVJ.Protected && isAdmin && personal != null)
            {
                personal.RestVJ = tbRestVJ.Value - Vortragsdaten.VortragUrlaub(personal);
                // The change is saved here, on Leave, and UpdateUrlaubskonto then refreshes the
                // shown account.
                personal.SaveUrlaub();
                UpdateUrlaubskonto();
            }
        }

        private void tbRestVJ_Validated(object sender, System.EventArgs e)
        {
            if (personal != null)
            {
                // Validated stores the shown value minus the carry-over, as Leave does; both
                // handlers write RestVJ for the same field.
                personal.RestVJ = tbRestVJ.Value - Vortragsdaten.VortragUrlaub(personal);
                UpdateUrlaubskonto();
            }
        }

        private void tpUrlaub_Enter(object sender, System.EventArgs e)
        {
            aktRolle = "B4";
            tpUrlaubSchreibgeschützt();
            miEinzel.Text = "Einzelbericht Urlaub".Translate();
        }

        /// <summary>
        /// Holiday days are written to the employee object and the account is recalculated, but
        /// nothing is saved in this handler.
        /// </summary>
        private void tbUrlaubstage_Validated(object sender, System.EventArgs e)
        {
            if (personal != null)
            {
                personal.AnzUtage = tbUrlaubstage.Value;
                UpdateUrlaubskonto();
            }
        }

        /// <summary>
        /// Uses the same admin and lock check as the remaining-days field. The change in expired
        /// days is moved into RestVJ before the new value is stored. For example, expired going
        /// from 2 to 5 lowers RestVJ by 3.
        /// </summary>
        private void tbVerfallen_Leave(object sender, System.EventArgs e)
        {
            if (!tbRestVJ.Protected && isAdmin && personal != null)
            {
                personal.RestVJ += personal.verfallenerUrl - tbVerfallen.Value;
                // This assignment has to come after the RestVJ line, which still needs the old
                // expired value for the difference.
                personal.verfallenerUrl = tbVerfallen.Value;
                personal.SaveUrlaub();
                UpdateUrlaubskonto();
            }
        }

        /// <summary>
        /// The carry-over tab leaves the single-report text unchanged, and the print drop-down is
        /// disabled on this tab.
        /// </summary>
        private void tpVortrag_Enter(object sender, System.EventArgs e)
        {
            aktRolle = "B7";
            tpVortragSchreibgeschützt();
        }

        private void tpZeitkonto_Enter(object sender, System.EventArgs e)
        {
            aktRolle = "B6";
            tpZeitkontoSchreibgeschützt();
            miEinzel.Text = "Einzelbericht Zeitkonto".Translate();
        }

        /// <summary>
        /// Extra holiday is written to the employee and the account refreshed, without a save in
        /// this handler.
        /// </summary>
        private void tbZusatzurlaub_Validated(object sender, System.EventArgs e)
        {
            if (personal != null)
            {
                personal.Zusatzurlaub = tbZusatzurlaub.Value;
                UpdateUrlaubskonto();
            }
        }

        /// <summary>
        /// Adapts the print menu to the selected tab and enables or disables the print drop-down.
        /// It then either reloads the whole form or only the current tab's lists.
        /// </summary>
        private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //    neues Ribbonmenu
            if (tcFormular.SelectedTab == tpUrlaub || tcFormular.SelectedTab == tpFehlzeiten)
            {
                // The absence tab offers the all-staff sick-day report; the holiday tab offers the
                // all-staff holiday entry instead. Neither tab shows the per-person or external
                // staff entries.
                if (tcFormular.SelectedTab == tpFehlzeiten)
                {
                    allepersAnwesenheit.Visible = false;
                    miAlleKrankTage.Visible = true;
                }
                else
                {
                    allepersAnwesenheit.Visible = true;
                    allepersAnwesenheit.Text = "alle Urlaube (Personal)".Translate();
                    miAlleKrankTage.Visible = false;
                }
                allepers.Visible = false;
                einzelpers.Visible = false;
                allefremdAnwesenheit.Visible = false;
            }
            else
            {
                miAlleKrankTage.Visible = false;
                // The per-person and all-staff entries are hidden on the time account tab. The two
                // remaining entries are renamed for time accounts there and for attendance on the
                // other tabs.
                allepers.Visible = tcFormular.SelectedTab != tpZeitkonto;
                einzelpers.Visible = tcFormular.SelectedTab != tpZeitkonto;
                allepersAnwesenheit.Visible = true;
                allefremdAnwesenheit.Visible = true;
                if (tcFormular.SelectedTab == tpZeitkonto)
                {
                    allepersAnwesenheit.Text = "alle Zeitkonten (Personal)".Translate();
                    allefremdAnwesenheit.Text = "alle Zeitkonten (Fremdp.)".Translate();
                }
                else
                {
                    allepersAnwesenheit.Text = "alle Anwesenheiten (Personal)".Translate();
                    allefremdAnwesenheit.Text = "alle Anwesenheiten (Fremdp.)".Translate();
                }
            }
            if (tcFormular.SelectedTab == tpZeitkonto)
            {
                Berufsgenossenschafft.Visible = true;
            }
            else
            {
                Berufsgenossenschafft.Visible = false;
            }
            //      Ende
            if (tcFormular.SelectedTab == tpProjektstunden)
            {
                // Resources load only when someone is loaded; one of the two ids may be null, and
                // both are passed through GetNullSafeID.
                if (personal != null || leiharbeiter != null)
                {
                    ucMitarbeiterRessourcen.Laden(personal.GetNullSafeID(), leiharbeiter.GetNullSafeID());
                }
                tsDruckenDropDown.Enabled = false;
            }
            else
            {
                tsDruckenDropDown.Enabled = true;
            }
            // Together with the block above, the print drop-down ends up disabled on the projects
            // and carry-over tabs and enabled on every other tab.
            if (tcFormular.SelectedTab == tpVortrag)
            {
                tsDruckenDropDown.Enabled = false;
            }
            else if (tcFormular.SelectedTab != tpProjektstunden)
            {
                tsDruckenDropDown.Enabled = true;
            }
            // A full MaskenLaden runs when a period change has cleared geladen, or when the time
            // account tab is opened before its data was loaded.
            if (!geladen || (tcFormular.SelectedTab == tpZeitkonto && !zeitkontogeladen))
            {
                MaskenLaden();
            }
            else if (tcFormular.SelectedTab == tpUrlaub || tcFormular.SelectedTab == tpFehlzeiten)
            {
                if (tcFormular.SelectedTab == tpUrlaub)
                {
                    UrlaubLaden();
                }
                else
                {
                    KrankmeldungLaden();
                    FehlzeitLaden();
                }
            }
            UpdateButtons();
        }
    }
}
