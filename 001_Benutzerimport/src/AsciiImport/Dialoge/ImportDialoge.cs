/*
 * Drives the import-profile dialog, in which a profile's import scripts are set up: the transfer
 * file, encoding, separators, field assignments between file columns and target fields, and row
 * functions. Control events write the chosen values into aktProfil.AktuellesSkript and then redraw
 * the previews and the mask through MaskenLaden, lvDateiAnsichtBeschreiben and the
 * DatenSatzVorAnsicht methods, after which UpdateButtons recomputes which actions are available.
 * Most handlers do nothing while Ladevorgang is set, so filling the controls from a loaded script
 * does not write back into it. Field assignments are kept twice: in the script's Feldzuordnung
 * list and as comma-separated text in column 2 of both list views, and the two are edited
 * together. Verwerfen undoes pending changes on the profile or script and brings the lists, mask
 * and edit mode back into line.
 */
using AsciiImport.Base;
using System;
using System.Drawing;
using System.Windows.Forms;
using WaWi;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;

namespace AsciiImport.Dialoge
{
    public partial class Importdialog : ZephirBaseForm3, IImportDialog
    {
        /// <summary>
        /// Works in a fixed order in which later checks override earlier ones: edit mode may enable
        /// tsBearbeiten, but a new profile or a new current script then disables it again, and
        /// tsSpeichern and tsVerwerfen are only switched on again when the profile reports
        /// Modified.
        /// </summary>
        protected override void UpdateButtons()
        {
            if (aktProfil != null)
            {
                tsSpeichern.Enabled = false;
                tsVerwerfen.Enabled = false;
                tsKopieren.Enabled = true;
                tsLöschen.Enabled = true;

                if (aktProfil.AnzahlImportSkripte > 0)
                {
                    tsImport.Enabled = true;
                }
                else
                {
                    tsImport.Enabled = false;
                }

                if (editiermodus)
                {
                    tsBearbeiten.Enabled = false;
                    buPfadSuche.Enabled = true;
                    buÜbernehmen.Enabled = true;
                    buEntfernen.Enabled = true;
                    // Outside script editing, the two function buttons keep whatever state they
                    // already had.
                    if (editiermodus_skript)
                    {
                        buFunktionEntfernen.Enabled = true;
                        buHinzufügen.Enabled = true;
                    }
                }
                else
                {
                    tsBearbeiten.Enabled = true;
                    buPfadSuche.Enabled = false;
                    buÜbernehmen.Enabled = false;
                    buEntfernen.Enabled = false;
                    buFunktionEntfernen.Enabled = false;
                    buHinzufügen.Enabled = false;
                }

                if (aktProfil.IsNew)
                {
                    tsBearbeiten.Enabled = false;
                }

                if (aktProfil.AktuellesSkript != null && aktProfil.AktuellesSkript.IsNew)
                {
                    tsBearbeiten.Enabled = false;
                }

                if (aktProfil.Modified)
                {
                    tsSpeichern.Enabled = true;
                    tsVerwerfen.Enabled = true;
                }
            }
            else
            {
                // Without a profile, only creating a new one stays possible, and the record
                // spinner is reset to the first record and locked.
                tsNeuDropDown.Enabled = true;
                tsImport.Enabled = false;
                tsSpeichern.Enabled = false;
                tsLöschen.Enabled = false;
                tsKopieren.Enabled = false;
                tsLog.Enabled = false;
                tsBearbeiten.Enabled = false;
                tsVerwerfen.Enabled = false;
                dpDatensatz.Text = Sprachtools.Translate("1");
                dpDatensatz.Enabled = false;
            }

            // Applied last, so this switch overrides every state set above.
            if (ProfildateiErstellenAusschalten)
            {
                mIProfildateiErstellen.Enabled = false;
            }
        }

        /// <summary>
        /// Either deletes a profile that was never saved or rejects the pending changes of an
        /// existing one, then does the same for the current script, and finally reloads the mask
        /// and leaves edit mode.
        /// </summary>
        protected override void Verwerfen()
        {
            if (nichtGespeischertesProfil == true)
            {
                nichtGespeischertesProfil = false;
            }

            if (aktProfil == null || aktProfil.Deleted)
            {
                return;
            }

            // Stays set for the whole discard and is cleared only at the end, after MaskenLaden
            // and UpdateButtons have run.
            deleting = true;
            if (aktProfil.IsNew)
            {
                aktProfil.Delete();
            }
            else
            {
                aktProfil.Reject();
            }

            if (aktProfil.AktuellesSkript != null)
            {
                aktProfil.AktuellesSkript.Reject();
                aktProfil.AktuellesSkript.FeldZurodnungVerwerfen();
                aktProfil.AktuellesSkript.LeaveEditmode();
                // A script that was marked for deletion is removed from the profile, from the
                // script list and from the tab pages; any other script is reloaded from the
                // database by its SkriptID so the mask shows its stored values.
                if (aktProfil.AktuellesSkript.Deleted)
                {
                    // The ID is read before SkriptLöschen, because the list entry is looked up by
                    // it afterwards.
                    Int32 tmpID = aktProfil.AktuellesSkript.ID;
                    aktProfil.SkriptLöschen(aktProfil.AktuellesSkript);
                    ucImportSuchPanel.SkriptListView.DeleteItem(tmpID);
                    Panelleeren(tcImport);
                    aktProfil.AktuellesSkript = null;
                }
                else
                {
                    aktProfil.AktuellesSkriptNeuLadenDB(aktProfil.AktuellesSkript.SkriptID);
                }

                ucImportSuchPanel.SkriptListView.Focus();
            }
            else if (aktProfil.Deleted)
            {
                aktProfil.LeaveEditmode();
                ListViewItem lvi = ucImportSuchPanel.ProfilListView.FindByTag(aktProfil.ProfilID);
                if (lvi != null)
                {
                    // After the entry is removed, focus goes to the item that took its place or,
                    // if it was the last one, to the new last item. Example: removing index 2 of
                    // three items leaves a count of 2, so index 2 is no longer valid and item 1
                    // gets the focus.
                    Int32 Index = lvi.Index;
                    ucImportSuchPanel.ProfilListView.Items.Remove(lvi);
                    if (Index < ucImportSuchPanel.ProfilListView.Items.Count)
                    {
                        ucImportSuchPanel.ProfilListView.Items[Index].Focused = true;
                    }
                    else if (ucImportSuchPanel.ProfilListView.Items.Count != 0)
                    {
                        ucImportSuchPanel.ProfilListView.Items[Index - 1].Focused = true;
                    }
                }
            }

            MaskenLaden();
            Editiermodus(false);
            UpdateButtons();
            deleting = false;
        }

        /// <summary>
        /// Only the Buchungen type has presets: encoding index 2, which
        /// cbCodierung_SelectedIndexChanged maps to ANSI, and separator index 17, which
        /// cbTrennzeichen_SelectedIndexChanged turns into 17 + 42 = 59, the ASCII semicolon.
        /// Setting SelectedIndex raises those handlers, and they write to the script only when
        /// Ladevorgang is not set.
        /// </summary>
        public void Voreinstellungsetzen()
        {
            if (((ImportTypWrapper)cbArt.SelectedItem).ImportTyp == ImportTyp.Buchungen)
            {
                aktProfil.AktuellesSkript.Importtyp = ImportTyp.Buchungen;
                cbCodierung.SelectedIndex = 2;
                cbTrennzeichen.SelectedIndex = 17;
            }
        }

        private void Zuordnung_Uebernehmen()
        {
            Int32 i;
            Int32 j;

            for (i = 0; i < lvZephirAnsicht.Items.Count; i++)
            {
                if (lvZephirAnsicht.Items[i].SubItems[2].Text != "")
                {
                    for (j = 0; j < aktProfil.AktuellesSkript.Feldzuordnung.Count; j++)
                    {
                        FeldZuordnung tmpFeldZuordnung = aktProfil.AktuellesSkript.Feldzuordnung[j];
                        if (tmpFeldZuordnung.Quellfeldindex.ToString() == lvZephirAnsicht.Items[i].SubItems[2].Text && tmpFeldZuordnung.Zielfeldindex == lvZephirAnsicht.Items[i].Index)
                        {
                            j = aktProfil.AktuellesSkript.Feldzuordnung.Count;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the text in column 2 of both lists from the script's assignments. A target item
        /// collects the source indices mapped to it, and a source item collects the target names it
        /// feeds. Example: a target already showing "3" that gets a new assignment from source 5
        /// shows "3, 5".
        /// </summary>
        private void ZuordnungenLaden()
        {
            if (aktProfil == null || aktProfil.AktuellesSkript == null)
            {
                return;
            }

            Int32 quellAnzahl = lvDateiAnsicht.Items.Count;
            Int32 zieleAnzahl = lvZephirAnsicht.Items.Count;

            foreach (FeldZuordnung tmpFeldZuordnung in aktProfil.AktuellesSkript.Feldzuordnung)
            {
                // Assignments whose indices fall outside the current lists are skipped, for
                // instance after a file with fewer columns was loaded; they stay in the script
                // untouched.
                if (tmpFeldZuordnung.Quellfeldindex >= 0 && tmpFeldZuordnung.Quellfeldindex < quellAnzahl &&
                    tmpFeldZuordnung.Zielfeldindex >= 0 && tmpFeldZuordnung.Zielfeldindex < zieleAnzahl)
                {
                    ListViewItem tmpQuelle = lvDateiAnsicht.Items[tmpFeldZuordnung.Quellfeldindex];
                    ListViewItem tmpZiel = lvZephirAnsicht.Items[tmpFeldZuordnung.Zielfeldindex];

                    String lambdaQuelle = tmpQuelle.SubItems[1].Text;
                    String lambdaZiel = tmpZiel.SubItems[1].Text;

                    // The stored field names are updated to match the names now shown, so they
                    // follow the current file and target layout.
                    if (tmpFeldZuordnung.Quellfeldnamen == null || tmpFeldZuordnung.Quellfeldnamen != lambdaQuelle)
                    {
                        tmpFeldZuordnung.Quellfeldnamen = lambdaQuelle;
                    }

                    if (tmpFeldZuordnung.Zielfeldnamen == null || tmpFeldZuordnung.Zielfeldnamen != lambdaZiel)
                    {
                        tmpFeldZuordnung.Zielfeldnamen = lambdaZiel;
                    }

                    String temp = Convert.ToString(tmpZiel.SubItems[2].Text);
                    tmpZiel.SubItems[2].Text = string.IsNullOrWhiteSpace(temp) ? tmpFeldZuordnung.Quellfeldindex.ToString() : string.Format("{0}, {1}", temp, tmpFeldZuordnung.Quellfeldindex);
                    // Beige marks a target field that has at least one source assigned.
                    tmpZiel.BackColor = Color.Beige;
                    temp = Convert.ToString(tmpQuelle.SubItems[2].Text);
                    tmpQuelle.SubItems[2].Text = string.IsNullOrWhiteSpace(temp) ? lambdaZiel : temp + ", " + lambdaZiel;
                }
            }
        }

        /// <summary>
        /// Removes the assignment between the focused source column and the focused target field,
        /// from the script and from the text shown in both lists. A target must be selected and
        /// both lists must have a focused item, otherwise nothing happens.
        /// </summary>
        private void ZuordnungEntfernung()
        {
            if (lvZephirAnsicht.SelectedItems.Count == 0 ||
                lvZephirAnsicht.FocusedItem == null ||
                lvDateiAnsicht.FocusedItem == null)
            {
                return;
            }

            char[] trimzeichen = new char[] { ',', ' ' };

            Int32 ZielIndex = lvZephirAnsicht.FocusedItem.Index;
            Int32 QuellIndex = lvDateiAnsicht.FocusedItem.Index;
            string QuellIndexStr = QuellIndex.ToString();

            if (lvZephirAnsicht.Items[ZielIndex].SubItems[2].Text != "" ||
                lvZephirAnsicht.Items[ZielIndex].SubItems[3].Text != "")
            {
                // Column 3 is used as the source-index list when column 2 is empty.
                String QuellIndexes = lvZephirAnsicht.Items[ZielIndex].SubItems[2].Text.Trim();
                if (QuellIndexes == "")
                {
                    QuellIndexes = lvZephirAnsicht.Items[ZielIndex].SubItems[3].Text.Trim();
                }

                // The source is changed only when its index actually appears in the target's list.
                // Its column 2 then loses the target name, and leftover commas and spaces are
                // trimmed. Example: "Name, Ort" without "Name" becomes ", Ort" and then "Ort".
                foreach (String s in new System.Collections.Generic.List<String>(QuellIndexes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)))
                {
                    if (s.Trim() == QuellIndexStr)
                    {
                        String tmpTxt = lvZephirAnsicht.Items[ZielIndex].SubItems[1].Text.Trim();
                        String tmpNext = lvDateiAnsicht.Items[Convert.ToInt32(s)].SubItems[2].Text;
                        tmpNext = tmpNext.Replace(tmpTxt, "").Trim(trimzeichen);
                        lvDateiAnsicht.Items[Convert.ToInt32(s)].SubItems[2].Text = tmpNext;
                        break;
                    }
                }

                aktProfil.AktuellesSkript.FeldZuordnungEntfernen(QuellIndex, ZielIndex);

                var tmpZielNext = lvZephirAnsicht.Items[ZielIndex].SubItems[2].Text;
                // Splits the target's source list, trims each entry and drops empty entries and
                // the removed index before joining with ", ". Example: "3, 5" after removing
                // source 5 becomes "3".
                tmpZielNext = String.Join(", ", Array.FindAll(Array.ConvertAll(tmpZielNext.Split(','), t => t.Trim()), t => t != "" && t != QuellIndexStr));
                lvZephirAnsicht.Items[ZielIndex].SubItems[2].Text = tmpZielNext;
                lvZephirAnsicht.Items[ZielIndex].SubItems[3].Text = "";
                // The background goes back to Beige when the list is protected and to White
                // otherwise.
                lvZephirAnsicht.Items[ZielIndex].BackColor = (lvZephirAnsicht.Protected) ? Color.Beige : Color.White;
                aktProfil.SetModified();
                UpdateButtons();
            }
        }

        /// <summary>
        /// Selects the combo entry for the script's extra separator, which is stored as a character
        /// code. A negative value selects entry 0. Tab (9) selects entry 33, codes from 97 use code
        /// minus 95, codes 65 to 96 use code minus 69, codes 48 to 64 use code minus 43, and other
        /// codes below 48 use code minus 33. Example: 44, the comma, selects entry 11.
        /// </summary>
        private void ZusatzZeichenSelektieren()
        {
            if (aktProfil.AktuellesSkript.Zusatztrennzeichen < 0)
            {
                cbZusatztrennzeichen.SelectedIndex = 0;
            }
            else
            {
                if (aktProfil.AktuellesSkript.Zusatztrennzeichen == 9)
                {
                    cbZusatztrennzeichen.SelectedIndex = 33;
                }
                if (aktProfil.AktuellesSkript.Zusatztrennzeichen >= 48)
                {
                    if (aktProfil.AktuellesSkript.Zusatztrennzeichen >= 65)
                    {
                        if (aktProfil.AktuellesSkript.Zusatztrennzeichen >= 97)
                        {
                            cbZusatztrennzeichen.SelectedIndex = aktProfil.AktuellesSkript.Zusatztrennzeichen - 95;
                        }
                        else
                        {
                            cbZusatztrennzeichen.SelectedIndex = aktProfil.AktuellesSkript.Zusatztrennzeichen - 69;
                        }
                    }
                    else
                    {
                        cbZusatztrennzeichen.SelectedIndex = aktProfil.AktuellesSkript.Zusatztrennzeichen - 43;
                    }
                }
                else if (aktProfil.AktuellesSkript.Zusatztrennzeichen != 9)
                {
                    cbZusatztrennzeichen.SelectedIndex = aktProfil.AktuellesSkript.Zusatztrennzeichen - 33;
                }
            }

            // The combo text is taken from Zeichensatz at the selected entry, except when the code
            // is -1, which means no extra separator.
            if (aktProfil.AktuellesSkript.Zusatztrennzeichen != -1)
            {
                cbZusatztrennzeichen.Text = Zeichensatz[cbZusatztrennzeichen.SelectedIndex];
            }
        }

        private void buEntfernen_Click(object sender, EventArgs e)
        {
            ZuordnungEntfernung();
        }

        private void buFunktionEntfernen_Click(object sender, EventArgs e)
        {
            FunktionEntfernen();
        }

        /// <summary>
        /// AktuelleFunktionÜberprüfen signals invalid input by throwing; the message is then shown
        /// as a warning and FunktionErstellen is not reached.
        /// </summary>
        private void buHinzufügen_Click(object sender, EventArgs e)
        {
            try
            {
                AktuelleFunktionÜberprüfen();
                FunktionErstellen();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(this, Ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The dialog result is not checked. Only a non-empty SelectedPath is taken, and while
        /// Ladevorgang is set it reaches only the text box, not the script.
        /// </summary>
        private void buLangtextVerzeichnis_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog ofd = new FolderBrowserDialog())
            {
                ofd.ShowDialog(this);

                if (ofd.SelectedPath != "")
                {
                    tbLangtextVerzeichnis.Text = ofd.SelectedPath;
                    if (!Ladevorgang)
                    {
                        aktProfil.AktuellesSkript.LangTextVerzeichnis = ofd.SelectedPath;
                    }
                }
            }
        }

        /// <summary>
        /// Both checks run before the file dialog opens, because every later step writes to
        /// aktProfil.AktuellesSkript.
        /// </summary>
        private void buPfadSuche_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = Sprachtools.Translate("Suche nach der Transferdatei");
                ofd.Filter = "Text- und CSV-Datei (*.txt;*.csv)|*.txt;*.csv|ASCII-Datei (*.asc)|*.asc|dBase-Datei (*.dbf)|*.dbf|Excel-Datei (*.xls)|*.xls|Alle Dateien (*.*)|*.*";
                if (aktProfil == null)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Es ist kein aktives Profil selektiert."), Sprachtools.Translate("Fehlendes Profil!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if (aktProfil.AktuellesSkript == null)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Es ist kein aktives Skript selektiert."), Sprachtools.Translate("Fehlendes Skript!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    if (ofd.FileName != "")
                    {
                        // The flag is set only for the duration of the assignment to
                        // tbTransferpfad.Text.
                        transferPfadWirdGeradeGeändert = true;
                        tbTransferpfad.Text = ofd.FileName;
                        transferPfadWirdGeradeGeändert = false;

                        aktProfil.AktuellesSkript.TransferdateiPfad = tbTransferpfad.Text;

                        // The format must be determined and the file read before the previews and
                        // the target list are drawn from it.
                        DateiFormatFeststellen(aktProfil.AktuellesSkript.TransferdateiPfad);
                        ProfilAktualisierenUndDateiAuslesen();
                        DatenSatzVorAnsicht1Beschreiben();
                        DatenSatzVorAnsicht2Beschreiben();
                        lvZephirAnsichtBeschreiben();
                        if (aktProfil.AktuellesSkript != null)
                        {
                            if (aktProfil.AktuellesSkript.Feldzuordnung != null &&
                                aktProfil.AktuellesSkript.Feldzuordnung.Count > 0)
                            {
                                DialogResult dr;
                                // The default button is No, so existing assignments are kept
                                // unless the user explicitly agrees to remove them.
                                dr = MessageBox.Show(this, Sprachtools.Translate("Es existieren bereits Feldzuordnungen. Sollen Sie entfernt werden?"), Sprachtools.Translate("Feldzuordnungen entfernen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                                if (dr == DialogResult.Yes)
                                {
                                    aktProfil.AktuellesSkript.FeldZuordnungKomplettEntfernen();
                                }
                            }
                        }

                        IsLoading = true;

                        Voreinstellungsetzen();

                        DatensatzWurdeVerändert();

                        isLoading = false;
                        MaskenLaden();
                        UpdateButtons();
                    }
                }
            }
        }

        private void buÜbernehmen_Click(object sender, EventArgs e)
        {
            NeueZuordnungErstellen();
        }

        /// <summary>
        /// The second user value can only be edited in edit mode when the action is ersetzen_durch.
        /// Otherwise it is cleared and protected, so no stale value stays attached to another
        /// action.
        /// </summary>
        private void cbAktion_SelectedValueChanged(object sender, EventArgs e)
        {
            if (editiermodus && cbAktion.Text == AsciiImport.Base.Funktionen.ersetzen_durch)
            {
                tbBenutzerwert2.Protected = false;
            }
            else
            {
                tbBenutzerwert2.Text = "";
                tbBenutzerwert2.Protected = true;
            }
        }

        /// <summary>
        /// In view mode with a current script, entry 0 is skipped in favour of entry 1. Entries
        /// that are not ImportTypWrapper objects are skipped by moving to the next index. Each
        /// change of SelectedIndex raises this handler again, so the step repeats until a real
        /// import type is reached or the list ends.
        /// </summary>
        private void cbArt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Ladevorgang)
            {
                return;
            }

            if (cbArt.SelectedIndex == 0)
            {
                if (ucImportSuchPanel.Modus == ImportModus.Ansicht)
                {
                    if (aktProfil != null)
                    {
                        if (aktProfil.AktuellesSkript != null)
                        {
                            if (cbArt.Items.Count > 1)
                            {
                                cbArt.SelectedIndex = 1;
                            }
                        }
                    }
                }
            }

            if (cbArt.SelectedIndex > -1)
            {
                if (cbArt.SelectedItem is ImportTypWrapper)
                {
                    // The target field names for the type must be set up before the target list is
                    // redrawn and the presets are applied.
                    Init_FeldnamenFürZephirAnsicht(((ImportTypWrapper)cbArt.SelectedItem).ImportTyp);
                    lvZephirAnsichtBeschreiben();
                    Voreinstellungsetzen();
                }
                else
                {
                    if (cbArt.SelectedIndex < cbArt.Items.Count - 1)
                    {
                        cbArt.SelectedIndex ++;
                    }
                }
            }
        }

        private void cbBelege_CheckedChanged(object sender, EventArgs e)
        {
            if (aktProfil != null && !Ladevorgang)
            {
                if (aktProfil.AktuellesSkript != null)
                {
                    aktProfil.AktuellesSkript.FolgeBelegeAnlegen = cbBelege.Checked;
                }
            }
        }

        private void cbCodierung_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (aktProfil != null && !Ladevorgang)
            {
                // The combo entries map in order to NULL, ASCII, ANSI and UTF8; any other index
                // leaves the encoding unchanged.
                switch (cbCodierung.SelectedIndex)
                {
                    case 0:
                        aktProfil.AktuellesSkript.Codierung = Codierung.NULL;
                        break;

                    case 1:
                        aktProfil.AktuellesSkript.Codierung = Codierung.ASCII;
                        break;

                    case 2:
                        aktProfil.AktuellesSkript.Codierung = Codierung.ANSI;
                        break;

                    case 3:
                        aktProfil.AktuellesSkript.Codierung = Codierung.UTF8;
                        break;
                }

                // The flag is raised only for the duration of the MaskenLaden call and is cleared
                // right after it.
                cbTrennzeichenInRuheLassen = true;
                MaskenLaden();
                cbTrennzeichenInRuheLassen = false;
                UpdateButtons();
            }
        }

        /// <summary>
        /// The script is updated only outside loading, but AktiviereFunktionen always runs so the
        /// function controls follow the checkbox in both cases.
        /// </summary>
        private void cbFunktionenAktivieren_CheckedChanged(object sender, EventArgs e)
        {
            if (!Ladevorgang)
            {
                aktProfil.AktuellesSkript.FunktionenAktiviert = cbFunktionenAktivieren.Checked;
            }
            AktiviereFunktionen();
        }

        /// <summary>
        /// Startindex 1 means the first row holds column names and 0 means data starts in the first
        /// row. When the script already matches the checkbox, the method returns early and does not
        /// re-read the previews.
        /// </summary>
        private void cbSpaltenNamen_CheckedChanged(object sender, EventArgs e)
        {
            if (aktProfil != null)
            {
                if (aktProfil.AktuellesSkript != null)
                {
                    if (cbSpaltenNamen.Checked)
                    {
                        if (aktProfil.AktuellesSkript.Startindex == 1)
                        {
                            return;
                        }
                    }
                    else if (aktProfil.AktuellesSkript.Startindex == 0)
                    {
                        return;
                    }

                    aktProfil.AktuellesSkript.Startindex = cbSpaltenNamen.Checked ? 1 : 0;

                    // With encoding NULL no file has been read, so there is nothing to redraw.
                    if (aktProfil.AktuellesSkript.Codierung != Codierung.NULL)
                    {
                        DatenSatzVorAnsicht1Beschreiben();
                        DatenSatzVorAnsicht2Beschreiben();
                        lvDateiAnsichtBeschreiben();
                    }
                }
            }
        }

        /// <summary>
        /// Turns the combo index into the separator's character code; index 0 is ignored. Indices 1
        /// to 15 add 32, 16 to 22 add 42, 23 to 28 add 68, and from 29 on 94 is added, except that
        /// index 34 (34 + 94 = 128) stands for tab, code 9. Example: index 12 gives 44, the comma.
        /// </summary>
        private void cbTrennzeichen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!Ladevorgang && cbTrennzeichen.SelectedIndex > 0)
            {
                if (cbTrennzeichen.SelectedIndex + 32 >= 48)
                {
                    if (cbTrennzeichen.SelectedIndex + 42 >= 65)
                    {
                        if (cbTrennzeichen.SelectedIndex + 68 >= 97)
                        {
                            if (cbTrennzeichen.SelectedIndex + 94 == 128)
                            {
                                aktProfil.AktuellesSkript.Trennzeichen = 9;
                            }
                            else
                            {
                                aktProfil.AktuellesSkript.Trennzeichen = cbTrennzeichen.SelectedIndex + 94;
                            }
                        }
                        else
                        {
                            aktProfil.AktuellesSkript.Trennzeichen = cbTrennzeichen.SelectedIndex + 68;
                        }
                    }
                    else
                    {
                        aktProfil.AktuellesSkript.Trennzeichen = cbTrennzeichen.SelectedIndex + 42;
                    }
                }
                else
                {
                    aktProfil.AktuellesSkript.Trennzeichen = cbTrennzeichen.SelectedIndex + 32;
                }

                MaskenLaden();
                UpdateButtons();
            }
        }

        /// <summary>
        /// Like cbSpaltenNamen_CheckedChanged, it returns early when the script already has the
        /// checkbox value and redraws only when a file has been read.
        /// </summary>
        private void cbTrimmen_CheckedChanged(object sender, EventArgs e)
        {
            if (aktProfil != null)
            {
                if (aktProfil.AktuellesSkript != null)
                {
                    if (aktProfil.AktuellesSkript.Codierung != Codierung.NULL)
                    {
                        if (aktProfil.AktuellesSkript.Trimmen == cbTrimmen.Checked)
                        {
                            return;
                        }

                        aktProfil.AktuellesSkript.Trimmen = cbTrimmen.Checked;
                        DatenSatzVorAnsicht1Beschreiben();
                        DatenSatzVorAnsicht2Beschreiben();
                        lvDateiAnsichtBeschreiben();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same index-to-code mapping as cbTrennzeichen_SelectedIndexChanged, except that
        /// index 0 is stored as -1, meaning no extra separator. Unlike that handler, it keeps
        /// cbTrennzeichenInRuheLassen set while MaskenLaden runs.
        /// </summary>
        private void cbZusatztrennzeichen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!Ladevorgang)
            {
                if (cbZusatztrennzeichen.SelectedIndex >= 0)
                {
                    if (aktProfil != null)
                    {
                        if (cbZusatztrennzeichen.SelectedIndex + 32 >= 48)
                        {
                            if (cbZusatztrennzeichen.SelectedIndex + 42 >= 65)
                            {
                                if (cbZusatztrennzeichen.SelectedIndex + 68 >= 97)
                                {
                                    if (cbZusatztrennzeichen.SelectedIndex + 94 == 128)
                                    {
                                        aktProfil.AktuellesSkript.Zusatztrennzeichen = 9;
                                    }
                                    else
                                    {
                                        aktProfil.AktuellesSkript.Zusatztrennzeichen = cbZusatztrennzeichen.SelectedIndex + 94;
                                    }
                                }
                                else
                                {
                                    aktProfil.AktuellesSkript.Zusatztrennzeichen = cbZusatztrennzeichen.SelectedIndex + 68;
                                }
                            }
                            else
                            {
                                aktProfil.AktuellesSkript.Zusatztrennzeichen = cbZusatztrennzeichen.SelectedIndex + 42;
                            }
                        }
                        else
                        {
                            if (cbZusatztrennzeichen.SelectedIndex != 0)
                            {
                                aktProfil.AktuellesSkript.Zusatztrennzeichen = cbZusatztrennzeichen.SelectedIndex + 32;
                            }
                            else
                            {
                                aktProfil.AktuellesSkript.Zusatztrennzeichen = -1;
                            }
                        }

                        cbTrennzeichenInRuheLassen = true;
                        MaskenLaden();
                        cbTrennzeichenInRuheLassen = false;
                        UpdateButtons();
                    }
                }
            }
        }

        /// <summary>
        /// Limits the record number to the range from 1 to the number of rows read, then redraws
        /// the file view for that record. Example: with 40 rows, an entry of 55 becomes 40.
        /// </summary>
        private void dpDatensatz_Click(object sender, EventArgs e)
        {
            try
            {
                dpDatensatz.Minimum = 1;
                dpDatensatz.Maximum = basis.AnzahlZeilen;
                if (Int32.Parse(dpDatensatz.Text) < dpDatensatz.Minimum)
                {
                    dpDatensatz.Text = dpDatensatz.Minimum.ToString();
                }

                if (Int32.Parse(dpDatensatz.Text) > dpDatensatz.Maximum)
                {
                    dpDatensatz.Text = dpDatensatz.Maximum.ToString();
                }

                lvDateiAnsichtBeschreiben();
            }
            catch (NullReferenceException)
            {
                dpDatensatz.Text = Sprachtools.Translate("1");
                ZephirEvents.Notification(Sprachtools.Translate("Keine ImportDatei vorhanden!"));
            }
        }

        /// <summary>
        /// Mouse-wheel changes go through the same range check and redraw as clicks.
        /// </summary>
        private void dpDatensatz_MouseWheel(object sender, MouseEventArgs e)
        {
            dpDatensatz_Click(sender, e);
        }

        /// <summary>
        /// Splits the group box into two lists with the transfer buttons between them. Using (Width
        /// + 1) / 2 gives the extra pixel of an odd width to the right list. Example: a width of
        /// 501 makes the left list 224 and the right list 225 wide, the right list starts at x =
        /// 270, and the buttons sit at x = 235.
        /// </summary>
        private void groupBox3_Resize(object sender, EventArgs e)
        {
            lvDateiAnsicht.Width = (this.groupBox3.Width / 2) - 26;
            lvZephirAnsicht.Width = ((this.groupBox3.Width + 1) / 2) - 26;
            lvZephirAnsicht.Location = new Point(this.groupBox3.Width / 2 + 20, 16);
            buÜbernehmen.Location = new Point(this.groupBox3.Width / 2 - 15, 208);
            buEntfernen.Location = new Point(this.groupBox3.Width / 2 - 15, 248);
        }

        private void ImportDialog_Closed(object sender, EventArgs e)
        {
        }

        private void listView_LostFocus(object sender, EventArgs e)
        {
            tsBearbeiten.Enabled = false;
        }

        /// <summary>
        /// Dragging is blocked while the file list is protected. Items are offered with the Move
        /// effect only.
        /// </summary>
        private void lvDateiAnsicht_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (lvDateiAnsicht.Protected)
            {
                return;
            }

            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Parses the function text in column 1 of the focused entry and fills the editor fields
        /// with its parts, so the function can be inspected or changed.
        /// </summary>
        private void lvFunktionen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvFunktionen.FocusedItem != null)
            {
                Funktion tmpFunktion = new Funktion(lvFunktionen.FocusedItem.SubItems[1].Text);
                cbDatensätze.Text = tmpFunktion.Datensätze;
                cbSpalte.Text = tmpFunktion.Spalte;
                cbOperator.Text = tmpFunktion.Operator;
                cbAktion.Text = tmpFunktion.Aktion;
                tbBenutzerwert1.Text = tmpFunktion.BenutzerWert1;
                tbBenutzerwert2.Text = tmpFunktion.BenutzerWert2;
            }
        }

        /// <summary>
        /// Activating a selected profile starts editing it; without a selection, editing is left
        /// with the argument true.
        /// </summary>
        private void lvProfile_ItemActivate(object sender, EventArgs e)
        {
            if (ucImportSuchPanel.ProfilListView.SelectedItems.Count != 0)
            {
                Bearbeiten();
            }
            else
            {
                BearbeitenVerlassen(true);
            }
        }
    }
}
