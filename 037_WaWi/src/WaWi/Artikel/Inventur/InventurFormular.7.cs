/*
 * Handles the inventory form's user events. It switches the inventory type, manages selection
 * presets and fills the counting-list, relocation and difference list views. It also starts,
 * closes, discards or cancels an inventory from the toolbar, the menu or the F11 and F12 keys.
 * Most handlers read or change the shared current inventory aktInventur and the editing flag
 * editiermodus, then call UpdateButtons so the toolbar and buttons follow the new state. Counting
 * lists and relocation receipts sit in the Tag of their list view rows, so a handler reads that
 * Tag, changes the object and reloads the detail view from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Artikel.Inventur
{
    public partial class InventurFormular : ZephirBaseForm2
    {
        /// <summary>
        /// Any click on the value-print box unchecks the target-quantity preset box if that box is
        /// checked; when it is already clear, nothing happens.
        /// </summary>
        private void cbWertDruck_Click(object sender, EventArgs e)
        {
            if (cbSollVorgabe.Checked)
            {
                cbSollVorgabe.Checked = false;
                return;
            }
        }

        /// <summary>
        /// One CheckedChanged handler serves three drawing-number boxes, told apart by the sender's
        /// control Name. First the matching AufzählungsArtBestimmen method gives the enumeration
        /// kind. Then every object behind the related list gets that kind and rebuilds its article
        /// positions. Last, the detail view is reloaded and its drawing-number column is shown or
        /// hidden.
        /// </summary>
        private void cbZeichnungsnummern_CheckedChanged(object sender, EventArgs e)
        {
            // Stays Keine when the sender is none of the three boxes; then none of the branches
            // below run either.
            AufzählungsArt aufzählungsArt = AufzählungsArt.Keine;

            if ((sender as CheckBox).Name == cbZeichnungsnummern.Name)
            {
                aufzählungsArt = AufzählungsArtBestimmenZählliste();
            }
            else if ((sender as CheckBox).Name == cbZeichnungenLagerbuchung.Name)
            {
                aufzählungsArt = AufzählungsArtBestimmenLagerbuchung();
            }
            else if ((sender as CheckBox).Name == cbZeichnungsUmlagerungsBeleg.Name)
            {
                aufzählungsArt = AufzählungsArtBestimmenUmlagerungsbelege();
            }

            // The same three-way test is made a second time, because the kind has to be known
            // before any objects are rebuilt.
            if ((sender as CheckBox).Name == cbZeichnungsnummern.Name)
            {
                // Each counting-list row carries its Zählliste in Tag; its positions are
                // recomputed with the new kind, and the object is written back to the row.
                foreach (ListViewItem item in lvZähllisten.Items)
                {
                    Zählliste zl = (Zählliste)item.Tag;
                    zl.aufzählart = aufzählungsArt;
                    zl.ErmittleAlleArtikelpositionen2(null);
                    item.Tag = zl;
                }

                // The detail view shows only the selected list, so it is reloaded only when a row
                // is selected.
                if (lvZähllisten.SelectedItems.Count > 0)
                {
                    LvZähllistePositionLaden((Zählliste)lvZähllisten.SelectedItems[0].Tag);
                }

                if (cbZeichnungsnummern.Checked)
                {
                    // Width 0 hides the column. It is set to 150 only when it is hidden, so a
                    // width the user dragged to is kept when the box is checked again.
                    if (chZLP2Zeichnungsnummer.Width == 0)
                    {
                        chZLP2Zeichnungsnummer.Width = 150;
                    }
                }
                else
                {
                    chZLP2Zeichnungsnummer.Width = 0;
                }
            }
            else if ((sender as CheckBox).Name == cbZeichnungenLagerbuchung.Name)
            {
                // Before any relocation list exists, neither the positions nor the column width
                // change, whatever the box state.
                if (umlagerungsliste != null)
                {
                    umlagerungsliste.aufzählart = aufzählungsArt;
                    umlagerungsliste.ErmittleArtikelpositionen();
                    LvUmlagerungsListeLaden(umlagerungsliste.Artikelpositionen);

                    if (cbZeichnungenLagerbuchung.Checked)
                    {
                        if (chULZeichnungsnummer.Width == 0)
                        {
                            chULZeichnungsnummer.Width = 150;
                        }
                    }
                    else
                    {
                        chULZeichnungsnummer.Width = 0;
                    }
                }
            }
            else if ((sender as CheckBox).Name == cbZeichnungsUmlagerungsBeleg.Name)
            {
                // Every relocation receipt gets the new kind and rebuilds its positions, but only
                // the selected receipt's positions are shown afterwards.
                foreach (ListViewItem item in lvUmlagerungsBelege.Items)
                {
                    UmlagerungsBeleg urb = (UmlagerungsBeleg)item.Tag;
                    urb.aufzählart = aufzählungsArt;
                    urb.ErmittleArtikelpositionen();
                }

                if (lvUmlagerungsBelege.SelectedItems.Count > 0)
                {
                    LvUmlagerungsBelegArtikelListeLaden(((UmlagerungsBeleg)lvUmlagerungsBelege.SelectedItems[0].Tag).Artikelpositionen);
                }

                if (cbZeichnungsUmlagerungsBeleg.Checked)
                {
                    if (chBALZeichnungsnummer.Width == 0)
                    {
                        chBALZeichnungsnummer.Width = 150;
                    }
                }
                else
                {
                    chBALZeichnungsnummer.Width = 0;
                    return;
                }
            }
        }

        /// <summary>
        /// Owner-drawn entries of the inventory type combo. Entries 1 and 2 get a light gray
        /// background, which marks the two kinds the selection handler refuses. All other entries
        /// get the normal background, and the text always uses the item's foreground colour. Index
        /// -1 has no entry to draw.
        /// </summary>
        private void cobArt_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index == -1)
            {
                return;
            }
            Color foreColor = e.ForeColor;
            if (e.Index == 1 || e.Index == 2)
            {
                using (SolidBrush hintergrund = new SolidBrush(Color.LightGray))
                    e.Graphics.FillRectangle(hintergrund, e.Bounds);
            }
            else
            {
                e.DrawBackground();
            }
            using (SolidBrush textBrush = new SolidBrush(foreColor))
                e.Graphics.DrawString(cobArt.Items[e.Index].ToString(), e.Font, textBrush, e.Bounds);
        }

        /// <summary>
        /// Index 0 selects normal inventory and index 3 stock booking, and both reinitialise the
        /// type-dependent settings. Indices 1 and 2 are refused: the selection goes back to the
        /// index of the current type, and a translated notice is shown. Setting SelectedIndex again
        /// makes the combo raise this event once more with 0 or 3, so the reset runs through the
        /// normal branch, and MaskenLaden then runs in both calls.
        /// </summary>
        private void cobArt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cobArt.SelectedIndex == 0)
            {
                aktInventur.Art = Art.Normalinventur;
                InitInventurArt();
            }
            if (cobArt.SelectedIndex == 3)
            {
                aktInventur.Art = Art.Lagerbuchung;
                InitInventurArt();
            }
            if (cobArt.SelectedIndex == 1 || cobArt.SelectedIndex == 2)
            {
                if (aktInventur.Art == Art.Normalinventur)
                {
                    cobArt.SelectedIndex = 0;
                }
                if (aktInventur.Art == Art.Lagerbuchung)
                {
                    cobArt.SelectedIndex = 3;
                }
                MessageBox.Show(this, Sprachtools.Translate("Zum aktuellen Zeitpunkt ist leider nur \"Normalinventur\" oder \"Lagerbuchung\" möglich."), Sprachtools.S_Achtung);
            }
            // Runs after every change, refused ones included, so the screen layout matches the
            // selection again.
            MaskenLaden();
        }

        /// <summary>
        /// With no preset chosen, save and delete are disabled. For a normal inventory, a named
        /// preset other than the translated "NEU" (compared ignoring case) enables both buttons.
        /// Choosing "NEU" disables them and calls AufrufSpeichern, and empty text only disables
        /// them. For other inventory types the buttons keep their state.
        /// </summary>
        private void cobVorgabe_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as EditableComboBox).SelectedIndex == -1)
            {
                buSpeichernVorgabe.Enabled = false;
                buLöschenVorgabe.Enabled = false;
                return;
            }
            if ((sender as EditableComboBox).Name == cobVorgabe.Name)
            {
                if (aktInventur != null && aktInventur.Art == Art.Normalinventur)
                {
                    if (string.Compare(cobVorgabe.Text, Sprachtools.Translate("NEU"), true) != 0 && cobVorgabe.Text != "")
                    {
                        buSpeichernVorgabe.Enabled = true;
                        buLöschenVorgabe.Enabled = true;
                        return;
                    }
                    buSpeichernVorgabe.Enabled = false;
                    buLöschenVorgabe.Enabled = false;
                    if (cobVorgabe.Text != "")
                    {
                        AufrufSpeichern();
                    }
                }
            }
        }

        private void InventurFormular_Load(object sender, EventArgs e)
        {
            tsÄnderungen.Visible = true;
        }

        /// <summary>
        /// Focusing the group activates both the general group box and the search panel's inventory
        /// group together.
        /// </summary>
        private void InventurGroupFocused(object sender, EventArgs e)
        {
            AllgemeinGroupBox.Activated = true;
            inventurSuchPanel.InventurGroupBox.Activated = true;
        }

        /// <summary>
        /// Activating an inventory row switches to edit mode only for users with edit permission on
        /// the form's role.
        /// </summary>
        private void InventurListView_ItemActivate(object sender, EventArgs e)
        {
            if (!user.RolePermission(Rolle, RoleAccess.Edit))
            {
                return;
            }
            Editiermodus(true);
        }

        /// <summary>
        /// A selected row enables the edit button for permitted users and clears the preset choice.
        /// While a new inventory is being inserted, the handler stops before anything is loaded.
        /// Otherwise Speicherabfrage decides whether the current inventory may be left. Only when
        /// it returns true is the selected inventory loaded by the int in its row Tag, or, when
        /// nothing is selected and pageflag is not set, the form is cleared.
        /// </summary>
        private void InventurListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool accessAllowed = user.RolePermission(Rolle, RoleAccess.Edit);
            if (inventurSuchPanel.InventurListView.SelectedItems.Count != 0 & accessAllowed)
            {
                tsBearbeiten.Enabled = true;
                tsKopieren.Enabled = true;
                cobVorgabe.SelectedIndex = -1;
                buLöschenVorgabe.Enabled = false;
                buSpeichernVorgabe.Enabled = false;
            }
            else
            {
                tsBearbeiten.Enabled = false;
            }
            tsKopieren.Enabled = false;
            if (insertingInventur)
            {
                return;
            }
            if (Speicherabfrage())
            {
                // Delete rights are checked again here, because the delete button does not depend
                // on the selection.
                tsLöschen.Enabled = user.RolePermission(Rolle, RoleAccess.Delete);

                if (inventurSuchPanel.InventurListView.SelectedItems.Count != 0)
                {
                    if (inventurSuchPanel.InventurListView.Items.Count == 0)
                    {
                        return;
                    }
                    InventurLaden((int)inventurSuchPanel.InventurListView.SelectedItems[0].Tag);
                }
                else if (!pageflag)
                {
                    NichtsAusgewählt();
                }
                UpdateButtons();
            }
            // Focus returns to the list in every case, also when Speicherabfrage returned false.
            inventurSuchPanel.InventurListView.Focus();
        }

        /// <summary>
        /// Fills one virtual row of the difference list from a data record. Quantities use the nks
        /// format, and amounts use the nksw format followed by the currency text shown in lbW1. For
        /// example, with nksw "0.00" and lbW1 showing EUR, a value of 12.5 shows as "12.50 EUR".
        /// </summary>
        private void lvDifferenzliste2_QueryItem(ListViewItem lvi, DataRecordEx dr)
        {
            lvi.SubItems[chDL2LagerNummer.Index].Text = dr.GetNullsafeString("Lagerortnummer");
            lvi.SubItems[chDL2LagerBezeichnung.Index].Text = dr.GetNullsafeString("aLagerortBezeichnung");
            lvi.SubItems[chDL2LagerbereichNummer.Index].Text = dr.GetNullsafeString("Lagerbereichnummer");
            lvi.SubItems[chDL2LagerbereichBezeichnung.Index].Text = dr.GetNullsafeString("aLagerbereich");
            lvi.SubItems[chDL2LagerplatzNummer.Index].Text = dr.GetNullsafeString("LagerplatzNummer");
            lvi.SubItems[chDL2LagerplatzBezeichnung.Index].Text = dr.GetNullsafeString("aLagerplatzBezeichnung");
            lvi.SubItems[chDL2ArtikelNr.Index].Text = dr.GetNullsafeString("aVariantenNummer");
            lvi.SubItems[chDL2Artikelbez.Index].Text = dr.GetNullsafeString("aVariantenBezeichnung");
            lvi.SubItems[chDL2Artikelbez2.Index].Text = dr.GetNullsafeString("aVariantenBezeichnung2");
            lvi.SubItems[chDL2Sollmenge.Index].Text = dr.GetNullsafeDecimal("fpSollMenge").ToString(nks);
            lvi.SubItems[chDL2Istmenge.Index].Text = dr.GetNullsafeDecimal("fpIstMenge").ToString(nks);
            lvi.SubItems[chDL2Differenzmenge.Index].Text = dr.GetNullsafeDecimal("fpDiff").ToString(nks);
            lvi.SubItems[chDL2Sollwert.Index].Text = dr.GetNullsafeDecimal("fpSollWert").ToString(nksw) + " " + lbW1.Text;
            lvi.SubItems[chDL2Istwert.Index].Text = dr.GetNullsafeDecimal("fpIstWert").ToString(nksw) + " " + lbW1.Text;
            lvi.SubItems[chDL2Differenzwert.Index].Text = dr.GetNullsafeDecimal("fpDiffWert").ToString(nksw) + " " + lbW1.Text;
            // The unit text is passed to ZJson together with the current user's ISO 639-2/B
            // language code, and the resulting string is shown.
            lvi.SubItems[chDL2Einheit.Index].Text = new ZJson(User.Current.ISO639_2B, dr.GetNullsafeString("aVKEinheit")).GetString();
            lvi.SubItems[chDL2PreisPro.Index].Text = dr.GetNullsafeDecimal("vkmengenfaktor").ToString(nks);
            lvi.SubItems[chDL2Kunde.Index].Text = dr.GetNullsafeString("Kunde");
        }

        /// <summary>
        /// Shows the article positions of the selected relocation receipt; a cleared selection
        /// leaves the detail list unchanged.
        /// </summary>
        private void lvUmlagerungsBelegListe_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvUmlagerungsBelege.SelectedItems.Count > 0)
            {
                List<UmlagerungsListeTag> lst = ((UmlagerungsBeleg)lvUmlagerungsBelege.SelectedItems[0].Tag).Artikelpositionen;
                LvUmlagerungsBelegArtikelListeLaden(lst);
            }
        }

        private void lvUmlagerungsliste_Click(object sender, EventArgs e) { UpdateButtons(); }

        /// <summary>
        /// Toggles the booked state of the activated relocation position and marks it dark gray
        /// when booked or white when not. In serial stock booking, unbooking also sets the
        /// relocation quantity to 0. The list is then reloaded from umlagerungsliste, so a row must
        /// be selected and the relocation list must exist.
        /// </summary>
        private void lvUmlagerungsListe_ItemActivate(object sender, EventArgs e)
        {
            var itm = lvUmlagerungsListe.SelectedItems[0];
            UmlagerungsListeTag ult = (UmlagerungsListeTag)itm.Tag;

            if (cbSerienLagerbuchung.Checked)
            {
                if (ult.Gebucht)
                {
                    ult.Gebucht = false;
                    itm.BackColor = Color.White;
                    ult.Umlagerungsmenge = 0;
                }
                else
                {
                    ult.Gebucht = true;
                    itm.BackColor = Color.DarkGray;
                    ult.Umlagerungsmenge = ult.Umlagerungsmenge;
                }
            }
            else
            {
                if (ult.Gebucht)
                {
                    ult.Gebucht = false;
                    itm.BackColor = Color.White;
                }
                else
                {
                    ult.Gebucht = true;
                    itm.BackColor = Color.DarkGray;
                }
            }
            LvUmlagerungsListeLaden(umlagerungsliste.Artikelpositionen);
        }

        private void lvUmlagerungsliste_Leave(object sender, EventArgs e) { UpdateButtons(); }

        /// <summary>
        /// The edit menu entry appears only when a list is selected and the current inventory's
        /// status is not 0.
        /// </summary>
        private void lvZähllisten_Click(object sender, EventArgs e)
        {
            miZähllistenBearbeiten.Visible = lvZähllisten.SelectedItems.Count != 0 && aktInventur != null && aktInventur.Status != 0;
            UpdateButtons();
        }

        /// <summary>
        /// Opens the counting-list dialog for the selected list. Nothing happens without a
        /// selection or when the status is Keiner. Outside edit mode, Bearbeiten is tried first,
        /// and the dialog is not opened if edit mode is still off afterwards.
        /// </summary>
        private void lvZähllisten_ItemActivate(object sender, EventArgs e)
        {
            if (lvZähllisten.SelectedItems.Count == 0 || aktInventur.Status == StatusTyp.Keiner)
            {
                return;
            }
            if (!editiermodus)
            {
                Bearbeiten();
                if (!editiermodus)
                {
                    return;
                }
            }
            Zählliste zl = (Zählliste)lvZähllisten.SelectedItems[0].Tag;
            using (ZähllisteDlg obj = new ZähllisteDlg(zl, aktInventur, cbSollVorgabe.Checked, cbWertDruck.Checked))
            {
                DialogResult dialogResult = obj.ShowDialog(this);
                if (dialogResult == DialogResult.OK)
                {
                    // On OK the row takes the dialog's list object, number, counter name and date.
                    // The same values are copied into zl, the object read from Tag before the
                    // dialog, and zl is then updated.
                    lvZähllisten.SelectedItems[0].Tag = obj.zählliste;
                    lvZähllisten.SelectedItems[0].SubItems[chZLNummer.Index].Text = obj.Nummer;
                    if (obj.Zähler != null)
                    {
                        lvZähllisten.SelectedItems[0].SubItems[chZLZähler.Index].Text = obj.Zähler.VollName;
                        zl.ZählerID = obj.Zähler.ID;
                    }
                    else
                    {
                        lvZähllisten.SelectedItems[0].SubItems[chZLZähler.Index].Text = "";
                        // When the dialog returns no counter, the counter column is cleared and -1
                        // is stored as the counter ID.
                        zl.ZählerID = -1;
                    }
                    // Zähldatum must be set on OK, because the cast to DateTime fails on null;
                    // only the date part is shown.
                    lvZähllisten.SelectedItems[0].SubItems[chZLDatum.Index].Text = ((DateTime)obj.Zähldatum).Date.ToShortDateString();
                    zl.Zähldatum = obj.Zähldatum;
                    zl.Nummer = obj.Nummer;
                    zl.Update();
                    // The inventory is flagged as modified only when Update left zl marked as
                    // modified.
                    if (zl.modified)
                    {
                        aktInventur.modified = true;
                        UpdateButtons();
                    }
                    LvZähllistePositionLaden(zl);

                    if (editiermodus)
                    {
                        // Splitting needs more than one list, or a single list that has positions.
                        // For example, one list with 0 positions disables buZähllisten.
                        teilenmöglich = lvZähllisten.Items.Count != 1 || lvZähllistePositionen2.ItemCount > 0;
                        buZähllisten.Enabled = teilenmöglich;
                    }

                    // The display options chosen in the dialog are copied back to the form's check
                    // boxes.
                    cbSeriennummern.Checked = obj.cbSeriennummern.Checked;
                    cbChargennummern.Checked = obj.cbChargennummern.Checked;
                    cbZeichnungsnummern.Checked = obj.cbZeichnungsnummern.Checked;
                    cbSollVorgabe.Checked = obj.cbSollwert.Checked;
                    cbWertDruck.Checked = obj.cbWertDruck.Checked;
                }
            }
        }

        /// <summary>
        /// Return and F4 open the selected list the same way as activating it. Null is passed as
        /// the event data, which the activate handler does not read.
        /// </summary>
        private void lvZähllisten_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.F4)
            {
                lvZähllisten_ItemActivate(sender, null);
            }
        }

        private void lvZähllisten_Leave(object sender, EventArgs e) { UpdateButtons(); }

        /// <summary>
        /// Rows without a Tag are skipped, so only rows backed by a counting list fill the detail
        /// view.
        /// </summary>
        private void lvZähllisten_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvZähllisten.SelectedItems.Count > 0 && lvZähllisten.SelectedItems[0].Tag != null)
            {
                Zählliste zl = (Zählliste)lvZähllisten.SelectedItems[0].Tag;
                LvZähllistePositionLaden(zl);
            }
        }

        /// <summary>
        /// Fills one virtual row of the counting-list detail view. Target and actual quantities
        /// come from the summed fields sumSollMenge and sumIstMenge, and amounts use nksw plus the
        /// currency text, as in the difference list.
        /// </summary>
        private void lvZähllistePositionen2_QueryItem(ListViewItem lvi, DataRecordEx dr)
        {
            lvi.SubItems[chZLP2ArtikelNummer.Index].Text = dr.GetNullsafeString("aVariantenNummer");
            lvi.SubItems[chZLP2ArtikelBezeichnung.Index].Text = dr.GetNullsafeString("aVariantenBezeichnung");
            lvi.SubItems[chZLP2ArtikelBezeichnung2.Index].Text = dr.GetNullsafeString("aVariantenBezeichnung2");
            lvi.SubItems[chZLP2LagerNummer.Index].Text = dr.GetNullsafeString("LagerNummer");
            lvi.SubItems[chZLP2LagerBezeichnung.Index].Text = dr.GetNullsafeString("LagerBezeichnung");
            lvi.SubItems[chZLP2Seriennummer.Index].Text = dr.GetNullsafeString("aSeriennummer");
            lvi.SubItems[chZLP2Chargennummer.Index].Text = dr.GetNullsafeString("aChargennummer");
            lvi.SubItems[chZLP2Zeichnungsnummer.Index].Text = dr.GetNullsafeString("aZeichnungsnummer");
            lvi.SubItems[chZLP2ZeichnungsnummerStamm.Index].Text = dr.GetNullsafeString("ZeichnungsnummerStamm");
            lvi.SubItems[chZLP2SollMenge.Index].Text = dr.GetNullsafeDecimal("sumSollMenge").ToString(nks);
            lvi.SubItems[chZLP2Istbestand.Index].Text = dr.GetNullsafeDecimal("sumIstMenge").ToString(nks);
            lvi.SubItems[chZLP2Einheit.Index].Text = new ZJson(User.Current.ISO639_2B, dr.GetNullsafeString("aVKEinheit")).GetString();
            lvi.SubItems[chZLP2Sollwert.Index].Text = dr.GetNullsafeDecimal("fpSollWert").ToString(nksw) + " " + lbW1.Text;
            lvi.SubItems[chZLP2Istwert.Index].Text = dr.GetNullsafeDecimal("fpIstWert").ToString(nksw) + " " + lbW1.Text;
            lvi.SubItems[chZLP2Istgesamt.Index].Text = dr.GetNullsafeDecimal("fpGesamtIstWert").ToString(nksw) + " " + lbW1.Text;
            lvi.SubItems[chZLP2PreisPro.Index].Text = dr.GetNullsafeDecimal("vkmengenfaktor").ToString(nks);
            lvi.SubItems[chZLP2Kunde.Index].Text = dr.GetNullsafeString("Kunde");
        }

        /// <summary>
        /// Selection lines can be edited only while the inventory is in status Bearbeitung, and
        /// edit mode is switched on if needed. The dialog is pre-filled from the selected row, and
        /// SelektionNachMenge then recomputes the result. The preset save button and the modified
        /// flag are set whatever the dialog returned.
        /// </summary>
        private void lvZusammenfassung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (aktInventur == null)
            {
                return;
            }
            if (aktInventur.Status == StatusTyp.Bearbeitung)
            {
                if (!editiermodus)
                {
                    Editiermodus(true);
                }
                using (SelektionFormular selektionFormular = new SelektionFormular(this))
                {
                    selektionFormular.Bearbeitung = true;
                    selektionFormular.zuord = (Zuordnungselektionsvorgabe)lvZusammenfassung.SelectedItems[0].Tag;
                    // The type and link columns hold display text; ErmittleIntVorgabeArt and
                    // ErmittleIntVerknuepfung turn that text back into the numbers the dialog
                    // methods take.
                    selektionFormular.UeberarbeiteTextboxen(ErmittleIntVorgabeArt(lvZusammenfassung.SelectedItems[0].SubItems[chZNIArt.Index].Text), lvZusammenfassung.SelectedItems[0].SubItems[chZNIVon.Index].Text, lvZusammenfassung.SelectedItems[0].SubItems[chZNIBis.Index].Text);
                    selektionFormular.UeberarbeiteVerk(ErmittleIntVerknuepfung(lvZusammenfassung.SelectedItems[0].SubItems[chZNIVerknüpfung.Index].Text));
                    selektionFormular.UeberarbeiteLager();
                    selektionFormular.ShowDialog(this);
                    SelektionNachMenge();
                    buSpeichernVorgabe.Enabled = true;
                    aktInventur.SetModified();
                }
            }
        }

        /// <summary>
        /// Adding a line marks the inventory as modified before SelektionBilden builds the new
        /// selection.
        /// </summary>
        private void lvZusammenfassung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (aktInventur != null)
            {
                aktInventur.SetModified();
            }
            SelektionBilden();
            UpdateButtons();
        }

        /// <summary>
        /// The placeholder row for new entries (NeuItem) cannot be deleted. A removed row's Tag is
        /// queued in LoeschZuordList, and the selection quantity is recomputed.
        /// </summary>
        private void lvZusammenfassung_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (e.Item != lvZusammenfassung.NeuItem)
            {
                lvZusammenfassung.DeleteItem(e.Item);
                aktInventur.LoeschZuordList.Add(e.Item.Tag);
                SelektionNachMenge();
                if (aktInventur != null)
                {
                    aktInventur.SetModified();
                }
                UpdateButtons();
                buSpeichernVorgabe.Enabled = true;
            }
        }

        /// <summary>
        /// Editing a stock-booking line calls SelektionLagerbuchungBilden with false; adding a line
        /// below calls it with true.
        /// </summary>
        private void lvZusammenfassungLagerbuchung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            SelektionLagerbuchungBilden(false);
            if (aktInventur != null)
            {
                aktInventur.SetModified();
            }
        }

        private void lvZusammenfassungLagerbuchung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            SelektionLagerbuchungBilden(true);
            if (aktInventur != null)
            {
                aktInventur.SetModified();
            }
            UpdateButtons();
        }

        /// <summary>
        /// Works like the delete handler for the inventory selection, except that no selection
        /// quantity is recomputed.
        /// </summary>
        private void lvZusammenfassungLagerbuchung_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (e.Item != lvZusammenfassungLagerbuchung.NeuItem)
            {
                lvZusammenfassungLagerbuchung.DeleteItem(e.Item);
                aktInventur.LoeschZuordList.Add(e.Item.Tag);
                if (aktInventur != null)
                {
                    aktInventur.SetModified();
                }
                UpdateButtons();
                buSpeichernVorgabe.Enabled = true;
            }
        }

        /// <summary>
        /// Starts only when the start/close button is enabled and the inventory is in Bearbeitung,
        /// the same check that the F11 key uses.
        /// </summary>
        private void miStart_Click(object sender, EventArgs e)
        {
            if (tsStartAbschluss.Enabled && aktInventur != null && aktInventur.Status == StatusTyp.Bearbeitung)
            {
                Start();
            }
        }

        /// <summary>
        /// Closes only a running inventory (Laufend) with the start/close button enabled, the same
        /// check that the F12 key uses.
        /// </summary>
        private void miAbschluss_Click(object sender, EventArgs e)
        {
            if (tsStartAbschluss.Enabled && aktInventur != null && aktInventur.Status == StatusTyp.Laufend)
            {
                Abschluss();
            }
        }

        /// <summary>
        /// For a new, unsaved inventory the user chooses between saving it and rejecting its
        /// record. The active list's column layout is then saved, and any exception is ignored so
        /// that base.OnClosing still runs.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (aktInventur != null && aktInventur.IsNew)
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Die aktuelle Inventur wurde noch nicht gespeichert, möchten sie diese jetzt speichern?"), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Speichern();
                }
                else
                {
                    Datensatz.Reject();
                }
            }
            try
            {
                MySuchPanel.ActiveListView.SaveListViewColumns();
            }
            catch
            {
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// The start/close button needs edit rights, and discard/cancel needs delete rights. The
        /// start flag selects Start or Verwerfen, and the gestartet flag selects Abschluss or
        /// Abbrechen. Because the else belongs to the tsVerwerfen test, clicks on tsStartAbschluss
        /// and on every other item also reach the base handler.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsStartAbschluss)
            {
                if (!user.RolePermission(Rolle, RoleAccess.Edit))
                {
                    return;
                }
                if (start)
                {
                    Start();
                }
                else if (gestartet)
                {
                    Abschluss();
                }
            }
            if (e.ClickedItem == tsVerwerfen)
            {
                if (!user.RolePermission(Rolle, RoleAccess.Delete))
                {
                    return;
                }
                if (start)
                {
                    Verwerfen();
                    return;
                }
                if (gestartet)
                {
                    Abbrechen();
                    return;
                }
            }
            else
            {
                base.OnToolstripItemClick(e);
            }
        }

        /// <summary>
        /// F11 starts and F12 closes the inventory under the same checks as the menu. When a check
        /// fails, false is returned at once and the key does not reach the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F11)
            {
                if (tsStartAbschluss.Enabled && aktInventur != null && aktInventur.Status == StatusTyp.Bearbeitung)
                {
                    Start();
                    return true;
                }
                return false;
            }
            if (keyData == Keys.F12)
            {
                if (tsStartAbschluss.Enabled && aktInventur != null && aktInventur.Status == StatusTyp.Laufend)
                {
                    Abschluss();
                    return true;
                }
                return false;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The timer is stopped first, so the difference list loads once per typing pause and not
        /// on every tick.
        /// </summary>
        private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
        {
            suchVerzögerungsTimer.Stop();
            LvDifferenzlisteLaden();
        }

        /// <summary>
        /// A locked target warehouse or area throws an InvalidOperationException with a translated
        /// message before the place list changes. Otherwise the place combo is refilled with the
        /// area's non-default places and stays protected when there are none. The chosen place is
        /// preselected unless it is the default one.
        /// </summary>
        private void ucZielLagerVorgabe_AuswahlGeändert(object sender, EventArgs e)
        {
            if (ucZielLagerVorgabe.LagerBereich != null)
            {
                if (LagerPlatz.GetLagerSperre(ucZielLagerVorgabe.LagerBereich.Lager.DefaultBereich.DefaultLagerPlatz.ID) || LagerPlatz.GetLagerBereichSperre(ucZielLagerVorgabe.LagerBereich.DefaultLagerPlatz.ID))
                {
                    throw new InvalidOperationException(Sprachtools.Translate("Das ausgewählte Ziellager/Lagerbereich ist gesperrt und kann nicht verwendet werden!"));
                }
            }
            cobZielLagerplatzVorgabe.SelectedItem = null;
            cobZielLagerplatzVorgabe.Items.Clear();
            cobZielLagerplatzVorgabe.Protected = true;
            if (ucZielLagerVorgabe.LagerBereich != null)
            {
                foreach (LagerPlatz lagerplatz in ucZielLagerVorgabe.LagerBereich.Lagerplätze)
                {
                    if (!lagerplatz.IsDefault)
                    {
                        cobZielLagerplatzVorgabe.Items.Add(lagerplatz);
                        cobZielLagerplatzVorgabe.Protected = false;
                    }
                }
                if (!ucZielLagerVorgabe.Lagerplatz.IsDefault)
                {
                    cobZielLagerplatzVorgabe.SelectedItem = ucZielLagerVorgabe.Lagerplatz;
                }
            }
        }

        private void tbDifferenzWerteAb_TextChanged(object sender, EventArgs e)
        {
            // Delays the search: the first change starts the timer with the user's search
            // interval, and later changes do not restart it. With an interval of 500 ms, the list
            // therefore reloads 500 ms after the first keystroke.
            if (!suchVerzögerungsTimer.Enabled)
            {
                suchVerzögerungsTimer.Interval = user.Konfig.SuchIntervall;
                suchVerzögerungsTimer.Start();
            }
        }

        private void tcFormular_Click(object sender, EventArgs e) { UpdateButtons(); }

        /// <summary>
        /// Loads the content of the chosen tab, then puts focus on the search panel's active list.
        /// </summary>
        private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadTabPage();
            inventurSuchPanel.ActiveListView.Focus();
        }

        /// <summary>
        /// Disposes the designer's component container on explicit disposal before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
