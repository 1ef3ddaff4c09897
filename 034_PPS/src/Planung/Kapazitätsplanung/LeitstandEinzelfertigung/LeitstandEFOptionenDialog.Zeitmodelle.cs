/*
 * Handles part of the scheduling-board options dialog: worker and machine visibility, the
 * time-model list and the final save on OK. Choosing a worker in the list loads its visibility
 * into radio buttons. The radio and text handlers write straight back into the worker or machine
 * held in lefArbeitskraft and lefMaschine, and the isLoading flag keeps those writes out while
 * controls are being filled. Time-model entries are either validity assignments or single days.
 * Each edit is held in lefZeitmodellGueltigkeit or lefZeitmodellTag until
 * lvZeitmodelle_ChangeIndex saves and clears it, so every action that switches entries calls it
 * first. Closing with OK flushes that pending edit, saves every machine and worker, and then saves
 * the global, user and read-only settings from the controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using System.Data.SqlClient;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    public partial class LeitstandEFOptionenDialog : ZephirDialog
    {
        private void lvArbeitskräfte_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the worker selected until now so its list row can be refreshed afterwards. The
            // radio handlers change the object directly, so that row's text would otherwise show
            // the old values.
            LEFarbeitskraft alt = lefArbeitskraft;
            // Setting the radios below raises their CheckedChanged handlers, and isLoading makes
            // them return without writing back into the object.
            isLoading = true;

            // With no row selected, the three radios are locked and reset to "auto", the text
            // fields are cleared, and later radio events are ignored because lefArbeitskraft is
            // null.
            bool IsNull = lvArbeitskräfte.SelectedItems.Count == 0;
            rbAKauto.Protected = IsNull;
            rbAKyes.Protected = IsNull;
            rbAKno.Protected = IsNull;
            if (IsNull)
            {
                rbAKauto.Checked = true;
                tbAKName.Text = "";
                tbAKNummer.Text = "";
                lefArbeitskraft = null;
            }
            else
            {
                lefArbeitskraft = (LEFarbeitskraft)lvArbeitskräfte.SelectedItems[0].Tag;
                // IMMER maps to "yes" and NIE maps to "no"; any other value, such as
                // NICHT_ARCHIVIERT, shows as "auto".
                if (lefArbeitskraft.Sichtbarkeit == LEFsichtbarkeit.IMMER)
                {
                    rbAKyes.Checked = true;
                }
                else if (lefArbeitskraft.Sichtbarkeit == LEFsichtbarkeit.NIE)
                {
                    rbAKno.Checked = true;
                }
                else
                {
                    rbAKauto.Checked = true;
                }
                tbAKName.Text = lefArbeitskraft.ArbeitskraftBez;
                tbAKNummer.Text = lefArbeitskraft.ArbeitskraftNr;
            }
            // Finds the previous worker's row by comparing the Tag reference and rewrites only
            // that first match from the object.
            if (alt != null)
            {
                foreach (ListViewItem lvi in lvArbeitskräfte.Items)
                {
                    if (lvi.Tag == alt)
                    {
                        SetLEFarbeitskraft2Lvi(alt, lvi);
                        break;
                    }
                }
            }
            isLoading = false;
        }

        private void rbMaschAdauto_CheckedChanged(object sender, EventArgs e)
        {
            // Each machine radio handler follows this pattern: the button being unchecked also
            // raises the event but writes nothing, so only the newly checked button sets the
            // value. Nothing is written while loading or when no machine is selected.
            if (isLoading || lefMaschine == null) return;
            if (rbMaschAdauto.Checked) lefMaschine.SichtbarkeitAdmin = LEFsichtbarkeit.NICHT_ARCHIVIERT;
        }

        private void rbMaschAdyes_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading || lefMaschine == null) return;
            if (rbMaschAdyes.Checked) lefMaschine.SichtbarkeitAdmin = LEFsichtbarkeit.IMMER;
        }

        private void rbMaschAdno_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading || lefMaschine == null) return;
            if (rbMaschAdno.Checked) lefMaschine.SichtbarkeitAdmin = LEFsichtbarkeit.NIE;
        }

        private void rbMaschROauto_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading || lefMaschine == null) return;
            if (rbMaschROauto.Checked) lefMaschine.SichtbarkeitReadonly = LEFsichtbarkeit.NICHT_ARCHIVIERT;
        }

        private void rbMaschROyes_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading || lefMaschine == null) return;
            if (rbMaschROyes.Checked) lefMaschine.SichtbarkeitReadonly = LEFsichtbarkeit.IMMER;
        }

        private void rbMaschROno_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading || lefMaschine == null) return;
            if (rbMaschROno.Checked) lefMaschine.SichtbarkeitReadonly = LEFsichtbarkeit.NIE;
        }

        /// <summary>
        /// The description is copied into the machine only when the field loses focus, not on each
        /// keystroke.
        /// </summary>
        private void tbMaschBeschreibung_Leave(object sender, EventArgs e)
        {
            if (isLoading || lefMaschine == null) return;
            lefMaschine.Beschreibung = tbMaschBeschreibung.Text;
        }

        /// <summary>
        /// The worker radios work like the machine radios but set the worker's single Sichtbarkeit
        /// value.
        /// </summary>
        private void rbAKauto_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading || lefArbeitskraft == null) return;
            if (rbAKauto.Checked) lefArbeitskraft.Sichtbarkeit = LEFsichtbarkeit.NICHT_ARCHIVIERT;
        }

        private void rbAKyes_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading || lefArbeitskraft == null) return;
            if (rbAKyes.Checked) lefArbeitskraft.Sichtbarkeit = LEFsichtbarkeit.IMMER;
        }

        private void rbAKno_CheckedChanged(object sender, EventArgs e)
        {
            if (isLoading || lefArbeitskraft == null) return;
            if (rbAKno.Checked) lefArbeitskraft.Sichtbarkeit = LEFsichtbarkeit.NIE;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Nothing is saved here for any result other than OK, although changes already written
            // into the in-memory worker and machine objects stay in them.
            if (this.DialogResult == DialogResult.OK)
            {
                // Calling the selection handler flushes a pending day or validity edit through
                // lvZeitmodelle_ChangeIndex before anything else is saved. It ignores its
                // arguments, so passing null is fine.
                lvZeitmodelle_SelectedIndexChanged(null, null);

                // Every row's Tag is cast and saved. An exception from one record is swallowed, so
                // the remaining records are still saved and the dialog still closes.
                foreach (ListViewItem lvi in lvMaschinen.Items)
                {
                    try
                    {
                        ((LEFmaschine)lvi.Tag).Save();
                    }
                    catch
                    {
                    }
                }

                // Workers are saved the same way, one at a time, and their errors are swallowed
                // too.
                foreach (ListViewItem lvi in lvArbeitskräfte.Items)
                {
                    try
                    {
                        ((LEFarbeitskraft)lvi.Tag).Save();
                    }
                    catch
                    {
                    }
                }

                LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen().SchichtmodelleLaden = cbSchichtmodelle.Checked;
                LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen().TimerInterval = tbTimer.Value;
                LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen().Save();

                userSettings.KostenAusRessourcen = cbMaschMonatKosten.Checked;
                userSettings.ZeitenAusRessourcen = cbMaschMonatZeiten.Checked;
                userSettings.KollisionInFertigungsauftrag = cbKollisionAufträge.Checked;
                userSettings.KollisionInArbeitsgang = cbKollisionAG.Checked;
                userSettings.PositionAnzeigen = cbAllPosNum1.Checked;
                userSettings.BearbeitungstypAnzeigen = cbAllBearbTyp1.Checked;
                userSettings.ArtikelBezeichnungAnzeigen = cbAllArtikel1.Checked;
                userSettings.KommentarInRessourcenÜbersicht = cbAllKommentar1.Checked;
                userSettings.PfeileAnzeigen = cbAllPfeil1.Checked;
                userSettings.FarbeNachFA = rbAllFarbeFA1.Checked;
                // The scroll speed is stored as the combo box index. When nothing is selected
                // (index -1), the stored value is left unchanged.
                if (cobScrollSpeed.SelectedIndex > -1)
                {
                    userSettings.ScrollSpeed = cobScrollSpeed.SelectedIndex;
                }
                userSettings.Save();

                // The read-only view has its own settings object, filled from the second set of
                // check boxes plus the message filters.
                readonlySettings.PositionAnzeigen = cbAllPosNum2.Checked;
                readonlySettings.BearbeitungstypAnzeigen = cbAllBearbTyp2.Checked;
                readonlySettings.ArtikelBezeichnungAnzeigen = cbAllArtikel2.Checked;
                readonlySettings.KommentarInRessourcenÜbersicht = cbAllKommentar2.Checked;
                readonlySettings.PfeileAnzeigen = cbAllPfeil2.Checked;
                readonlySettings.AngeboteAnzeigen = cbAllAngebote.Checked;
                readonlySettings.FarbeNachFA = rbAllFarbeFA2.Checked;
                readonlySettings.MeldungTerminDeadline = cbMTermineLieferdatum1.Checked;
                readonlySettings.MeldungTerminVerspätet = cbMTermineVerspätet1.Checked;
                readonlySettings.MeldungInformation = cbMInfo.Checked;
                readonlySettings.MeldungWarnung = cbMWarnung.Checked;
                readonlySettings.MeldungKritisch = cbMKritisch.Checked;
                readonlySettings.Save();
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Adding to the time-model list opens a menu with the two kinds of entry, shown at a fixed
        /// offset of (20, 30) inside the list.
        /// </summary>
        private void lvZeitmodelle_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            ContextMenu cm = new ContextMenu();
            cm.MenuItems.Add(new MenuItem(Sprachtools.Translate("Zeitmodell zuordnen"), miZeitmodellZuordnen_Click));
            cm.MenuItems.Add(new MenuItem(Sprachtools.Translate("Einzeltag anlegen"), miEinzeltagAnlegen_Click));
            cm.Show(lvZeitmodelle, new System.Drawing.Point(20, 30));
        }

        private void miZeitmodellZuordnen_Click(object sender, EventArgs e)
        {
            // If no time scheme is available yet, the scheme-selection handler runs instead and
            // the method returns before any new assignment object is created.
            if (cobZeitschemaAuswahl.Items.Count == 0)
            {
                buZeitschemaAuswahl_Click(null, null);
                lvZeitmodelle_ChangeIndex();
                return;
            }

            // The pending edit is flushed first, because the fields below replace whatever was
            // being edited.
            lvZeitmodelle_ChangeIndex();
            lefZeitmodellGueltigkeit = new PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LEFzeitmodellGueltigkeit();
            // The stored From value is reset to DateTime.MinValue before the default is set and
            // dtZeitschemaVon_Leave runs. The default range is the current month, from day 1 to
            // DaysInMonth, which is day 30 in a 30-day month.
            dtZeitschemaVonValue = DateTime.MinValue;
            dtZeitschemaVon.ZephirValue = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            dtZeitschemaVon_Leave(null, null);
            dtZeitschemaBisValue = DateTime.MinValue;
            dtZeitschemaBis.ZephirValue = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month));
            dtZeitschemaBis_Leave(null, null);
            // Clearing the day object marks the new validity assignment as the only pending edit.
            lefZeitmodellTag = null;
            SetAnzeigeZeitmodellGültigkeit();
        }

        private void miEinzeltagAnlegen_Click(object sender, EventArgs e)
        {
            lvZeitmodelle_ChangeIndex();
            SetAnzeigeZeitmodellTag();
            // The new day has no date until dtEinzeltag_Leave assigns one, which is why focus
            // moves to the date field.
            lefZeitmodellTag = new LEFzeitmodellTag();
            lefZeitmodellGueltigkeit = null;
            dtEinzeltag.Focus();
        }

        private void miZeitmodellKopieren_Click(object sender, EventArgs e)
        {
            // Copying works only for a single-day entry. Its time ranges go into a new, unsaved
            // day object that has no date.
            if (lvZeitmodelle.SelectedItems.Count > 0 && lvZeitmodelle.SelectedItems[0].Tag is LEFzeitmodellTag)
            {
                // The source is taken from the selection before lvZeitmodelle_ChangeIndex runs,
                // because that call can save and reload the list.
                LEFzeitmodellTag lef = lvZeitmodelle.SelectedItems[0].Tag as LEFzeitmodellTag;
                lvZeitmodelle_ChangeIndex();
                SetAnzeigeZeitmodellTag();
                lvEinzeltag.Items.Clear();
                lefZeitmodellTag = new LEFzeitmodellTag();
                dtEinzeltag.Focus();
                foreach (ArbeitskraftVerfügbarkeit av in lef)
                {
                    // The string array is sized to the column count, so every column index used
                    // below has a sub-item.
                    ListViewItem addLVi = new ListViewItem(new string[lvEinzeltag.Columns.Count]);
                    // Times are shown in 24-hour HH:mm format. The same entry becomes the row's
                    // Tag and is added to the new day object.
                    addLVi.SubItems[chEinzeltagVon.Index].Text = av.von.ToString("HH:mm");
                    addLVi.SubItems[chEinzeltagBis.Index].Text = av.bis.ToString("HH:mm");
                    addLVi.SubItems[chEinzeltagAnzahl.Index].Text = av.Anzahl.ToString();
                    addLVi.Tag = av;
                    lvEinzeltag.Items.Add(addLVi);
                    lefZeitmodellTag.Add(av);
                }
            }
        }

        private void miZeitmodellLöschen_Click(object sender, EventArgs e)
        {
            // The pending day entry is checked before the validity assignment, and only one of
            // them is deleted. Each deletion needs a Yes in the confirmation box.
            if (lefZeitmodellTag != null)
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Soll dieses Zeitmodellzuordnung wirklich gelöscht werden?"), Sprachtools.Translate("Einzeltag löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    lefZeitmodellTag.Delete();
                    LadelvZeitmodelle();
                }
            }
            else if (lefZeitmodellGueltigkeit != null)
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Soll dieses Zeitmodellzuordnung wirklich gelöscht werden?"), Sprachtools.Translate("Zeitmodell löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    lefZeitmodellGueltigkeit.Delete();
                    LadelvZeitmodelle();
                }
            }
            // The list is reloaded again even when the user chose No or nothing was pending.
            LadelvZeitmodelle();
        }

        private void dtEinzeltag_Leave(object sender, EventArgs e)
        {
            if (lefZeitmodellTag != null)
            {
                // An empty date field is stored as one day after DateTime.MinValue instead of
                // leaving the previous date.
                if (dtEinzeltag.ZephirValue == null) lefZeitmodellTag.Datum = DateTime.MinValue.AddDays(1);
                else lefZeitmodellTag.Datum = dtEinzeltag.ZephirValue.Date;
            }
        }

        private void buEinzeltagLöschen_Click(object sender, EventArgs e)
        {
            // Both delete buttons share the menu's delete logic, which acts on the pending edit
            // object rather than on the list selection.
            miZeitmodellLöschen_Click(null, null);
        }

        private void buZeitschemaLöschen_Click(object sender, EventArgs e)
        {
            miZeitmodellLöschen_Click(null, null);
        }

        private void lvEinzeltag_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // Nothing happens when nothing is selected, when no day is being edited, when the
            // placeholder row for new items is selected, or when the row has no Tag.
            if (lvEinzeltag.SelectedItems.Count == 0) return;
            if (lefZeitmodellTag == null) return;
            if (lvEinzeltag.NeuItem.Selected) return;
            if (lvEinzeltag.SelectedItems[0].Tag == null) return;

            lefZeitmodellTag.Remove((ArbeitskraftVerfügbarkeit)lvEinzeltag.SelectedItems[0].Tag);
            SetAnzeigeZeitmodellTag();
        }

        private void buEinzeltagZeitraumLöschen_Click(object sender, EventArgs e)
        {
            lvEinzeltag_ItemLöschen(null, null);
        }

        private void lvEinzeltag_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (lefZeitmodellTag == null) return;

            // The time-range dialog's Move handler is attached only while the dialog exists and is
            // detached before it is disposed.
            using (LeitstandEFZeitraumDialog dlg = new LeitstandEFZeitraumDialog())
            {
                dlg.Move += new EventHandler(dlg_Move);
                if (dlg.ShowDialog(Parent) == DialogResult.OK)
                {
                    // On OK, the dialog's From, To and count values become a new range on the day
                    // object; a cancel changes nothing.
                    lefZeitmodellTag.Add(dlg.Von, dlg.Bis, dlg.Anzahl);
                    SetAnzeigeZeitmodellTag();
                }

                dlg.Move -= new EventHandler(dlg_Move);
            }
        }

        private void lvEinzeltag_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (lvEinzeltag.SelectedItems.Count == 0) return;
            if (lefZeitmodellTag == null) return;
            if (lvEinzeltag.NeuItem.Selected) return;
            if (lvEinzeltag.SelectedItems[0].Tag == null) return;

            ArbeitskraftVerfügbarkeit av = (ArbeitskraftVerfügbarkeit)lvEinzeltag.SelectedItems[0].Tag;

            using (LeitstandEFZeitraumDialog dlg = new LeitstandEFZeitraumDialog())
            {
                dlg.Move += new EventHandler(dlg_Move);
                // Times are passed to the dialog as minutes since midnight, so 07:30 becomes 7 *
                // 60 + 30 = 450 and 16:15 becomes 975.
                dlg.Von = av.von.Hour * 60 + av.von.Minute;
                dlg.Bis = av.bis.Hour * 60 + av.bis.Minute;
                dlg.Anzahl = av.Anzahl;
                dlg.Aktualisiere();
                if (dlg.ShowDialog(Parent) == DialogResult.OK)
                {
                    // Editing removes the old range and adds a new one rather than changing the
                    // existing entry; Cancel leaves the range untouched.
                    lefZeitmodellTag.Remove(av);
                    lefZeitmodellTag.Add(dlg.Von, dlg.Bis, dlg.Anzahl);
                    SetAnzeigeZeitmodellTag();
                }

                dlg.Move -= new EventHandler(dlg_Move);
            }
        }

        private void lvZeitmodelle_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListViewItem lvi = lvZeitmodelle.SelectedItems.Count > 0 ? lvZeitmodelle.SelectedItems[0] : null;
            miZeitmodellLöschen.Enabled = lvi != null;
            // Copying is offered only for single-day entries, while deleting is offered for any
            // selected row.
            miZeitmodellKopieren.Enabled = lvi != null && lvi.Tag is LEFzeitmodellTag;
            // The handler detaches itself because saving, reloading and reselecting below change
            // the selection and would call it again. The finally block reattaches it even after
            // the early return.
            lvZeitmodelle.SelectedIndexChanged -= lvZeitmodelle_SelectedIndexChanged;
            try
            {
                // A false result means the user refused to overwrite an existing day. That day
                // stays pending and selected, and its form is shown again.
                if (!lvZeitmodelle_ChangeIndex())
                {
                    if (lefZeitmodellTag != null) SetAnzeigeZeitmodellTag(); else SetAnzeigeZeitmodellGültigkeit();
                    return;
                }

                // The selection is read again because lvZeitmodelle_ChangeIndex may have reloaded
                // the list.
                lvi = lvZeitmodelle.SelectedItems.Count > 0 ? lvZeitmodelle.SelectedItems[0] : null;
                if (lvi != null && !lvi.Selected)
                {
                    foreach (ListViewItem lvItem in lvZeitmodelle.Items)
                    {
                        if (lvItem == lvi)
                        {
                            lvi.Selected = true;
                            lvi.EnsureVisible();
                            lvi.Focused = true;
                            break;
                        }
                    }
                }

                if (lvi != null)
                {
                    // The Tag's type picks the form. A row without a known data object gets the
                    // locked assignment form with both dates emptied.
                    if (lvi.Tag is LEFzeitmodellGueltigkeit)
                    {
                        lefZeitmodellGueltigkeit = (LEFzeitmodellGueltigkeit)lvi.Tag;
                        SetAnzeigeZeitmodellGültigkeit();
                    }
                    else if (lvi.Tag is LEFzeitmodellTag)
                    {
                        lefZeitmodellTag = (LEFzeitmodellTag)lvi.Tag;
                        SetAnzeigeZeitmodellTag();
                    }
                    else
                    {
                        SetAnzeigeZeitmodellGültigkeit();
                        lvZeitmodelle_Protected();
                        dtZeitschemaVon.ZephirValue = null;
                        dtZeitschemaBis.ZephirValue = null;
                    }
                }
            }
            finally
            {
                lvZeitmodelle.SelectedIndexChanged += lvZeitmodelle_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// Locks every edit control except the scheme selection combo box and its button.
        /// </summary>
        private void lvZeitmodelle_Protected()
        {
            dtEinzeltag.Protected = true;
            lvEinzeltag.Protected = true;
            buEinzeltagLöschen.Protected = true;
            buEinzeltagZeitraumLöschen.Protected = true;
            cobZeitschemaAuswahl.Protected = false;
            buZeitschemaAuswahl.Protected = false;
            dtZeitschemaVon.Protected = true;
            dtZeitschemaBis.Protected = true;
            buZeitschemaLöschen.Protected = true;
        }

        /// <summary>
        /// Saves and clears whichever edit is pending and returns true. It returns false only when
        /// a day's date collides with an existing entry and the user declines to overwrite it.
        /// </summary>
        private bool lvZeitmodelle_ChangeIndex()
        {
            lvZeitmodelle_Protected();
            ListViewItem lviFound = null;
            if (lefZeitmodellGueltigkeit != null)
            {
                // A validity assignment is saved only when modified, and the list is reloaded only
                // after a successful save. The field is cleared in every case, so an edit that
                // failed to save is dropped.
                if (lefZeitmodellGueltigkeit.IsModified && lefZeitmodellGueltigkeit.Save())
                {
                    LadelvZeitmodelle();
                }
                lefZeitmodellGueltigkeit = null;
            }
            else if (lefZeitmodellTag != null)
            {
                // The day's row is found by reference before saving so it can be updated in place
                // afterwards.
                foreach (ListViewItem lvi in lvZeitmodelle.Items)
                {
                    if (lvi.Tag is LEFzeitmodellTag && lvi.Tag == lefZeitmodellTag)
                    {
                        lviFound = lvi;
                        break;
                    }
                }

                // The first save does not overwrite. DATENSATZ_IM_WEG means another entry already
                // exists for that date, and a Yes saves again with overwrite and reloads the list.
                LEFzeitmodellErrorLevel b = lefZeitmodellTag.Save(false);
                if (b == LEFzeitmodellErrorLevel.DATENSATZ_IM_WEG)
                {
                    if (MessageBox.Show(this, Sprachtools.Translate("Es besteht bereits ein Eintrag zu diesem Datum. Soll dieser überschrieben werden?"), Sprachtools.Translate("Einzeltag überschreiben"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        b = lefZeitmodellTag.Save(true);
                        LadelvZeitmodelle();
                    }
                    else
                    {
                        // After a No, the pending day's row is selected again and the day object
                        // is kept, so the user can change the date.
                        foreach (ListViewItem lvi in lvZeitmodelle.Items)
                        {
                            if (lvi.Tag == lefZeitmodellTag)
                            {
                                lvi.Selected = true;
                            }
                        }
                        return false;
                    }
                }

                // After a successful save, an existing row gets the day's date in both date
                // columns and an empty model name. A new day, which has no row, causes a full
                // reload instead.
                if (b == LEFzeitmodellErrorLevel.OK && lefZeitmodellTag != null)
                {
                    if (lviFound != null)
                    {
                        lviFound.SubItems[chSchemaVon.Index].Text = lefZeitmodellTag.Datum.ToShortDateString();
                        lviFound.SubItems[chSchemaBis.Index].Text = lefZeitmodellTag.Datum.ToShortDateString();
                        lviFound.SubItems[chSchemaZeitmodell.Index].Text = "";
                        lviFound.SubItems[chSchemaArt.Index].Text = Sprachtools.Translate("Einzeltag");
                    }
                    else
                    {
                        LadelvZeitmodelle();
                    }
                }
                else if (lviFound != null)
                {
                    // Any other result removes the day's row from the list.
                    lvZeitmodelle.Items.Remove(lviFound);
                }

                lefZeitmodellTag = null;
            }
            return true;
        }

        /// <summary>
        /// Empty date fields fall back to the current month, using the date from the database
        /// connection. A From date later than To moves To up to the same day, so From on the 20th
        /// with To on the 10th gives To the 20th.
        /// </summary>
        private void dtZeitmodellVon_Leave(object sender, EventArgs e)
        {
            if (this.dtZeitmodellVon.ZephirValue == null)
            {
                DateTime heute = User.Current.Datenbankverbindung.GetDate();
                this.dtZeitmodellVon.ZephirValue = new DateTime(heute.Year, heute.Month, 1);
            }
            if (this.dtZeitmodellBis.ZephirValue == null)
            {
                DateTime heute = User.Current.Datenbankverbindung.GetDate();
                this.dtZeitmodellBis.ZephirValue = new DateTime(heute.Year, heute.Month, DateTime.DaysInMonth(heute.Year, heute.Month));
            }
            if (this.dtZeitmodellVon.ZephirValue > this.dtZeitmodellBis.ZephirValue) this.dtZeitmodellBis.ZephirValue = dtZeitmodellVon.ZephirValue;
            // The list reloads only outside loading and only when From differs from the last
            // stored value, which is kept without its time part.
            if (this.isLoading == false && this.dtZeitmodellVonValue != dtZeitmodellVon.ZephirValue)
            {
                this.LadelvZeitmodelle();
            }
            this.dtZeitmodellVonValue = dtZeitmodellVon.ZephirValue.Date;
        }

        /// <summary>
        /// Mirrors the From handler, except that a To date earlier than From moves From down to the
        /// same day.
        /// </summary>
        private void dtZeitmodellBis_Leave(object sender, EventArgs e)
        {
            if (this.dtZeitmodellVon.ZephirValue == null)
            {
                DateTime heute = User.Current.Datenbankverbindung.GetDate();
                this.dtZeitmodellVon.ZephirValue = new DateTime(heute.Year, heute.Month, 1);
            }
            if (this.dtZeitmodellBis.ZephirValue == null)
            {
                DateTime heute = User.Current.Datenbankverbindung.GetDate();
                this.dtZeitmodellBis.ZephirValue = new DateTime(heute.Year, heute.Month, DateTime.DaysInMonth(heute.Year, heute.Month));
            }
            if (this.dtZeitmodellVon.ZephirValue > this.dtZeitmodellBis.ZephirValue) this.dtZeitmodellVon.ZephirValue = dtZeitmodellBis.ZephirValue;
            if (this.isLoading == false && this.dtZeitmodellBisValue != dtZeitmodellBis.ZephirValue)
            {
                this.LadelvZeitmodelle();
            }
            this.dtZeitmodellBisValue = dtZeitmodellBis.ZephirValue.Date;
        }
    }
}
