/*
 * Event handlers for the production control form: the message list, moving through the time axis,
 * checking the date range, keyboard shortcuts, layout on resize, toolbar actions and the message
 * filter checkboxes. Hiding a message either flags the message object itself or records its type
 * in meldungenListe, and then UpdateMeldungen rebuilds the list. Moves along the time axis go to
 * panelZeichenbereich.SetGezeigteZeit and then Refresh, and most of them do nothing until geladen
 * is true. The date fields are held within LeitstandEF.MINDATE to MAXDATE, with start not after
 * end and at most MAXYEARS between them. The filter checkboxes come in pairs that use
 * *_CheckedChanged_Enabled flags to block the partner handler while one box changes the other.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// Formular Klasse für den Leitstand Einzelfertigung
    /// 
    /// </summary>
    /// 
    public partial class LeitstandEinzelfertigungFormular : ZephirBaseForm2, IFertigungsauftragGetter
    {
        /// <summary>
        /// Acts only on the first selected item and handles two kinds of Tag; any other Tag type
        /// changes nothing, but the list is still rebuilt.
        /// </summary>
        private void miMeldungAusblenden_Click(object sender, EventArgs e)
        {
            if (lvMeldungen.SelectedItems.Count > 0)
            {
                // A general message is marked as not shown, and when a global control object
                // exists it is also suppressed there.
                if (lvMeldungen.SelectedItems[0].Tag is Datenklassen.LEFfehlermeldungen)
                {
                    ((Datenklassen.LEFfehlermeldungen)lvMeldungen.SelectedItems[0].Tag).SetAnzeigen(false);
                    if (LeitstandGlobal != null)
                    {
                        LeitstandGlobal.UnterdrückeMeldung((Datenklassen.LEFfehlermeldungen)lvMeldungen.SelectedItems[0].Tag);
                    }
                }

                else if (lvMeldungen.SelectedItems[0].Tag is Datenklassen.LEFagMeldung)
                {
                    Datenklassen.LEFagMeldung lefagm = lvMeldungen.SelectedItems[0].Tag as Datenklassen.LEFagMeldung;
                    Datenklassen.LEFfehlerArbeitsgang fehlermeldung;
                    // The key into meldungenListe is the FapAgID when positive, otherwise the
                    // negated BelegPosID, so both kinds of ID share one dictionary. Example:
                    // FapAgID 0 and BelegPosID 17 give key -17 and a new entry built as (0, 17,
                    // 0). If neither ID is positive, nothing is recorded.
                    if (lefagm.FapAgID > 0)
                    {
                        // The entry is created on the first hide for this ID; later hides for the
                        // same ID add further types to that same entry.
                        if (!meldungenListe.TryGetValue(lefagm.FapAgID, out fehlermeldung))
                        {
                            meldungenListe.Add(lefagm.FapAgID, fehlermeldung = new Datenklassen.LEFfehlerArbeitsgang(lefagm.FapAgID, 0, 0));
                        }
                        // Registers the message type on the entry with the flag false, the
                        // counterpart of SetAnzeigen(false) used for general messages.
                        fehlermeldung.AddMeldungTyp(lefagm.Typ, false);
                    }

                    else if (lefagm.BelegPosID > 0)
                    {
                        if (!meldungenListe.TryGetValue(-lefagm.BelegPosID, out fehlermeldung))
                        {
                            meldungenListe.Add(-lefagm.BelegPosID, fehlermeldung = new Datenklassen.LEFfehlerArbeitsgang(0, lefagm.BelegPosID, 0));
                        }
                        fehlermeldung.AddMeldungTyp(lefagm.Typ, false);
                    }
                }
                // Rebuilds the message list so the hidden message drops out of it.
                UpdateMeldungen();
            }
        }

        /// <summary>
        /// Shows or hides the show and hide entries of the message menu together; an entry that is
        /// null is skipped.
        /// </summary>
        private void SetMenuMeldungen(bool sichtbar)
        {
            if (miMeldungEinblenden != null)
            {
                miMeldungEinblenden.Visible = sichtbar;
            }
            if (miMeldungAusblenden != null)
            {
                miMeldungAusblenden.Visible = sichtbar;
            }
        }

        /// <summary>
        /// The show/hide entries are offered only while something is selected and it is not a cost
        /// message (KOSTEN_ZU_TEUER or KOSTEN_GERINGER), so cost messages cannot be hidden through
        /// the menu.
        /// </summary>
        private void lvMeldungen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvMeldungen.SelectedItems.Count == 0)
            {
                SetMenuMeldungen(false);
            }
            else
            {
                if (lvMeldungen.SelectedItems[0].Tag is Datenklassen.LEFagMeldung)
                {
                    Datenklassen.LEFagMeldung lefagm = (Datenklassen.LEFagMeldung)lvMeldungen.SelectedItems[0].Tag;
                    if (lefagm.Typ == LEFagMeldungTyp.KOSTEN_ZU_TEUER || lefagm.Typ == LEFagMeldungTyp.KOSTEN_GERINGER)
                    {
                        SetMenuMeldungen(false);
                        return;
                    }
                }
                SetMenuMeldungen(true);
            }
        }

        private void lvMeldungen_ItemActivate(object sender, EventArgs e)
        {
            // Activating a message does nothing until the chart is loaded.
            if (lvMeldungen.SelectedItems.Count > 0 && geladen)
            {
                if (lvMeldungen.SelectedItems[0].Tag is Datenklassen.LEFfehlermeldungen)
                {
                    Datenklassen.LEFfehlermeldungen meldung = (Datenklassen.LEFfehlermeldungen)lvMeldungen.SelectedItems[0].Tag;
                    if (meldung is Datenklassen.LEFfehlerZuWenigAK)
                    {
                        // For a message about too few workers, the view jumps to noon of the
                        // message day: a Datum at midnight plus 12 hours gives 12:00 of that day.
                        panelZeichenbereich.ZeigeArbeitskraftObjekt(((Datenklassen.LEFfehlerZuWenigAK)meldung).Datum.AddHours(12));
                    }
                    panelZeichenbereich.Refresh();
                }

                else if (lvMeldungen.SelectedItems[0].Tag is Datenklassen.LEFagMeldung)
                {
                    // An operation message is shown as an arrow in the chart.
                    panelZeichenbereich.PfeilAnzeigen(lvMeldungen.SelectedItems[0].Tag as Datenklassen.LEFagMeldung);
                }
            }
        }

        private void miAufklappen_Click(object sender, EventArgs e)
        {
            if (tlvFA != null)
            {
                tlvFA.ExpandAll();
            }
        }

        private void miZuklappen_Click(object sender, EventArgs e)
        {
            if (tlvFA != null)
            {
                tlvFA.CollapseAll();
            }
        }

        /// <summary>
        /// Jumps to the start of the loaded range; the end button does the same with
        /// AnzeigeBisLokal.
        /// </summary>
        private void buAnfang_Click(object sender, EventArgs e)
        {
            if (!geladen)
            {
                return;
            }
            panelZeichenbereich.SetGezeigteZeit(panelZeichenbereich.AnzeigeVonLokal, false);
            panelZeichenbereich.Refresh();
        }

        private void buEnde_Click(object sender, EventArgs e)
        {
            if (!geladen)
            {
                return;
            }
            panelZeichenbereich.SetGezeigteZeit(panelZeichenbereich.AnzeigeBisLokal, false);
            panelZeichenbereich.Refresh();
        }

        private void buZurück_Click(object sender, EventArgs e)
        {
            if (!geladen)
            {
                return;
            }
            // Steps back by SprungIntervalInMin minutes (0 - x is the negated interval). Example:
            // an interval of 60 and a shown time of 10:00 give 09:00. The forward button adds the
            // interval instead.
            panelZeichenbereich.SetGezeigteZeit(panelZeichenbereich.GetGezeigteZeit().AddMinutes(0 - SprungIntervalInMin), false);
            panelZeichenbereich.Refresh();
        }

        private void buVor_Click(object sender, EventArgs e)
        {
            if (!geladen)
            {
                return;
            }
            panelZeichenbereich.SetGezeigteZeit(panelZeichenbereich.GetGezeigteZeit().AddMinutes(SprungIntervalInMin), false);
            panelZeichenbereich.Refresh();
        }

        private void buGoto_Click(object sender, EventArgs e)
        {
            GotoTime(true);
        }

        /// <summary>
        /// First clamps the goto field through its Leave handler. If the target day lies before the
        /// loaded range, the range start moves to that day; if it lies after, the range end moves.
        /// The range is then reloaded. geladen is cleared before the range changes, and if it is
        /// still false afterwards the chart is redrawn before the target time is set.
        /// </summary>
        private void GotoTime(bool Anzeigen)
        {
            dtGoto_Leave(null, null);
            if (dtGoto.ZephirValue != null)
            {
                // Compares with the day of the target only, so a target on the first loaded day
                // does not cause a reload.
                if (panelZeichenbereich.AnzeigeVonLokal > dtGoto.ZephirValue.Date)
                {
                    geladen = false;
                    // The second Date truncates to midnight, so the range edge becomes the start
                    // of the target day.
                    dtZeitVon.ZephirValue = dtGoto.ZephirValue.Date.Date;
                    // Runs the same clamping and start/end checks as when the user leaves the
                    // field.
                    dtZeitVon_Leave(null, null);
                    Neuladen();
                }
                else if (panelZeichenbereich.AnzeigeBisLokal < dtGoto.ZephirValue.Date)
                {
                    geladen = false;
                    dtZeitBis.ZephirValue = dtGoto.ZephirValue.Date.Date;
                    dtZeitBis_Leave(null, null);
                    Neuladen();
                }
                if (!geladen)
                {
                    NeuZeichnen();
                }

                // Set last, after any reload, so the target time refers to the new range.
                panelZeichenbereich.SetGezeigteZeit(dtGoto.ZephirValue.Date, Anzeigen);
            }
        }

        /// <summary>
        /// A year of 0 is replaced by the current year from the database server date; other values
        /// are held between the years of MINDATE and MAXDATE.
        /// </summary>
        private void tbJahr_Leave(object sender, EventArgs e)
        {
            if (tbJahr.Value == 0)
            {
                tbJahr.Value = User.Current.Datenbankverbindung.GetDate().Year;
            }
            else if (tbJahr.Value < LeitstandEF.MINDATE.Year)
            {
                tbJahr.Value = LeitstandEF.MINDATE.Year;
            }
            else if (tbJahr.Value > LeitstandEF.MAXDATE.Year)
            {
                tbJahr.Value = LeitstandEF.MAXDATE.Year;
            }
        }

        /// <summary>
        /// Holds the start date within MINDATE and MAXDATE, then fixes the end date to fit it: an
        /// end before the start is moved up to the start, and an end more than MAXYEARS after the
        /// start is pulled back to exactly MAXYEARS after it. Example: with MAXYEARS 2 and an end
        /// three years after the start, the end moves to two years after the start. An empty start
        /// field is left alone.
        /// </summary>
        private void dtZeitVon_Leave(object sender, EventArgs e)
        {
            if (dtZeitVon.ZephirValue == null)
            {
                return;
            }
            if (dtZeitVon.ZephirValue.Date < LeitstandEF.MINDATE)
            {
                dtZeitVon.ZephirValue = LeitstandEF.MINDATE;
            }
            else if (dtZeitVon.ZephirValue.Date > LeitstandEF.MAXDATE)
            {
                dtZeitVon.ZephirValue = LeitstandEF.MAXDATE;
            }

            // The end date may be empty; in that case only the start date is clamped.
            if (dtZeitBis.ZephirValue != null && dtZeitBis.ZephirValue.Date < dtZeitVon.ZephirValue.Date)
            {
                dtZeitBis.ZephirValue = new DatabaseLibrary.ZephirDate(dtZeitVon.ZephirValue.Date);
            }

            if (dtZeitBis.ZephirValue != null)
            {
                if (dtZeitBis.ZephirValue.Date > dtZeitVon.ZephirValue.Date.AddYears(LeitstandEF.MAXYEARS))
                {
                    dtZeitBis.ZephirValue = new DatabaseLibrary.ZephirDate(dtZeitVon.ZephirValue.Date.AddYears(LeitstandEF.MAXYEARS));
                }
            }
        }

        /// <summary>
        /// Mirror of the start check: here the end date is clamped, and the start date is the one
        /// adjusted.
        /// </summary>
        private void dtZeitBis_Leave(object sender, EventArgs e)
        {
            if (dtZeitBis.ZephirValue == null)
            {
                return;
            }
            if (dtZeitBis.ZephirValue.Date < LeitstandEF.MINDATE)
            {
                dtZeitBis.ZephirValue = LeitstandEF.MINDATE;
            }
            else if (dtZeitBis.ZephirValue.Date > LeitstandEF.MAXDATE)
            {
                dtZeitBis.ZephirValue = LeitstandEF.MAXDATE;
            }

            if (dtZeitVon.ZephirValue != null && dtZeitBis.ZephirValue.Date < dtZeitVon.ZephirValue.Date)
            {
                // A start after the end is moved back to the end day.
                dtZeitVon.ZephirValue = new DatabaseLibrary.ZephirDate(dtZeitBis.ZephirValue.Date);
            }

            if (dtZeitVon.ZephirValue != null)
            {
                if (dtZeitBis.ZephirValue.Date > dtZeitVon.ZephirValue.Date.AddYears(LeitstandEF.MAXYEARS))
                {
                    // A start more than MAXYEARS before the end is moved forward to exactly
                    // MAXYEARS before it.
                    dtZeitVon.ZephirValue = new DatabaseLibrary.ZephirDate(dtZeitBis.ZephirValue.Date.AddYears(-LeitstandEF.MAXYEARS));
                }
            }
        }

        /// <summary>
        /// Public setter that applies the same rules as leaving the field, so the end date may
        /// change as well.
        /// </summary>
        public void SetZeitVon(DateTime Von)
        {
            dtZeitVon.ZephirValue = Von;
            dtZeitVon_Leave(null, null);
        }

        /// <summary>
        /// Public setter for the end date; the start date may change as well.
        /// </summary>
        public void SetZeitBis(DateTime Bis)
        {
            dtZeitBis.ZephirValue = Bis;
            dtZeitBis_Leave(null, null);
        }

        /// <summary>
        /// The upper limit is MAXDATE plus 1439 minutes, 23:59 of the last allowed day, so any time
        /// on that day can still be chosen; the lower limit is MINDATE itself. UpdateButtons runs
        /// after the value is clamped.
        /// </summary>
        private void dtGoto_Leave(object sender, EventArgs e)
        {
            if (dtGoto.ZephirValue == null)
            {
                return;
            }
            if (dtGoto.ZephirValue.Date < LeitstandEF.MINDATE)
            {
                dtGoto.ZephirValue = LeitstandEF.MINDATE;
            }
            else if (dtGoto.ZephirValue.Date > LeitstandEF.MAXDATE.AddMinutes(1439))
            {
                dtGoto.ZephirValue = LeitstandEF.MAXDATE.AddMinutes(1439);
            }

            UpdateButtons();
        }

        /// <summary>
        /// In start/end mode, year and month are locked; in month mode, the two date fields are
        /// locked.
        /// </summary>
        private void rbVonBis_CheckedChanged(object sender, EventArgs e)
        {
            tbJahr.Protected = rbVonBis.Checked;
            cobMonat.Protected = rbVonBis.Checked;
            dtZeitVon.Protected = rbMonat.Checked;
            dtZeitBis.Protected = rbMonat.Checked;
        }

        /// <summary>
        /// A month change applies the same locking as the radio buttons.
        /// </summary>
        private void cobMonat_SelectedIndexChanged(object sender, EventArgs e)
        {
            tbJahr.Protected = rbVonBis.Checked;
            cobMonat.Protected = rbVonBis.Checked;
            dtZeitVon.Protected = rbMonat.Checked;
            dtZeitBis.Protected = rbMonat.Checked;
        }

        /// <summary>
        /// zeitskalenAuflösungIndex is an index into Anzeigemodus.GetAnzeigeModi(). The menu views
        /// set it to fixed values (1 for hours, 3 for days, 5 for weeks) and reload in full, while
        /// the toolbar zoom buttons only redraw.
        /// </summary>
        private void miStundenansicht_Click(object sender, EventArgs e)
        {
            zeitskalenAuflösungIndex = 1;
            Neuladen();
        }

        private void miTagesansicht_Click(object sender, EventArgs e)
        {
            zeitskalenAuflösungIndex = 3;
            Neuladen();
        }

        private void miWochenansicht_Click(object sender, EventArgs e)
        {
            zeitskalenAuflösungIndex = 5;
            Neuladen();
        }

        private void miBearbeiten_Click(object sender, EventArgs e)
        {
            Bearbeiten();
        }

        private void miLöschen_Click(object sender, EventArgs e)
        {
            Löschen();
        }

        private void miAuftragLöschen_Click(object sender, EventArgs e)
        {
            AuftragLöschen();
        }


        /// <summary>
        /// Leaving either assignment list disables the edit and delete toolbar buttons.
        /// </summary>
        private void lvZuordnungen_Leave(object sender, EventArgs e)
        {
            tsBearbeiten.Enabled = false;
            tsLöschen.Enabled = false;
        }

        private void lvLefZuordnungen_Leave(object sender, EventArgs e)
        {
            tsBearbeiten.Enabled = false;
            tsLöschen.Enabled = false;
        }

        /// <summary>
        /// When the chart is loaded and one of the four navigation buttons has focus, arrow,
        /// paging, Home and End keys go to the drawing panel, so they scroll the chart instead of
        /// moving focus.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (geladen == true)
            {
                if (buAnfang.Focused || buZurück.Focused || buVor.Focused || buEnde.Focused)
                {
                    switch (keyData)
                    {
                        case Keys.Left:
                        case Keys.Right:
                        case Keys.Up:
                        case Keys.Down:
                        case Keys.PageDown:
                        case Keys.End:
                        case Keys.Home:
                            return panelZeichenbereich.PublicProcessCmdKey(ref msg, keyData);
                    }
                }
            }
            // Delete is handled here only while the assignment list or tbLetzterToolTip has focus;
            // otherwise it goes on to the base class.
            if (keyData == Keys.Delete)
            {
                if (lvZuordnungen.Focused || tbLetzterToolTip.Focused)
                {
                    Löschen();
                    return true;
                }
            }
            // F5 refreshes whatever has focus, and the first branch that matches wins. Since &&
            // binds tighter than ||, each condition reads as: the assignment list has focus and
            // the input is not locked, or the input itself has focus. F5 is always consumed, so
            // the base class never sees it.
            if (keyData == Keys.F5)
            {
                if (lvLefZuordnungen.Focused && !ucAufträge.Protected || ucAufträge.Focused)
                {
                    ucAufträge_AuswahlGeändert(null, null);
                }
                else if (lvLefZuordnungen.Focused && !ucAngebote.Protected || ucAngebote.Focused)
                {
                    ucAufträge_AuswahlGeändert(null, null);
                }
                else if (lvLefZuordnungen.Focused && !tbFaEingabe.Protected || tbFaEingabe.Focused)
                {
                    tbFaEingabe_Leave(null, null);
                }
                else if (tabControl.SelectedTab == tabAuswertung)
                {
                    if (buAuswerten.Enabled)
                    {
                        buAuswerten.PerformClick();
                    }
                }
                else if (tabControl.SelectedTab == tabStatus)
                {
                    StatusAuswerten();
                }
                else
                {
                    Neuladen();
                }
                return true;
            }
            // The ChangeMode key comes from the configurable key mapping and is always consumed.
            if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.ChangeMode))
            {
                Bearbeiten();
                return true;
            }
            // The Search key is consumed only while one of the three search inputs has focus.
            if (keyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Search))
            {
                if (tbFaEingabe.Focused || ucAngebote.Focused || ucAufträge.Focused)
                {
                    NeuSuchen();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void LeitstandEinzelfertigungFormular_Move(object sender, EventArgs e)
        {
            // Repaints the chart when the form moves.
            panelZeichenbereich.Refresh();
        }

        /// <summary>
        /// With the evaluation or status tab active, the footer is collapsed to 0. Otherwise the
        /// drawing area is kept at about 100 px at least by shrinking the footer: panelMain 400 and
        /// splitter 4 give a footer of 296. A footer below 5 px is brought back to 5 when the form
        /// is taller than 200.
        /// </summary>
        private void LeitstandEinzelfertigungFormular_Resize(object sender, EventArgs e)
        {
            if (tabAuswertungOderStatusAktiv)
            {
                panelFooter.Height = 0;
                return;
            }
            if (panelZeichenbereich.Height < 100)
            {
                panelFooter.Height = panelMain.Height - 100 - splitterBottom.Height;
            }
            else if (panelFooter.Height < 5 && Height > 200)
            {
                panelFooter.Height = 5;
            }
        }

        /// <summary>
        /// Same rule for the top group box: with a tab active it takes all height but the splitter;
        /// otherwise panelMain keeps at least 55 px plus the bottom splitter, and gbTop is brought
        /// back to 45 when smaller.
        /// </summary>
        private void panelAll_Resize(object sender, EventArgs e)
        {
            if (tabAuswertungOderStatusAktiv)
            {
                gbTop.Height = panelAll.Height - splitterTop.Height;
                return;
            }
            if (panelMain.Height < 55 + splitterBottom.Height)
            {
                gbTop.Height = panelAll.Height - 55 - splitterTop.Height;
            }
            else if (gbTop.Height < 45 && Height > 200)
            {
                gbTop.Height = 45;
            }
        }

        /// <summary>
        /// h is a fifth of the client height minus 160 (integer division). The machines box gets
        /// 2h, and the order box gets what remains after 158 + 2h, placed at y = 154 + 2h. Example:
        /// client height 360 gives h 40, machines 80, orders 122 at y 234.
        /// </summary>
        private void gbStatus_Resize(object sender, EventArgs e)
        {
            if (gbStatus.Visible)
            {
                if (gbStatus.ClientSize.Height > 103)
                {
                    int h = (gbStatus.ClientSize.Height - 160) / 5;
                    gbMaschinen.Height = h * 2;
                    gbFA.Height = gbStatus.ClientSize.Height - 158 - h * 2;
                    gbFA.Location = new Point(gbFA.Location.X, 154 + h * 2);
                }
            }
        }

        private void tabAuswertung_Resize(object sender, EventArgs e)
        {
            // Layout is recomputed only for the visible tab, and only when pnAuswertung no longer
            // equals the client height minus 92.
            if (tabAuswertung == tabControl.SelectedTab)
            {
                if (tabAuswertung.ClientSize.Height > 100)
                {
                    if (pnAuswertung.Height + 92 != tabAuswertung.ClientSize.Height)
                    {
                        pnAuswertung.Height = tabAuswertung.ClientSize.Height - 92;
                        // Splits pnAuswertung into quarters: orders a quarter + 10, documents a
                        // quarter - 20, operations a quarter + 10, and the last panel gets the
                        // rest minus the three splitters. Example: height 400 with 3 px splitters
                        // gives 110, 80, 110 and 91, with lvMO at 70.
                        panelFA.Height = pnAuswertung.Height / 4 + 10;
                        panelBeleg.Height = pnAuswertung.Height / 4 - 20;
                        panelAG.Height = pnAuswertung.Height / 4 + 10;
                        panelMO.Height = pnAuswertung.Height - panelFA.Height - panelBeleg.Height - panelAG.Height - spAusw1.Height - spAusw2.Height - spAusw3.Height;
                        lvMO.Height = panelMO.Height - 21;
                    }
                }
            }
        }

        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsLaden)
            {
                // tsLaden reloads only when it is in the pressed state after the click.
                if (tsLaden.ButtonPressed)
                {
                    Neuladen();
                }
            }
            else if (e.ClickedItem == tsAngebotEinplanen)
            {
                AngebotEinplanen();
            }
            else if (e.ClickedItem == tsAuftragEinplanen)
            {
                AuftragEinplanen();
            }
            else if (e.ClickedItem == tsLöschen)
            {
                Löschen();
            }
            else if (e.ClickedItem == tsKleinerZeit)
            {
                // Zooming steps the index within the array of display modes. Arrows are cleared
                // before the redraw and recomputed after it, so they match the new time scale; at
                // either end of the array the click does nothing.
                if (zeitskalenAuflösungIndex < Anzeigemodus.GetAnzeigeModi().Length - 1)
                {
                    zeitskalenAuflösungIndex++;
                    panelZeichenbereich.ClearPfeile();
                    NeuZeichnen();
                    panelZeichenbereich.VonBisPfeileBerechnen();
                    panelZeichenbereich.Refresh();
                }
            }
            else if (e.ClickedItem == tsGrößerZeit)
            {
                if (zeitskalenAuflösungIndex > 0)
                {
                    zeitskalenAuflösungIndex--;
                    panelZeichenbereich.ClearPfeile();
                    NeuZeichnen();
                    panelZeichenbereich.VonBisPfeileBerechnen();
                    panelZeichenbereich.Refresh();
                }
            }
            else if (e.ClickedItem == tsKleinerRes || e.ClickedItem == tsGrößerRes)
            {
                // Bar width is wide exactly when the larger button was clicked. Afterwards only
                // the opposite button is visible, so the pair acts as one toggle.
                panelZeichenbereich.BreiteBalken = e.ClickedItem == tsGrößerRes;
                panelZeichenbereich.ZeilenHöheBerechnen();
                panelZeichenbereich.VonBisPfeileBerechnen();
                panelZeichenbereich.Refresh();
                tsKleinerRes.Visible = panelZeichenbereich.BreiteBalken;
                tsGrößerRes.Visible = !panelZeichenbereich.BreiteBalken;
            }
            else if (e.ClickedItem == tsEinstellungen)
            {
                // Settings open only in edit mode.
                if (!editiermodus)
                {
                    return;
                }
                using (LeitstandEFOptionenDialog frm = new LeitstandEFOptionenDialog())
                {
                    // While the dialog is moved, the chart is repainted through RefreshPanel; the
                    // handler is removed again before the dialog is disposed.
                    frm.Move += RefreshPanel;
                    if (frm.ShowDialog(this) == DialogResult.OK)
                    {
                        // On OK the entries are reloaded, and the chart too if one is loaded.
                        lefac.LadeEinträge(false);
                        if (geladen)
                        {
                            Neuladen();
                        }
                    }
                    frm.Move -= RefreshPanel;
                }
            }
            else
            {
                // Other toolbar items are handled by the base form.
                base.OnToolstripItemClick(e);
            }
        }

        private void cbMeldungsart_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored while isLoading, so filling the checkboxes does not overwrite or save the
            // settings.
            if (isLoading)
            {
                return;
            }
            userSettings.MeldungKritisch = cbMKritisch.Checked;
            userSettings.MeldungWarnung = cbMWarnung.Checked;
            userSettings.MeldungInformation = cbMInfo.Checked;
            UpdateMeldungen();
            userSettings.Save();
        }

        /// <summary>
        /// Each planning message category has two checkboxes, and box 2 may be checked only while
        /// box 1 is. Unchecking box 1 also unchecks box 2, and checking box 2 also checks box 1.
        /// The _Enabled flags block the partner handler's logic during that change, so the two
        /// handlers do not call each other back and forth. Box 1's state is saved before its flag
        /// is checked, so it is saved even when box 2 switched it on.
        /// </summary>
        private void cbMPlanungAK1_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                userSettings.MeldungPlanungAK = cbMPlanungAK1.Checked;
                userSettings.Save();
            }
            if (!cbMPlanungAK1_CheckedChanged_Enabled)
            {
                return;
            }
            if (!cbMPlanungAK1.Checked && cbMPlanungAK2.Checked)
            {
                cbMPlanungAK2_CheckedChanged_Enabled = false;
                cbMPlanungAK2.Checked = false;
                cbMPlanungAK2_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }

        /// <summary>
        /// Box 2 is not written to userSettings here; checking it while box 1 is unchecked checks
        /// box 1, which saves that.
        /// </summary>
        private void cbMPlanungAK2_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbMPlanungAK2_CheckedChanged_Enabled)
            {
                return;
            }
            if (!cbMPlanungAK1.Checked && cbMPlanungAK2.Checked)
            {
                cbMPlanungAK1_CheckedChanged_Enabled = false;
                cbMPlanungAK1.Checked = true;
                cbMPlanungAK1_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }

        /// <summary>
        /// Same pairing for machine planning messages, saved as MeldungPlanungMasch.
        /// </summary>
        private void cbMPlanungMasch1_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                userSettings.MeldungPlanungMasch = cbMPlanungMasch1.Checked;
                userSettings.Save();
            }
            if (!cbMPlanungMasch1_CheckedChanged_Enabled)
            {
                return;
            }
            if (!cbMPlanungMasch1.Checked && cbMPlanungMasch2.Checked)
            {
                cbMPlanungMasch2_CheckedChanged_Enabled = false;
                cbMPlanungMasch2.Checked = false;
                cbMPlanungMasch2_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }

        /// <summary>
        /// Partner of the machine box 1; checking it forces box 1 on.
        /// </summary>
        private void cbMPlanungMasch2_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbMPlanungMasch2_CheckedChanged_Enabled)
            {
                return;
            }
            if (!cbMPlanungMasch1.Checked && cbMPlanungMasch2.Checked)
            {
                cbMPlanungMasch1_CheckedChanged_Enabled = false;
                cbMPlanungMasch1.Checked = true;
                cbMPlanungMasch1_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }

        /// <summary>
        /// Same pairing for the ELFL planning messages, saved as MeldungPlanungELFL.
        /// </summary>
        private void cbMPlanungELFL1_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                userSettings.MeldungPlanungELFL = cbMPlanungELFL1.Checked;
                userSettings.Save();
            }
            if (!cbMPlanungELFL1_CheckedChanged_Enabled)
            {
                return;
            }
            if (!cbMPlanungELFL1.Checked && cbMPlanungELFL2.Checked)
            {
                cbMPlanungELFL2_CheckedChanged_Enabled = false;
                cbMPlanungELFL2.Checked = false;
                cbMPlanungELFL2_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }

        /// <summary>
        /// Partner of the ELFL box 1; checking it forces box 1 on.
        /// </summary>
        private void cbMPlanungELFL2_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbMPlanungELFL2_CheckedChanged_Enabled)
            {
                return;
            }
            if (!cbMPlanungELFL1.Checked && cbMPlanungELFL2.Checked)
            {
                cbMPlanungELFL1_CheckedChanged_Enabled = false;
                cbMPlanungELFL1.Checked = true;
                cbMPlanungELFL1_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }

        /// <summary>
        /// Same pairing for sequence planning messages, saved as MeldungPlanungReihenfolge.
        /// </summary>
        private void cbMPlanungReihenfolge1_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                userSettings.MeldungPlanungReihenfolge = cbMPlanungReihenfolge1.Checked;
                userSettings.Save();
            }
            if (!cbMPlanungReihenfolge1_CheckedChanged_Enabled)
            {
                return;
            }
            if (!cbMPlanungReihenfolge1.Checked && cbMPlanungReihenfolge2.Checked)
            {
                cbMPlanungReihenfolge2_CheckedChanged_Enabled = false;
                cbMPlanungReihenfolge2.Checked = false;
                cbMPlanungReihenfolge2_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }

        /// <summary>
        /// Partner of the sequence box 1; checking it forces box 1 on.
        /// </summary>
        private void cbMPlanungReihenfolge2_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbMPlanungReihenfolge2_CheckedChanged_Enabled)
            {
                return;
            }
            if (!cbMPlanungReihenfolge1.Checked && cbMPlanungReihenfolge2.Checked)
            {
                cbMPlanungReihenfolge1_CheckedChanged_Enabled = false;
                cbMPlanungReihenfolge1.Checked = true;
                cbMPlanungReihenfolge1_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }

        /// <summary>
        /// Same pairing for late date messages, saved as MeldungTerminVerspätet.
        /// </summary>
        private void cbMTermineVerspätet1_CheckedChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                userSettings.MeldungTerminVerspätet = cbMTermineVerspätet1.Checked;
                userSettings.Save();
            }
            if (!cbMTermineVerspätet1_CheckedChanged_Enabled)
            {
                return;
            }
            if (!cbMTermineVerspätet1.Checked && cbMTermineVerspätet2.Checked)
            {
                cbMTermineVerspätet2_CheckedChanged_Enabled = false;
                cbMTermineVerspätet2.Checked = false;
                cbMTermineVerspätet2_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }

        /// <summary>
        /// Partner of the late date box 1; checking it forces box 1 on, and the list is rebuilt
        /// once here.
        /// </summary>
        private void cbMTermineVerspätet2_CheckedChanged(object sender, EventArgs e)
        {
            if (!cbMTermineVerspätet2_CheckedChanged_Enabled)
            {
                return;
            }
            if (!cbMTermineVerspätet1.Checked && cbMTermineVerspätet2.Checked)
            {
                cbMTermineVerspätet1_CheckedChanged_Enabled = false;
                cbMTermineVerspätet1.Checked = true;
                cbMTermineVerspätet1_CheckedChanged_Enabled = true;
            }
            UpdateMeldungen();
        }
    }
}
