/*
 * Event handlers that choose what the planning board shows and where it scrolls. They step the
 * status month, fill lvLefZuordnungen from a typed order number, from the order dialog, or from an
 * offer or order document, and show a chosen LEFzuordnung on panelZeichenbereich. The list loaders
 * share aktAuftrag, aktBeleg, tbFaText and sucheAktualisieren. Each load clears lvLefZuordnungen
 * and calls FillLvLefZuordnungen, which makes the first row AktuelleZuordnung.
 * buAuftragJetzt_MouseUp picks the entries nearest a point in time and passes the result to
 * buAuswahlFinden_Click, which calls ZeigeZuordnung; ZeigeZuordnung reloads the visible range when
 * needed and then points at the entry.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Einrichtung;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary.Globalization;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public partial class LeitstandEinzelfertigungFormular : WindowsControlLibrary.Base.ZephirBaseForm2, IFertigungsauftragGetter
    {
        /// <summary>
        /// Moves the status view one month forward. If the year is outside MINDATE..MAXDATE or no
        /// month is selected, the fields are first reset to the database's current year or month
        /// and the step is skipped. For example, December of year Y becomes January of Y+1, and
        /// December of MAXDATE.Year stays unchanged.
        /// </summary>
        private void buMonatVor_Click(object sender, EventArgs e)
        {
            // isLoading stays true while tbJahr2 and cobMonat2 are being changed and is cleared
            // just before StatusAuswerten runs.
            isLoading = true;
            bool ueberscrollen = true;
            if (tbJahr2.Value < LeitstandEF.MINDATE.Year || tbJahr2.Value > LeitstandEF.MAXDATE.Year) {
                // The database year is clamped into the allowed year range. For example, with
                // MAXDATE in 2030 and a server year of 2035, the field becomes 2030.
                tbJahr2.Value = Math.Max(LeitstandEF.MINDATE.Year, Math.Min(LeitstandEF.MAXDATE.Year, User.Current.Datenbankverbindung.GetDateTime().Year));
                ueberscrollen = false;
            }
            if (cobMonat2.SelectedIndex == -1) {
                // SelectedIndex is zero-based, so month 3 from the database clock becomes index 2.
                cobMonat2.SelectedIndex = (User.Current.Datenbankverbindung.GetDateTime().Month - 1);
                ueberscrollen = false;
            }
            if (ueberscrollen) {
                // At the upper bound (December of MAXDATE.Year) the value is kept, so the year can
                // never pass MAXDATE.Year.
                if (tbJahr2.Value == LeitstandEF.MAXDATE.Year && cobMonat2.SelectedIndex == 11) {
                    // keine änderung
                } else if (cobMonat2.SelectedIndex == 11) {
                    cobMonat2.SelectedIndex = 0;  // Dezember --> Januar
                    tbJahr2.Value++;
                } else {
                    cobMonat2.SelectedIndex++;
                }
            }
            // monat stores the one-based month, so index 11 gives 12, and jahr takes the year
            // exactly as now shown.
            monat = cobMonat2.SelectedIndex + 1;
            jahr = tbJahr2.Value;
            isLoading = false;
            StatusAuswerten();
        }

        /// <summary>
        /// The selected row's LEFzuordnung is loaded again from its ID rather than taken straight
        /// from the Tag, so AktuelleZuordnung reflects the stored record. If that record no longer
        /// exists, the three loaders are called with a null sender, which forces each of them to
        /// rebuild the list.
        /// </summary>
        private void lvLefZuordnungen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvLefZuordnungen.SelectedItems.Count > 0 && lvLefZuordnungen.SelectedItems[0].Tag != null) {
                try {
                    AktuelleZuordnung = new LEFzuordnung(((LEFzuordnung)lvLefZuordnungen.SelectedItems[0].Tag).ID, null, this, userSettings);
                }
                catch (ZephirRecordNotFoundException) {
                    AktuelleZuordnung = null;
                    tbFaEingabe_Leave(null, null);
                    ucAngebote_AuswahlGeändert(null, null);
                    ucAufträge_AuswahlGeändert(null, null);
                }
            }
            // This uses the same condition that buAuswahlFinden_Click checks, so the button is
            // only enabled when a gross duration can be determined for the current entry.
            buAuswahlFinden.Enabled = aktuelleZuordnung != null && aktuelleZuordnung.BruttoMinutenBestimmbar;
            buAuftragJetzt.Enabled = geladen;
            UpdateButtons();
        }

        /// <summary>
        /// The loaded order number is compared by its digits only. tbFaText holds the full number
        /// of the order last loaded, so reformatted input for the same order only restores the
        /// text. Any failure while loading clears both texts and leaves the list empty.
        /// </summary>
        private void tbFaEingabe_Leave(object sender, EventArgs e)
        {
            if (tbFaEingabe.Protected)
                return;
            // After a manual choice, switching to tabSuche no longer calls NeuSuchen (see
            // tabControl_SelectedIndexChanged).
            sucheAktualisieren = false;

            int loadedID = Parse(tbFaText);
            int id = Parse(tbFaEingabe.Text);

            // A null sender means a forced reload from code, so the shortcut for an unchanged
            // number applies only to real focus changes.
            if (id == loadedID && sender != null) {
                tbFaEingabe.Text = tbFaText;
                return;
            }

            // The list is cleared before the zero check, so blank or digit-free input leaves an
            // empty list.
            lvLefZuordnungen.Items.Clear();
            if (id == 0) {
                aktAuftrag = null;
                tbFaEingabe.Text = "";
                tbFaText = "";
                return;
            }
            try {
                aktAuftrag = new Fertigungsauftrag(id, false);
                tbFaEingabe.Text = aktAuftrag.VolleNummer;
                tbFaText = aktAuftrag.VolleNummer;
                FillLvLefZuordnungen(LEFfertigungsauftragInfo.GetInfo(aktAuftrag.ID, this, true, userSettings));
            }
            catch {
                aktAuftrag = null;
                tbFaEingabe.Text = "";
                tbFaText = "";
            }
        }



        /// <summary>
        /// Builds one row per info object. The row is created with one empty string per column, so
        /// every SubItem can be addressed by its column header's Index. A MinValue date or a
        /// negative number stands for "unknown" and leaves the cell blank. The row's Tag holds the
        /// LEFzuordnung, which the selection handlers cast back.
        /// </summary>
        private void FillLvLefZuordnungen(List<LEFfertigungsauftragInfo> infoList)
        {
            foreach (LEFfertigungsauftragInfo info in infoList) {
                ListViewItem lvi = new ListViewItem(new string[lvLefZuordnungen.Columns.Count]);
                lvi.Tag = info.LefZuordnung;
                lvi.SubItems[chLEFpos.Index].Text = info.FapNummer;
                lvi.SubItems[chLEFarbeitsgang.Index].Text = info.AgBezeichnung;
                lvi.SubItems[chLEFagTyp.Index].Text = info.AgTyp;
                lvi.SubItems[chLEFzuordnung.Index].Text = info.ZuordnungBezeichnung;
                lvi.SubItems[chLEFbezeichnung.Index].Text = info.LefzBezeichnung;
                if (info.Start > DateTime.MinValue)
                    lvi.SubItems[chLEFstart.Index].Text = info.Start.ToString();
                if (info.Ende > DateTime.MinValue)
                    lvi.SubItems[chLEFende.Index].Text = info.Ende.ToString();
                // Minutes are converted to seconds for Time2String: 90 minutes are passed as 5400,
                // formatted up to the setup's MaxZeitEinheit.
                if (info.BruttoMinuten >= 0)
                    lvi.SubItems[chLEFbrutto.Index].Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String((decimal)info.BruttoMinuten*60, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                // The Tag keeps the raw minute value, even when it is negative, no matter what
                // text is shown.
                lvi.SubItems[chLEFbrutto.Index].Tag = info.BruttoMinuten;
                if (info.NettoMinuten >= 0)
                    lvi.SubItems[chLEFnetto.Index].Text = WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit.Time2String((decimal)info.NettoMinuten*60, PPSEinrichtung.GetEinrichtung().MaxZeitEinheit);
                lvi.SubItems[chLEFnetto.Index].Tag = info.NettoMinuten;
                if (info.AnzahlAK >= 0)
                    lvi.SubItems[chLEFak.Index].Text = info.AnzahlAK.ToString();
                // Rows are queued with AddOptimiert, and ShowAddedListViewItems is called once
                // after the loop.
                lvLefZuordnungen.Items.AddOptimiert(lvi);
            }
            lvLefZuordnungen.Items.ShowAddedListViewItems();
            // The first row becomes AktuelleZuordnung. With no rows, the previous
            // AktuelleZuordnung stays unchanged.
            if (infoList.Count > 0 && lvLefZuordnungen.Items.Count > 0)
                AktuelleZuordnung = (LEFzuordnung)lvLefZuordnungen.Items[0].Tag;
            panelZeichenbereich.Refresh();            
        }


        /// <summary>
        /// Keeps only the characters '0' to '9' and parses them. For example, "FA-00123/4" becomes
        /// "001234", which gives 1234. An empty string, digit-free text, or more digits than an int
        /// can hold gives 0 because TryParse fails.
        /// </summary>
        private int Parse(string str)
        {
            int returnValue = 0;
            string tempString = "";
            for (int i = 0; i < str.Length; i++)
                if (str[i] >= '0' && str[i] <= '9')
                    tempString += str[i].ToString();
            int.TryParse(tempString, out returnValue);
            return returnValue;
        }

        /// <summary>
        /// The list is rebuilt only when the document has changed or the sender is null, which
        /// forces a reload. A null document leaves the list empty, and the panel is repainted only
        /// once the board is loaded.
        /// </summary>
        private void ucAngebote_AuswahlGeändert(object sender, EventArgs e)
        {
            if (ucAngebote.Protected)
                return;

            sucheAktualisieren = false;
            if (aktBeleg != ucAngebote.Beleg || sender == null) {
                aktBeleg = ucAngebote.Beleg;
                lvLefZuordnungen.Items.Clear();
                if (aktBeleg != null)
                    FillLvLefZuordnungen(LEFfertigungsauftragInfo.GetInfoBeleg(aktBeleg.ID, this, userSettings));
                if (geladen)
                    panelZeichenbereich.Refresh();
            }
        }
        /// <summary>
        /// Works the same way as the offer handler, but takes the document from ucAufträge.
        /// </summary>
        private void ucAufträge_AuswahlGeändert(object sender, EventArgs e)
        {
            if (ucAufträge.Protected)
                return;

            sucheAktualisieren = false;
            if (aktBeleg != ucAufträge.Beleg || sender == null) {
                aktBeleg = ucAufträge.Beleg;
                lvLefZuordnungen.Items.Clear();
                if (aktBeleg != null)
                    FillLvLefZuordnungen(LEFfertigungsauftragInfo.GetInfoBeleg(aktBeleg.ID, this, userSettings));
            }

        }

        /// <summary>
        /// Opens the order selection dialog filtered to five status IDs. The progress bar covers
        /// the time spent building the dialog and is disposed before ShowDialog; the finally block
        /// disposes it again if an earlier step throws. The list is rebuilt only when a different
        /// order was picked.
        /// </summary>
        private void buFaEingabe_Click(object sender, EventArgs e)
        {
            int[] status = new int[] {  FertigungsauftragStatus.Terminiert.ID,
                                        FertigungsauftragStatus.Ausgesteuert.ID,
                                        FertigungsauftragStatus.Eingesteuert.ID,
                                        FertigungsauftragStatus.Erstellt.ID,
                                        FertigungsauftragStatus.Disponiert.ID };
            try {
                ProgressDialogAsync.StartProgressbar(this, "Öffne Fertigungsaufträge...".Translate());
                using (FertigungsauftragFormular dlg = new FertigungsauftragFormular(status)) {
                    // RefreshPanel is attached to the dialog's Move and Resize events while it is
                    // open and detached before the dialog is disposed.
                    dlg.Resize += RefreshPanel;
                    dlg.Move += RefreshPanel;
                    ProgressDialogAsync.DisposeProgressbar();
                    if (dlg.ShowDialog(this) == DialogResult.OK) {
                        sucheAktualisieren = false;
                        if (dlg.GewählterAuftrag != null && dlg.GewählterAuftrag != aktAuftrag) {
                            lvLefZuordnungen.Items.Clear();
                            aktAuftrag = dlg.GewählterAuftrag;
                            tbFaEingabe.Text = aktAuftrag.VolleNummer;
                            tbFaText = aktAuftrag.VolleNummer;
                            FillLvLefZuordnungen(LEFfertigungsauftragInfo.GetInfo(aktAuftrag.ID, this, true, userSettings));
                        }
                    }
                    dlg.Move -= RefreshPanel;
                    dlg.Resize -= RefreshPanel;
                }
                if (geladen)
                    panelZeichenbereich.Refresh();
            }
            finally {
                ProgressDialogAsync.DisposeProgressbar();
            }   
        }

        /// <summary>
        /// Checking the box loads once right away and then enables the timer; unchecking only
        /// disables it.
        /// </summary>
        private void cbTimer_CheckedChanged(object sender, System.EventArgs e)
        {
            if (cbTimer.Checked)
                Neuladen();
            timerAutoLoad.Enabled = cbTimer.Checked;
        }

        /// <summary>
        /// On each tick, moves dtGoto to the database's current time, jumps there, reloads, and
        /// repaints the board if it is loaded.
        /// </summary>
        private void timerAutoLoad_Tick(object sender, EventArgs e)
        {
            dtGoto.ZephirValue = (ZephirDate)User.Current.Datenbankverbindung.GetDateTime();
            GotoTime(false);
            Neuladen();
            if (geladen)
                panelZeichenbereich.Refresh();
        }

        /// <summary>
        /// For a Windows Forms timer, turning Enabled off and back on restarts the interval. This
        /// only happens while the timer is already running, so a stopped timer stays stopped.
        /// </summary>
        public void ResetAutoLoadTimer()
        {
            if (timerAutoLoad.Enabled) {
                timerAutoLoad.Enabled = false;
                timerAutoLoad.Enabled = cbTimer.Checked;
            }
        }


        /// <summary>
        /// zoomt so, dass die akt. Zuordnung angezeigt wird.
        /// </summary>
        /// <param name="Lefz"></param>
        /// <param name="Meldung">bei falscher Maschine Meldung ausgeben, oder nicht</param>
        public void ZeigeZuordnung(LEFzuordnung Lefz, bool Meldung)
        {
            // The range check uses local time. An out-of-range start throws ApplicationException,
            // which buAuswahlFinden_Click catches to disable its button.
            DateTime tmpStart = Lefz.StartZeitUTC.ToLocalTime();
            if (tmpStart < LeitstandEF.MINDATE || tmpStart > LeitstandEF.MAXDATE)
                throw new ApplicationException("Ungültiges Datum".Translate());            

            // An entry without a determinable gross duration is not drawn on the board, so the
            // method stops here and shows the warning only when Meldung is set.
            if (!Lefz.BruttoMinutenBestimmbar) {
                if (Meldung) {
                    MessageBox.Show(this, "Die Zuordnung befindet sich nicht in der grafischen Übersicht".Translate(), "Leitstand manuell".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    panelZeichenbereich.Refresh();
                }
                return;
            }
            // If the start lies before the visible window, dtZeitVon moves to the start's local
            // date; if it lies after, dtZeitBis does. Either way the data is reloaded. geladen is
            // cleared first, so NeuZeichnen runs below if the board is still marked as not loaded.
            if (panelZeichenbereich.AnzeigeVonUTC > Lefz.StartZeitUTC) {
                geladen = false;
                dtZeitVon.ZephirValue = Lefz.StartZeitUTC.ToLocalTime().Date;
                dtZeitVon_Leave(null, null);
                Neuladen();
            }
            else if (panelZeichenbereich.AnzeigeBisUTC < Lefz.StartZeitUTC) {
                geladen = false;
                dtZeitBis.ZephirValue = Lefz.StartZeitUTC.ToLocalTime().Date;
                dtZeitBis_Leave(null, null);
                Neuladen();
            }
            if (!geladen)
                NeuZeichnen();
            // The non-short-circuit & means PfeilAnzeigen runs even when Meldung is false, so the
            // arrow is attempted every time. The message only appears when PfeilAnzeigen fails and
            // Meldung is set.
            if (!panelZeichenbereich.PfeilAnzeigen(Lefz) & Meldung) {
                string ausgeblendet = "";
                // Names the hidden resource: a machine when LefMaschineID is set, otherwise the
                // LEFablage kind label followed by its Bezeichnung. A missing record leaves the
                // text empty, and the generic message is shown instead.
                try {
                    if (Lefz.LefMaschineID > 0) {
                        LEFmaschine maschine = new LEFmaschine(Lefz.LefMaschineID);
                        ausgeblendet = "Maschine".Translate() + " " + maschine.MaschBez;
                    }
                    else if (Lefz.LefAblageID > 0) {
                        LEFablage ablage = new LEFablage(Lefz.LefAblageID);
                        if (ablage.LEFablageTyp == LEFablageTyp.FREMDLEISTER)
                            ausgeblendet = "Fremdleister".Translate();
                        else if (ablage.LEFablageTyp == LEFablageTyp.ABLAGE)
                            ausgeblendet = "Ablage".Translate();
                        else if (ablage.LEFablageTyp == LEFablageTyp.SPEDITION)
                            ausgeblendet = "Spedition".Translate();
                        ausgeblendet += " " + ablage.Bezeichnung;
                    }
                }
                catch (ZephirRecordNotFoundException) { ; }
                if (ausgeblendet.Length > 0)
                    MessageBox.Show(this, "Die Zuordnung kann nicht angezeigt werden, weil {0} ausgeblendet ist.".Translate(ausgeblendet), "Leitstand manuell".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    MessageBox.Show(this, "Die Zuordnung kann nicht angezeigt werden.".Translate(), "Leitstand manuell".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                panelZeichenbereich.Refresh();
            }
        }
        /// <summary>
        /// Any exception from ZeigeZuordnung, such as a start outside the date range, disables the
        /// button instead of being passed on.
        /// </summary>
        private void buAuswahlFinden_Click(object sender, EventArgs e)
        {
            if (aktuelleZuordnung != null && aktuelleZuordnung.BruttoMinutenBestimmbar) {
                try {
                    ZeigeZuordnung(aktuelleZuordnung, true);
                }
                catch  {
                    buAuswahlFinden.Enabled = false;
                }
            } else
                buAuswahlFinden.Enabled = false;
        }

        /// <summary>
        /// A right click asks LeitstandEFFindenDialog for the entries and the target time. A left
        /// click loads every entry of the current order, or of its offer position, and uses the
        /// database's current time. Either way, the entries nearest that UTC time are collected;
        /// one match is shown directly, and several are offered in a choice dialog.
        /// </summary>
        private void buAuftragJetzt_MouseUp(object sender, MouseEventArgs e)
        {
            IList<LEFzuordnung> gefundeneZuordnungen = null;
            IList<LEFzuordnung> list = null;
            List<LEFzuordnung> zuFindendeZuord = new List<LEFzuordnung>();
            DateTime jetzt = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();

            if (e.Button == MouseButtons.Right) {
                using (LeitstandEFFindenDialog dlg = new LeitstandEFFindenDialog(this, aktuelleZuordnung)) {
                    dlg.Move += RefreshPanel;
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        gefundeneZuordnungen = dlg.List;
                    if (gefundeneZuordnungen == null || gefundeneZuordnungen.Count == 0)
                        return;
                    jetzt = dlg.ZeitLokal.ToUniversalTime();
                    dlg.Move -= RefreshPanel;
                }
            }
            else {
                if (aktuelleZuordnung == null || buAuftragJetzt.Protected)
                    return;
                if (aktuelleZuordnung.FertigungsauftragID > 0) {
                    gefundeneZuordnungen = LEFzuordnung.LadeEinträgeFA(aktuelleZuordnung.FertigungsauftragID, null, this, userSettings, true);
                }
                else if (aktuelleZuordnung.WaWiAngebotPositionID > 0) {
                    gefundeneZuordnungen = LEFzuordnung.LadeEinträgeBelegPosition(aktuelleZuordnung.WaWiAngebotPositionID, null, this, userSettings, true);
                }
                else 
                    return;
                jetzt = User.Current.Datenbankverbindung.GetDateTime().ToUniversalTime();
            }

            if (gefundeneZuordnungen.Count == 0) {
                MessageBox.Show(this, "Keine Zuordnungen zu {0} gefunden.".Translate(aktuelleZuordnung.FertigungsauftragID > 0 ? aktuelleZuordnung.FertigungsauftragVolleNummer : aktuelleZuordnung.BelegeString), "Leitstand manuell".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // list is taken sorted by end time for the "after everything" case, and
            // gefundeneZuordnungen is sorted by start time for the other cases.
            list = LEFzuordnung.QuickSort(gefundeneZuordnungen, LEFsortierung.ENDEZEIT);
            gefundeneZuordnungen = LEFzuordnung.QuickSort(gefundeneZuordnungen, LEFsortierung.STARTZEIT);
            // Finde die am nächsten liegende Zeit
            if (jetzt > list[list.Count - 1].EndeZeitUTC) {
                // Ausgabe, wenn der Termin nach der letzten Zeit liegt
                for (int i = list.Count - 1; i >= 0 && list[list.Count-1].EndeZeitUTC == list[i].EndeZeitUTC; i--) {
                    // The time is after the latest end, so this walks backwards and collects every
                    // entry that shares that latest end time.
                    zuFindendeZuord.Add(list[i]);
                }
            }
            else if (jetzt < gefundeneZuordnungen[0].StartZeitUTC) {
                // Ausgabe, wenn der Termin vor der ersten Zuordnung liegt
                for (int i = 0; i < gefundeneZuordnungen.Count && gefundeneZuordnungen[0].StartZeitUTC == gefundeneZuordnungen[i].StartZeitUTC; i++) {
                    // The time is before the earliest start, so this collects every entry that
                    // shares that earliest start time.
                    zuFindendeZuord.Add(gefundeneZuordnungen[i]);
                }
            }
            else {
                // aktuellen Termin ermitteln
                DateTime vergangenesEnde = DateTime.MinValue;
                DateTime naechsterStart = DateTime.MaxValue;
                // One pass collects the entries running at the time (start ≤ t < end). It also
                // tracks the latest end before t and the earliest start after t.
                foreach (LEFzuordnung item in gefundeneZuordnungen) {
                    if (item.StartZeitUTC <= jetzt && item.EndeZeitUTC > jetzt) 
                        zuFindendeZuord.Add(item);
                    if (item.EndeZeitUTC < jetzt && item.EndeZeitUTC > vergangenesEnde) 
                        vergangenesEnde = item.EndeZeitUTC;
                    if (item.StartZeitUTC > jetzt && item.StartZeitUTC < naechsterStart) 
                        naechsterStart = item.StartZeitUTC;
                }
                 // This pass also accepts an end equal to the time, catching entries that end
                 // exactly at t.
                 if (zuFindendeZuord.Count == 0) {
                     // Ausgabe, wenn der Termin zwischen mehreren Zuordnungen liegt
                    foreach (LEFzuordnung item in gefundeneZuordnungen) {
                        if (item.StartZeitUTC <= jetzt && item.EndeZeitUTC >= jetzt) 
                            zuFindendeZuord.Add(item);
                    }
                }
                // The time falls in a gap, so both neighbours are collected. Example: A runs
                // 8:00–10:00 and B runs 11:00–12:00, with t at 10:30. vergangenesEnde is 10:00 and
                // naechsterStart is 11:00, so both A and B are offered.
                if (zuFindendeZuord.Count == 0) {
                    // Ausgabe wenn Eintrag scharf an zwei Zuordnungen steht
                    foreach (LEFzuordnung item in gefundeneZuordnungen) {
                        if (item.StartZeitUTC == naechsterStart || item.EndeZeitUTC == vergangenesEnde) {
                            zuFindendeZuord.Add(item);
                        }
                    }
                }
            }

            // A single match is selected and shown directly. Otherwise the user picks from the
            // candidates, with the time shown in local time.
            if (zuFindendeZuord.Count == 1) {
                AktuelleZuordnung = zuFindendeZuord[0];
                buAuswahlFinden_Click(null, null);
            }
            else {
                using (LeitstandEFZuordnungAuswahlDialog dlg = new LeitstandEFZuordnungAuswahlDialog(zuFindendeZuord, jetzt.ToLocalTime())) {
                    dlg.Move += RefreshPanel;
                    if (dlg.ShowDialog(this) == DialogResult.OK) {
                        AktuelleZuordnung = dlg.LefZuordnung;
                        buAuswahlFinden_Click(null, null);
                    }
                    dlg.Move -= RefreshPanel;
                }
            }
        }

        /// <summary>
        /// Activating a row shows the entry in the same way as buAuswahlFinden.
        /// </summary>
        private void lvLefZuordnungen_ItemActivate(object sender, EventArgs e)
        {
            buAuswahlFinden_Click(null, null);
        }

        /// <summary>
        /// Editing and the order/offer delete entry require exactly one selected row, and the
        /// delete label follows that row's FertigungsauftragTyp. General delete needs any
        /// selection.
        /// </summary>
        private void lvZuordnungen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvZuordnungen.SelectedItems.Count == 1) {
                miBearbeiten.Enabled = true;
                miAuftragLöschen.Visible = true;
                if (((LEFzuordnung)lvZuordnungen.SelectedItems[0].Tag).FertigungsauftragTyp == FertigungsauftragTyp.Angebot)
                    miAuftragLöschen.Text = "Angebot löschen".Translate();
                else
                    miAuftragLöschen.Text = "Auftrag löschen".Translate();
            }
            else {
                miAuftragLöschen.Visible = false;
                miBearbeiten.Enabled = false;
            }
            miLöschen.Enabled = lvZuordnungen.SelectedItems.Count > 0;
            UpdateButtons();
            lvZuordnungen.Refresh();
        }

        private void buLetzterToolTip_Click(object sender, EventArgs e)
        {
            LastToolTip = "";
        }

        /// <summary>
        /// Any focus change repaints the board, or at least calls ResetDragDrop.
        /// </summary>
        private void LeitstandEinzelfertigungFormular_GotFocus(object sender, EventArgs e)
        {            
            panelZeichenbereich.Refresh();
            ResetDragDrop();
        }

        private void LeitstandEinzelfertigungFormular_LostFocus(object sender, EventArgs e)
        {
            ResetDragDrop();
        }

        /// <summary>
        /// NeuSuchen runs only if no manual choice has cleared sucheAktualisieren since the last
        /// search. The Evaluation and Status tabs re-run their resize logic, and the Status tab is
        /// evaluated again. On the search tab with order input selected and an empty field, focus
        /// moves to ucAufträge.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            panelZeichenbereich.Refresh();
            ResetDragDrop();
            if (tabControl.SelectedTab == tabSuche && sucheAktualisieren == true) {
                NeuSuchen();
            }
            tabAuswertungOderStatusAktiv = tabControl.SelectedTab == tabAuswertung || tabControl.SelectedTab == tabStatus;
            if (tabControl.SelectedTab == tabAuswertung) {
                tabAuswertung_Resize(null, null);
            }
            if (tabControl.SelectedTab == tabStatus) {
                gbStatus_Resize(null, null);
                StatusAuswerten();
            }
            if (tabControl.SelectedTab == tabSuche && rbAuftragEingabe.Checked && ucAufträge.Text == string.Empty)
                ucAufträge.Focus();
            UpdateButtons();
        }

        /// <summary>
        /// A LEFfehlermeldungen item is flagged as shown and passed to LeitstandGlobal. An
        /// LEFagMeldung item is recorded in meldungenListe: keys are positive FapAgIDs or negated
        /// BelegPosIDs, so both ID types share one dictionary without clashing. For example,
        /// BelegPosID 17 uses key -17.
        /// </summary>
        private void miMeldungEinblenden_Click(object sender, EventArgs e)
        {
            if (lvMeldungen.SelectedItems.Count > 0) {
                if (lvMeldungen.SelectedItems[0].Tag is LEFfehlermeldungen) {
                    ((LEFfehlermeldungen)lvMeldungen.SelectedItems[0].Tag).SetAnzeigen(true);
                    if (LeitstandGlobal != null)
                        LeitstandGlobal.ZeigeMeldung((LEFfehlermeldungen)lvMeldungen.SelectedItems[0].Tag);
                }
                else if (lvMeldungen.SelectedItems[0].Tag is LEFagMeldung) {
                    LEFagMeldung meldung = lvMeldungen.SelectedItems[0].Tag as LEFagMeldung;
                    LEFfehlerArbeitsgang agItem;
                    if (meldung.FapAgID > 0) {
                        if (!meldungenListe.TryGetValue(meldung.FapAgID, out agItem))
                            meldungenListe.Add(meldung.FapAgID, agItem = new LEFfehlerArbeitsgang(meldung.FapAgID, 0, 0));
                        agItem.AddMeldungTyp(meldung.Typ, true);
                    } else if (meldung.BelegPosID > 0) {
                        if (!meldungenListe.TryGetValue(-meldung.BelegPosID, out agItem))
                            meldungenListe.Add(-meldung.BelegPosID, agItem = new LEFfehlerArbeitsgang(0, meldung.BelegPosID, 0));
                        agItem.AddMeldungTyp(meldung.Typ, true);
                    }
                }            
                UpdateMeldungen();
            }
        }


    }
}
