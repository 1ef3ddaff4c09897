/*
 * Handles the time range, navigation, layout and order selection of the FLSFein planning form. The
 * von, bis and goto date fields are clamped to FSLeitstand.MINDATE and MAXDATE, and von and bis
 * are kept no more than MAXYEARS apart. GotoTime widens and reloads the range when the target lies
 * outside it, then positions zeichnenPanel. The geladen flag blocks the navigation buttons and
 * keys until data is loaded, and tabAuswertungOderStatusAktiv controls the resize handlers.
 * AuftragEinplanen creates and saves allocations for a chosen order and lists them, and
 * SetAuftragUndBelegung fills the order details and the operation list for a given order ID.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
    public partial class FLSFein : WindowsControlLibrary.Base.ZephirBaseForm2
    {
        /// <summary>
        /// Zeigt alle Ressourcenbelegung in dem ausgewählten Zeitbereich.
        /// </summary>
        /// <param name="Anzeigen">setzt den eingestellten Zeitbereich bzw. springt garnicht</param>
        public void GotoTime(bool Anzeigen)
        {
            // Clamps the goto value first, so the range checks below compare a date already inside
            // the allowed limits.
            dtGoto_Leave(null, null);

            if (dtGoto.ZephirValue != null)
            {
                // A target day before the shown start moves von to that day. dtVon_Leave can then
                // pull bis in so the span stays within MAXYEARS.
                if (zeichnenPanel.AnzeigeVonLokal > dtGoto.ZephirValue.Date) // Zeit vor von
                {
                    // geladen is cleared so that, unless Neuladen sets it again, NeuZeichnen runs
                    // below before the panel is positioned.
                    geladen = false;
                    // Taking the Date cuts off the time of day, so the reloaded range starts at
                    // midnight of the target day.
                    dtVon.ZephirValue = dtGoto.ZephirValue.Date.Date;
                    dtVon_Leave(null, null);
                    Neuladen();
                }
                else if (zeichnenPanel.AnzeigeBisLokal < dtGoto.ZephirValue.Date) // Zeit nach bis
                {
                    geladen = false;
                    dtBis.ZephirValue = dtGoto.ZephirValue.Date.Date;
                    dtBis_Leave(null, null);
                    Neuladen();
                }
                // Also runs when no reload happened here but nothing had been loaded before.
                if (!geladen)
                {
                    NeuZeichnen();
                }
                // Anzeigen is passed on unchanged: the find button passes true and the auto-load
                // timer passes false.
                zeichnenPanel.SetGezeigteZeit(dtGoto.ZephirValue.Date, Anzeigen);
            }
        }

        /// <summary>
        /// Stellt sicher das die Textbox nur gültige Datumszeiten beinhaltet
        /// </summary>
        private void dtGoto_Leave(object sender, EventArgs e)
        {
            if (dtGoto.ZephirValue == null)
            {
                return;
            }
            // Only the day part is compared with MINDATE. The upper limit is MAXDATE plus 1439
            // minutes, which is 23:59 on the last allowed day, so goto can reach any minute of
            // that day while von and bis stop at MAXDATE itself.
            if (dtGoto.ZephirValue.Date < FSLeitstand.MINDATE)
            {
                dtGoto.ZephirValue = FSLeitstand.MINDATE;
            }
            else if (dtGoto.ZephirValue.Date > FSLeitstand.MAXDATE.AddMinutes(1439))
            {
                dtGoto.ZephirValue = FSLeitstand.MAXDATE.AddMinutes(1439);
            }

            // Skipped when the field is empty, because the null case returns early above.
            UpdateButtons();
        }

        private void panelAll_Resize(object sender, EventArgs e)
        {
            // suchen soll nur seine eigene Größe anpassen, sonst niemand
            if (tabAuswertungOderStatusAktiv)
            {
                gbTop.Height = panelAll.Height - splitterTop.Height;
            }
            else
            {
                // Keeps panelMain at least 55 pixels plus the bottom splitter high by shrinking
                // gbTop. Otherwise gbTop is raised back to 45 pixels once the form is taller than
                // 200.
                if (panelMain.Height < (55 + SplitterBottom.Height))
                {
                    gbTop.Height = panelAll.Height - 55 - splitterTop.Height;
                }
                else
                {
                    if (gbTop.Height < 45 && Height > 200)
                    {
                        gbTop.Height = 45;
                    }
                }
            }
        }

        private void FLSFein_Resize(object sender, EventArgs e)
        {
            // The evaluation and status tabs need no footer, so it collapses to zero height.
            if (tabAuswertungOderStatusAktiv)
            {
                panelFoot.Height = 0;
            }
            else
            {
                // Keeps the drawing panel at least 100 pixels high by giving the footer whatever
                // panelMain has left after 100 pixels and the splitter.
                if (zeichnenPanel.Height < 100)
                {
                    panelFoot.Height = panelMain.Height - 100 - SplitterBottom.Height;
                }
                else
                {
                    // Restores a footer of at least 5 pixels, but only once the form is taller
                    // than 200 pixels.
                    if (panelFoot.Height < 5 && Height > 200)
                    {
                        panelFoot.Height = 5;
                    }
                }
            }
        }

        private void gbStatus_Resize(object sender, EventArgs e)
        {
            if (gbStatus.Visible)
            {
                if (gbStatus.ClientSize.Height > 159)
                {
                    // The height above 160 pixels is split into fifths. gbMaschinen gets two
                    // fifths, and gbFA gets the rest, starting at y = 154 plus two fifths.
                    // Example: a client height of 660 gives neuhoehe 100, gbMaschinen 200, and
                    // gbFA 302 high at y 354. The remainder lost to integer division goes to gbFA.
                    int neuhoehe = (gbStatus.ClientSize.Height - 160) / 5;
                    gbMaschinen.Height = neuhoehe * 2;
                    gbFA.Height = gbStatus.ClientSize.Height - 158 - (neuhoehe * 2);
                    gbFA.Location = new Point(gbFA.Location.X, 154 + (neuhoehe * 2));
                }
            }
        }

        private void dtVon_Leave(object sender, EventArgs e)
        {
            if (dtVon.ZephirValue == null)
            {
                return;
            }

            // Clamps von to the allowed range; an empty field is left alone.
            if (dtVon.ZephirValue.Date < FSLeitstand.MINDATE)
            {
                dtVon.ZephirValue = FSLeitstand.MINDATE;
            }
            else if (dtVon.ZephirValue.Date > FSLeitstand.MAXDATE)
            {
                dtVon.ZephirValue = FSLeitstand.MAXDATE;
            }
            // checken das zwischen von und bis maximal maxjahress liegen:
            if (dtBis.ZephirValue != null)
            {
                // The field just edited wins, and bis is the one that moves. If bis is earlier
                // than von, bis becomes von. If bis is more than MAXYEARS after von, bis is pulled
                // back to von plus MAXYEARS.
                if (dtBis.ZephirValue.Date < dtVon.ZephirValue.Date)
                {
                    dtBis.ZephirValue = new ZephirDate(dtVon.ZephirValue.Date);
                }
                if (dtBis.ZephirValue.Date > dtVon.ZephirValue.Date.AddYears(FSLeitstand.MAXYEARS))
                {
                    dtBis.ZephirValue = new ZephirDate(dtVon.ZephirValue.Date.AddYears(FSLeitstand.MAXYEARS));
                }
            }

        }

        private void dtBis_Leave(object sender, EventArgs e)
        {
            if (dtBis.ZephirValue == null)
            {
                return;
            }
            if (dtBis.ZephirValue.Date < FSLeitstand.MINDATE)
            {
                dtBis.ZephirValue = FSLeitstand.MINDATE;
            }
            else if (dtBis.ZephirValue.Date > FSLeitstand.MAXDATE)
            {
                dtBis.ZephirValue = FSLeitstand.MAXDATE;
            }
            // checken das zwischen von und bis maximal maxjahress liegen:
            if (dtVon.ZephirValue != null)
            {
                // Mirror of dtVon_Leave: here bis is kept and von is the field that moves, either
                // up to bis or to bis minus MAXYEARS.
                if (dtBis.ZephirValue.Date < dtVon.ZephirValue.Date)
                {
                    dtVon.ZephirValue = new ZephirDate(dtBis.ZephirValue.Date);
                }
                if (dtBis.ZephirValue.Date > dtVon.ZephirValue.Date.AddYears(FSLeitstand.MAXYEARS))
                {
                    dtVon.ZephirValue = new ZephirDate(dtBis.ZephirValue.Date.AddYears(-FSLeitstand.MAXYEARS));
                }
            }
        }

        private void cbTimer_CheckedChanged(object sender, EventArgs e)
        {
            // Switching the timer on reloads at once, but not while the form is still loading.
            if (!isLoading && cbTimer.Checked)
            {
                Neuladen();
            }
            // The chained assignment stores the checkbox state in the user settings and uses it to
            // enable or disable the timer.
            timerAutoLoad.Enabled = userSettings.TimerAN = cbTimer.Checked;
        }

        public void ResetAutoLoadTimer()
        {
            if (timerAutoLoad.Enabled)
            {
                // Switching Enabled off and on again restarts the interval, so the next automatic
                // reload is a full interval away. The timer is only touched when it is already
                // running.
                timerAutoLoad.Enabled = false;
                timerAutoLoad.Enabled = cbTimer.Checked;
            }
        }

        private void buAnfang_Click(object sender, EventArgs e)
        {
            // Each navigation button ignores clicks until data is loaded.
            if (!geladen)
            {
                return;
            }
            // Jumps to the start of the loaded range without extending it.
            zeichnenPanel.SetGezeigteZeit(zeichnenPanel.AnzeigeVonLokal, false);
            zeichnenPanel.Refresh();
        }

        private void buZurück_Click(object sender, EventArgs e)
        {
            if (!geladen)
            {
                return;
            }
            // Steps back by the same SprungIntervalInMin minutes that buVor steps forward.
            zeichnenPanel.SetGezeigteZeit(zeichnenPanel.GetGezeigteZeit().AddMinutes(0 - SprungIntervalInMin), false);
            zeichnenPanel.Refresh();
        }

        private void buVor_Click(object sender, EventArgs e)
        {
            if (!geladen)
            {
                return;
            }
            zeichnenPanel.SetGezeigteZeit(zeichnenPanel.GetGezeigteZeit().AddMinutes(SprungIntervalInMin), false);
            zeichnenPanel.Refresh();
        }

        private void buEnde_Click(object sender, EventArgs e)
        {
            if (!geladen)
            {
                return;
            }
            // Jumps to the end of the loaded range.
            zeichnenPanel.SetGezeigteZeit(zeichnenPanel.AnzeigeBisLokal, false);
            zeichnenPanel.Refresh();
        }

        private void buAuswahlFinden_Click(object sender, EventArgs e)
        {
            GotoTime(true);
        }

        private void rbSchichtModelle_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires on the button being unchecked, and that event is ignored,
            // as are events during loading and on a disabled button. The choice is stored both in
            // the form and in the panel, and a reload follows only when automatic search is on.
            if (isLoading || !rbSchichtModelle.Checked || !rbSchichtModelle.Enabled)
            {
                return;
            }
            anzeigeobjekte = FLSAnzeigeObjekte.SCHICHTMODELLE;
            zeichnenPanel.AnzeigeObjekte = FLSAnzeigeObjekte.SCHICHTMODELLE;
            if (NutzerEinstellungen.AutomatischeSuche)
            {
                Neuladen();
            }
        }

        private void rbZeiterfassung_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading || !rbZeiterfassung.Checked || !rbZeiterfassung.Enabled)
            {
                return;
            }
            anzeigeobjekte = FLSAnzeigeObjekte.ZEITERFASSUNGEN;
            zeichnenPanel.AnzeigeObjekte = FLSAnzeigeObjekte.ZEITERFASSUNGEN;
            if (NutzerEinstellungen.AutomatischeSuche)
            {
                Neuladen();
            }
        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            // Same pattern as the other display-type handlers, here for rbAbwesenheiten.
            if (isLoading || !rbAbwesenheiten.Checked || !rbAbwesenheiten.Enabled)
            {
                return;
            }
            anzeigeobjekte = FLSAnzeigeObjekte.ABWESENHEITEN;
            zeichnenPanel.AnzeigeObjekte = FLSAnzeigeObjekte.ABWESENHEITEN;
            if (NutzerEinstellungen.AutomatischeSuche)
            {
                Neuladen();
            }
        }
        private void rbAlle_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void rbAb_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void dtAb_Leave(object sender, EventArgs e)
        {
        }

        private void miEndgueltug_Click(object sender, EventArgs e)
        {
            base.OnSpeichern();
        }

        private void miVarianteSpeichern_Click(object sender, EventArgs e)
        {
        }

        private void buAuftragSuchen_Click(object sender, EventArgs e)
        {
            // The selection dialog opens with the text from tbFA and lists only orders with status
            // Disponiert, Eingesteuert or Terminiert.
            using (PPS.Fertigungsaufträge.FertigungsauftragFormular frmAuftragsAuswahl = new PPS.Fertigungsaufträge.FertigungsauftragFormular(true, tbFA.Text, new int[] { FertigungsauftragStatus.Disponiert.ID, FertigungsauftragStatus.Eingesteuert.ID, FertigungsauftragStatus.Terminiert.ID }))
            {
                if (frmAuftragsAuswahl.ShowDialog(this) == DialogResult.OK)
                {
                    // When the chosen order is the one being planned, the existing einplanAuftrag
                    // instance is reused instead of the dialog's copy.
                    if (einplanAuftrag != null && frmAuftragsAuswahl.GewählterAuftrag != null && einplanAuftrag.ID == frmAuftragsAuswahl.GewählterAuftrag.ID)
                    {
                        aktAuftrag = einplanAuftrag;
                    }
                    else
                    {
                        // Because && binds tighter than ||, the choice is taken when no order is
                        // current yet, or when it has at least one resource allocation and one of
                        // the three statuses. Otherwise the previous aktAuftrag stays.
                        if (aktAuftrag == null || Einplanung.Datenklassen.Ressourcenbelegung.LoadRessourcenbelegungen(frmAuftragsAuswahl.GewählterAuftrag.ID).Count > 0 && (frmAuftragsAuswahl.GewählterAuftrag.Status == FertigungsauftragStatus.Disponiert || frmAuftragsAuswahl.GewählterAuftrag.Status == FertigungsauftragStatus.Terminiert || frmAuftragsAuswahl.GewählterAuftrag.Status == FertigungsauftragStatus.Eingesteuert))
                        {
                            aktAuftrag = frmAuftragsAuswahl.GewählterAuftrag;
                        }
                    }
                    // Shows the current order, or passes ID 0 when there is none, which clears the
                    // details.
                    SetAuftragUndBelegung(aktAuftrag != null ? aktAuftrag.ID : 0, null);
                }
            }
        }

        private void timerAutoLoad_Tick(object sender, EventArgs e)
        {
            // Sets goto to the database server's time rather than the local clock.
            dtGoto.ZephirValue = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
            // GotoTime(false) extends the range when the current time lies outside it. Neuladen
            // then runs on every tick regardless.
            GotoTime(false);
            Neuladen();
            if (geladen)
            {
                zeichnenPanel.Refresh();
            }
        }

        private void tbJahr_Leave(object sender, EventArgs e)
        {
            // A value of 0 counts as empty and is replaced by the current year from the database
            // date. Other values are clamped to the years of MINDATE and MAXDATE.
            if (tbJahr.Value == 0)
            {
                tbJahr.Value = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().Year;
            }
            else if (tbJahr.Value < FSLeitstand.MINDATE.Year)
            {
                tbJahr.Value = FSLeitstand.MINDATE.Year;
            }
            else if (tbJahr.Value > FSLeitstand.MAXDATE.Year)
            {
                tbJahr.Value = FSLeitstand.MAXDATE.Year;
            }
        }

        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            // Toolbar items are matched by reference, and any item not handled here goes to the
            // base form.
            if (e.ClickedItem == tsLaden)
            {
                MaskenLaden();
            }
            else if (e.ClickedItem == tsKleinerZeit)
            {
                ZeitVerkleinern();
            }
            else if (e.ClickedItem == tsAuftragEinplanen)
            {
                AuftragEinplanen();
            }
            else if (e.ClickedItem == tsGrößerZeit)
            {
                ZeitVergrößern();
            }
            else if (e.ClickedItem == tsKleinerRes || e.ClickedItem == tsGrößerRes)
            {
                // One branch serves both width buttons; it passes true when the widening button
                // was clicked.
                RessourcenBreitenÄndern(e.ClickedItem == tsGrößerRes);
            }
            else if (e.ClickedItem == tsEinstellungen)
            {
                // In read mode the settings click is swallowed and not passed to the base form.
                if (editiermodus) // im Lesemodus werden keine änderungen zugelassen
                {
                    // Dialog zur Efassung der Einstellungen öffnen
                    using (FLSNutzerEinstellungDialog frmMessEv = new FLSNutzerEinstellungDialog())
                    {
                        // RefreshPanel is attached while the dialog is open, so the panel repaints
                        // as the dialog is moved over it, and it is detached again afterwards.
                        frmMessEv.Move += RefreshPanel;

                        // Reloads only if data was already loaded, so an accepted dialog does not
                        // trigger a first load.
                        if (frmMessEv.ShowDialog(this) == DialogResult.OK && geladen)
                        {
                            Neuladen();
                        }

                        frmMessEv.Move -= RefreshPanel;
                    }
                }
            }
            else
            {
                base.OnToolstripItemClick(e);
            }
        }

        /// <summary>
        /// Verkleinert die Zeitspanne auf die nächst kleinere.
        /// </summary>
        public void ZeitVerkleinern()
        {
            // The index is bounded by the Anzeigemodus array, and a higher index is the next
            // smaller time span. Arrows are cleared before redrawing and recomputed afterwards, so
            // they match the new scale.
            if (zeitskalenlösungIndex < Anzeigemodus.Getanzeigemodus().Length - 1)
            {
                zeitskalenlösungIndex++;
                zeichnenPanel.ClearPfeile();
                NeuZeichnen();
                zeichnenPanel.VonBisPfeileBerechnen();
                zeichnenPanel.Refresh();
            }
        }
        /// <summary>
        /// Vergrößert die Zeitspanne auf die nächste größere.
        /// </summary>
        public void ZeitVergrößern()
        {
            // Index 0 is the largest span, so the method does nothing there.
            if (zeitskalenlösungIndex > 0)
            {
                zeitskalenlösungIndex--;
                zeichnenPanel.ClearPfeile();
                NeuZeichnen();
                zeichnenPanel.VonBisPfeileBerechnen();
                zeichnenPanel.Refresh();
            }
        }
        public void RessourcenBreitenÄndern(bool breit)
        {
            zeichnenPanel.BreiteBalken = breit;
            // Changing the bar width changes row heights, so rows and then arrows are recomputed
            // before the repaint.
            zeichnenPanel.ZeilenHöheBerechnen();
            zeichnenPanel.VonBisPfeileBerechnen();
            zeichnenPanel.Refresh();
            // Only the button for the opposite action stays visible.
            tsKleinerRes.Visible = zeichnenPanel.BreiteBalken;
            tsGrößerRes.Visible = !zeichnenPanel.BreiteBalken;
        }

        public void PanelFullScreen()
        {
            // Reads fullscreen before flipping it: in normal mode this hides the header,
            // splitters, footer and toolbar, and a second call shows them again.
            gbTop.Visible = !fullscreen;
            splitterTop.Visible = !fullscreen;
            SplitterBottom.Visible = !fullscreen;
            panelFoot.Visible = !fullscreen;
            toolStripBase.Visible = !fullscreen;
            panelAll.Dock = DockStyle.Fill;
            fullscreen = !fullscreen;
        }

        /// <summary>
        /// Funktion wird zuerst aufgerufen vor jede OnKeyDown. Gut um Tastatureingaben abzufangen.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // if Keys left, right, up, down, next page oder next then check the children otherwise process base
            if (geladen &&
                (keyData == Keys.Left ||
                keyData == Keys.Right ||
                keyData == Keys.Up ||
                keyData == Keys.Down ||
                keyData == Keys.PageDown ||
                keyData == Keys.PageUp ||
                keyData == Keys.End ||
                keyData == Keys.Home ||
                (keyData == Keys.F11 && !lesemodus)))
            {
                return zeichnenPanel.PublicProcessCmdKey(ref msg, keyData);
            }
            // Delete deletes only when the assignment list or the tooltip box has focus. It
            // returns true so the key goes no further; elsewhere Delete goes to the base form.
            if (keyData == Keys.Delete)
            {
                if (lvZuordungen.Focused || tbToolTip.Focused)
                {
                    Löschen();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Setzt den Wert "Von" im FLSLeistand.
        /// </summary>
        /// <param name="Von">Neuer Wert für Von.</param>
        public void SetZeitVon(DateTime Von)
        {
            dtVon.ZephirValue = Von;
            // Runs the Leave handler so values set from code get the same clamping and MAXYEARS
            // coupling as user input.
            dtVon_Leave(null, null);
        }
        /// <summary>
        /// Setzt den Wert "Bis" im FLSLeistand.
        /// </summary>
        /// <param name="Bis">Neuer Wert für Bis.</param>
        public void SetZeitBis(DateTime Bis)
        {
            // Same for bis, so von may be moved to keep the span valid.
            dtBis.ZephirValue = Bis;
            dtBis_Leave(null, null);
        }

        private void AuftragEinplanen()
        {
            // Planning is only allowed in edit mode.
            if (!editiermodus)
            {
                return;
            }
            // Status IDs passed as a filter to the order form; Ausgesteuert and Erstellt fill the
            // first two slots.
            int[] IDs = new int[5];
            IDs[0] = FertigungsauftragStatus.Ausgesteuert.ID;
            IDs[1] = FertigungsauftragStatus.Erstellt.ID;
            try
            {
                // The progress bar covers the construction of the order form and is closed once
                // the form exists. The finally block closes it again in case construction throws.
                ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Öffne Fertigungsaufträge..."));
                using (PPS.Fertigungsaufträge.FertigungsauftragFormular faf = new PPS.Fertigungsaufträge.FertigungsauftragFormular(IDs))
                {
                    faf.Resize += RefreshPanel;
                    faf.Move += RefreshPanel;
                    ProgressDialogAsync.DisposeProgressbar();
                    if (faf.ShowDialog(this) == DialogResult.OK && faf.GewählterAuftrag != null)
                    {
                        // Makes sure data is loaded before new allocations are created and drawn.
                        if (!geladen)
                        {
                            Neuladen();
                        }
                        string fehler;

                        // Creates the allocations for the chosen order and reports problems in
                        // fehler. When fehler is not empty it is shown in an event log window, but
                        // whatever allocations were returned are still saved and listed.
                        IList<Datenklassen.flsRessourcenbelegung> neueRessourcenbelegungen = Datenklassen.flsRessourcenbelegung.ErzeugeAusFA(faf.GewählterAuftrag, out fehler, userSettings, null);
                        if (fehler != "")
                        {
                            using (EventLogWindow elw = new EventLogWindow(fehler, Sprachtools.Translate("{0} einplanen", faf.GewählterAuftrag.VolleNummer)))
                            {
                                elw.Resize += RefreshPanel;
                                elw.Move += RefreshPanel;
                                elw.ShowDialog(this);
                                elw.Move -= RefreshPanel;
                                elw.Resize -= RefreshPanel;
                            }
                        }
                        List<ListViewItem> newLvItems = new List<ListViewItem>();
                        // Existing rows are reset to regular text, so only the new batch can
                        // appear bold.
                        foreach (ListViewItem lvi in lvZuordungen.Items)
                        {
                            lvi.Font = new Font(lvi.Font, FontStyle.Regular); // die richtige wird hier gesetzt
                        }
                        foreach (Datenklassen.flsRessourcenbelegung bel in neueRessourcenbelegungen)
                        {
                            ListViewItem lvi = new ListViewItem(new string[lvZuordungen.Columns.Count]);
                            try
                            {
                                // Each allocation is saved before its row is built. If Save
                                // throws, that allocation gets no row and the loop moves on to the
                                // next one.
                                bel.Save();

                                Addzuordnung2lvi(bel, lvi);
                                if (bel.IsRedundant)
                                {
                                    lvi.ForeColor = Color.DarkGray;
                                }
                                newLvItems.Add(lvi);
                                // The new rows are only added after the loop, so this checks
                                // whether the list already had rows. In that case the new ones are
                                // bolded so they stand out.
                                if (lvZuordungen.Items.Count > 0)
                                {
                                    lvi.Font = new Font(lvi.Font, FontStyle.Bold);
                                }
                            }
                            catch
                            {
                                continue;
                            }
                        }
                        // All new rows are added at once, then the stock tab is selected and the
                        // list gets focus.
                        lvZuordungen.Items.AddRange(newLvItems.ToArray());
                        tabControlTop.SelectedTab = tabVorrat;
                        lvZuordungen.Focus();
                    }
                    faf.Move -= RefreshPanel;
                    faf.Resize -= RefreshPanel;
                }
            }
            finally
            {
                ProgressDialogAsync.DisposeProgressbar();
            }
            if (geladen)
            {
                zeichnenPanel.Refresh();
            }
            UpdateButtons(); // und abschließend nochmal den Knopf zur Einplanung setzen, denn auch wenn der Status des FA gegenber dem Standard verändert wird, ist man nach wie vor im AS Mode die Berechtigung wird **innerhalb** der Funktion erteilt oder nicht...
        }

        /// <summary>
        /// Stellt sicher das die Einplanung nicht bereits existiert
        /// </summary>
        /// <param name="id">Die ID des FAGang</param>
        /// <param name="ress">Die Ressouce ID</param>
        /// <returns>true -> einplanung existiert, ansonsten false</returns>
        public bool RessourceVorhanden(int id, int ress)
        {
            // Selects the assignment rows for the given FEINID and resource. Returns true at the
            // first row whose RESSOURCENHEADERID equals ress, and false when there are none.
            string sql = "SELECT RESSOURCENHEADERID FROM flsfeinzuordnung WHERE FEINID = " + id + " AND ressourcenheaderid=" + ress.ToString();
            using (DataReaderEx reader = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (reader.Read())
                {
                    if (ress == reader.GetInt32("RESSOURCENHEADERID"))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void LadeVorhandeZuordnungen()
        {
            try
            {
                // Loads all entries with status GELADEN together with their order information into
                // the stock list.
                IList<Datenklassen.flsRessourcenbelegung> vorrat = Datenklassen.flsRessourcenbelegung.LadeEinträgeUndFAInfo(ZuordnungStatus.GELADEN);

                if (vorrat.Count > 0)
                {
                    foreach (Datenklassen.flsRessourcenbelegung fz in vorrat)
                    {
                        ListViewItem lvi = new ListViewItem(new string[lvZuordungen.Columns.Count]);
                        Addzuordnung2lvi(fz, lvi);
                        // Rows are queued with AddOptimiert and shown together by
                        // ShowAddedListViewItems after the loop.
                        lvZuordungen.Items.AddOptimiert(lvi);
                    }
                    lvZuordungen.Items.ShowAddedListViewItems();
                }
            }
            catch (Exception ex)
            {
                // Errors are reported, not rethrown, so the list may be left partly filled.
                ZephirEvents.Notification(ex);
            }
        }

        public void ZeichenbereichNeuladen()
        {
            Neuladen();
        }

        internal void SucheAktualisieren()
        {
            // The flag is set even when the search tab is not shown; the search itself runs right
            // away only when that tab is selected.
            sucheAktualisieren = true;
            if (tabControlTop.SelectedTab == tabSuche)
            {
                NeuSuchen();
            }
        }

        private void NeuSuchen()
        {
        }

        /// <summary>
        /// Cells are addressed by column index, so lvi must already have one subitem per column, as
        /// the callers create it with a string array of Columns.Count. Tag keeps the allocation for
        /// later lookups.
        /// </summary>
        private void Addzuordnung2lvi(Datenklassen.flsRessourcenbelegung fz, ListViewItem lvi)
        {
            lvi.SubItems[chZRAuftrag.Index].Text = fz.FertigungsauftragVolleNummer;
            lvi.SubItems[chArbeitsgangNr.Index].Text = fz.NummerAG;
            lvi.SubItems[chArbeitsgang.Index].Text = fz.BezeichnungArbeitsgang + " (" + fz.BearbTyp.ToString() + ")";
            lvi.SubItems[chPos.Index].Text = fz.PositionAGinFA.ToString();
            lvi.SubItems[chNetto.Index].Text = fz.NettoMinuten.ToString() + " " + EinheitenTabelle.GetEinheitByID(12).Einheitenzeichen;
            lvi.SubItems[chHinweis.Index].Text = fz.Kommentar;
            lvi.SubItems[chKunde.Index].Text = fz.KundenString;
            lvi.SubItems[chBelegNr.Index].Text = fz.BelegString;
            // The quantity uses number format "n" with the minimum decimal places from the
            // installation settings.
            lvi.SubItems[chSoll.Index].Text = fz.Sollmenge.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAnzeigeMinNKS);
            lvi.Tag = fz;
        }

        internal void SetAuftragUndBelegung(int auftragid, Datenklassen.feinzuordnung Zuordung)
        {
            // The ID and allocation are stored every time, even when the list below is not
            // rebuilt.
            aktAuftragID = auftragid;
            aktZuordnung = Zuordung;

            // lvArbeitsgänge.Tag caches the loaded order ID. Header fields and rows are rebuilt
            // only when the ID changes, so a repeat call for the same order only changes the
            // selection.
            if (lvArbeitsgänge.Tag == null || (int)lvArbeitsgänge.Tag != auftragid)
            {
                lvArbeitsgänge.Tag = auftragid;
                lvArbeitsgänge.Items.Clear();

                // The returned array is read by position: order number, technology, arrival,
                // completion, customer and status.
                string[] lst = Einplanung.Hilfsklassen.FertigungsauftragPositionZusammenfassung.GetFABasisInformationen(auftragid);
                tbFA.Text = lst[0];
                tbTech.Text = lst[1];
                tbAnkunft.Text = lst[2];
                tbFertig.Text = lst[3];
                tbKunde.Text = lst[4];
                tbStatus.Text = lst[5];

                // With ID 0 there is no order to find, and the list stays empty.
                buFinden.Enabled = (auftragid != 0);

                IList<Datenklassen.flsRessourcenbelegung> belegungen = new List<Datenklassen.flsRessourcenbelegung>();
                if (auftragid != 0)
                {
                    belegungen = Datenklassen.flsRessourcenbelegung.LadeEinträgeAnhandFaID(auftragid);
                }
                foreach (Datenklassen.flsRessourcenbelegung belegung in belegungen)
                {
                    ListViewItem newLvi = new ListViewItem(new string[lvArbeitsgänge.Columns.Count]);
                    newLvi.Tag = belegung;
                    newLvi.SubItems[chPosition.Index].Text = belegung.PositionAGinFA.ToString();
                    newLvi.SubItems[chNummer.Index].Text = belegung.NummerAG;
                    newLvi.SubItems[chAG.Index].Text = belegung.BezeichnungArbeitsgang;
                    if (belegung.BearbTyp != default(Einplanung.Datenklassen.Bearbeitungstyp))
                    {
                        newLvi.SubItems[chAG.Index].Text += " (" + Sprachtools.Translate("Rüsten") + ")";
                    }
                    if (belegung.BearbTyp != Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf)
                    {
                        newLvi.SubItems[chAG.Index].Text += " (" + Sprachtools.TranslateDom(Domain.PPS, "Bearbeiten") + ")";
                    }
                    newLvi.SubItems[chSollMenge.Index].Text = belegung.Sollmenge.ToString("n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAnzeigeMinNKS);
                    lvArbeitsgänge.Items.Add(newLvi);
                }
            }

            // Selects and scrolls to the first row whose allocation ID matches the given
            // assignment. The cast relies on every row's Tag holding an flsRessourcenbelegung, as
            // set when the rows are built.
            if (Zuordung != null)
            {
                foreach (ListViewItem lvi in lvArbeitsgänge.Items)
                {
                    if (((Datenklassen.flsRessourcenbelegung)lvi.Tag).ID == Zuordung.FLSRessBelegungID)
                    {
                        lvi.Selected = true;
                        lvi.EnsureVisible();
                        break;
                    }
                }
            }
            // Because && binds tighter than ||, the quantity view is reloaded when the quantity
            // tab is shown with no current order, or when the current order differs from the
            // stored ID.
            if (tabControlTop.SelectedTab == tabMengenübersicht && aktAuftrag == null || aktAuftrag != null && aktAuftrag.ID != aktAuftragID)
            {
                ucMengen.Clear();
                if (aktAuftragID == 0)
                {
                    aktAuftrag = null;
                }
                else
                {
                    ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Lade Materialübersicht..."));
                    // Reuses the order being planned when the IDs match; otherwise the order is
                    // constructed anew from its ID.
                    if (einplanAuftrag != null && aktAuftragID == einplanAuftrag.ID)
                    {
                        aktAuftrag = einplanAuftrag;
                    }
                    else
                    {
                        aktAuftrag = new PPS.Fertigungsaufträge.Fertigungsauftrag(aktAuftragID);
                    }
                    MengenÜbersichtAnzeigen(false);
                    ProgressDialogAsync.DisposeProgressbar();
                }
            }
            // Recomputed here because the resize handlers read this flag to decide the layout.
            tabAuswertungOderStatusAktiv = (tabControlTop.SelectedTab == tabAuswertung || tabControlTop.SelectedTab == tabStatus);
            UpdateButtons();
        }
    }
}
