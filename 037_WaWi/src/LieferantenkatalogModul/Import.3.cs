/*
 * Drives the tabs of the import dialog where the user keeps custom file formats: a list of file
 * names with their separator, price, discount and record-type options, plus lists of record types
 * and references for the selected file. Each list has one button whose Tag holds its mode (0 add,
 * 1 change, 2 delete), and the list's selection, item activation, text-box typing and focus events
 * move that Tag between modes before the button's click handler acts on it. Every change goes to
 * the BD data object at once and is then mirrored in the ListView, whose item Tags hold the stored
 * object or its ID. The savemode flag is cleared while a selected file's options are loaded into
 * the controls, so the option handlers that check it do not write those values back.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ProjektModul;
using WindowsControlLibrary;
using Microsoft.Win32;
using LieferantenkatalogModul.Classes;
using LieferantenkatalogModul.Repository;
using LieferantenkatalogModul.Delegates;
using WindowsControlLibrary.Globalization;

namespace LieferantenkatalogModul
{
	public partial class Import : System.Windows.Forms.Form
	{
        #region Benutzerdefiniert

        /// <summary>
        /// Runs the file-name list's add, change or delete action, chosen by the button's Tag.
        /// </summary>
        private void buBenutzerdefiniertSpeichern_Click(object sender, EventArgs e)
        {
            // Tag is 0 by default, 1 after an item is activated and 2 while exactly one item is
            // selected.
            switch((int)buHinzufügenDateiname.Tag)
            {
                // Hinzufügen
                case 0:
                    string s_string = tbDateiname.Text.Trim();
                    // Ends the action when TestListViewEintrag returns false for the trimmed name,
                    // with no marker character passed.
                    if(!TestListViewEintrag(s_string, lvDateinamen, '\0')) return;
                    // The error box is shown only when the separator box is blank, and its OK
                    // result then ends the handler, so no file is created without a separator.
                    if(cobTrennzeichen.Text.Trim() == "" && MessageBox.Show(Sprachtools.Translate("Das Trennzeichen ist Fehlerhaft!"), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.OK) return;

                    // Only the first character of the separator text is kept. Convert.ToBoolean
                    // maps a combo index of 0 to false and any other index to true, the inverse of
                    // SetBenutzerdefiniertOptionen.
                    Dateiname datei = new Dateiname(s_string, 0, cobTrennzeichen.Text[0], Convert.ToBoolean(cobPreisFormat.SelectedIndex), Convert.ToBoolean(cobRabattFormat.SelectedIndex), cbSatztypen.Checked);

                    ListViewItem item = lvDateinamen.Items.Add(s_string);
                    // The ID passed to the constructor is 0 until Insert_Datei returns the stored
                    // ID, so the Dateiname is saved before it goes into the item's Tag.
                    datei.ID = BD.Insert_Datei(datei);
                    item.Tag = datei;

                    // Selecting the new item raises lvDateinamen_SelectedIndexChanged, which loads
                    // the new file's (still empty) definitions and puts the button into delete
                    // mode.
                    item.Selected = true;
                    SetBenutzerdefProtected1(false);
                    break;

                // Ändern
                case 1:
                    s_string = tbDateiname.Text.Trim();
                    // In the change branch the separator is checked before the name, the reverse
                    // of the add branch.
                    if(cobTrennzeichen.Text.Trim() == "" && MessageBox.Show(Sprachtools.Translate("Das Trennzeichen ist Fehlerhaft!"), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.OK) return;
                    if(!TestListViewEintrag(s_string, lvDateinamen, '\0')) return;
                    if(MessageBox.Show(Sprachtools.Translate("Soll die ausgewählte Zeile wirklich unwiderruflich geändert werden?"), Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No) return;
                    
                    // The stored Dateiname is changed in place, and only its name is sent to
                    // Update_Datei; the format options are saved by their own handlers.
                    datei = (Dateiname)lvDateinamen.SelectedItems[0].Tag;
                    datei.Name = s_string;
                    BD.Update_Datei(datei.ID, s_string);
                    lvDateinamen.SelectedItems[0].Tag = datei;
                    lvDateinamen.SelectedItems[0].Text = s_string;
                    buHinzufügenDateiname.Enabled = true;
                    buHinzufügenDateiname.Text = Sprachtools.Translate("Löschen");
                    buHinzufügenDateiname.Tag = 2;
                    break;

                // Löschen
                case 2:
                    if(MessageBox.Show(Sprachtools.Translate("Soll die ausgewählte Zeile und die dazugehörigen Definitionen wirklich unwiderruflich gelöscht werden?"), Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No) return;
                    // The file is removed from BD by the ID kept in the item's Tag before the item
                    // leaves the list.
                    BD.Delete_Datei(((Dateiname)lvDateinamen.SelectedItems[0].Tag).ID);
                    lvDateinamen.SelectedItems[0].Remove();
                    tbDateiname.Focus();
                    break;
            }
            // Clearing a box that held text raises tbDateiname_TextChanged, which disables the
            // button and sets it back to add mode.
            tbDateiname.Text = "";
        }

        /// <summary>
        /// Loads the options and definition lists of the single selected file, or locks and clears
        /// the definition controls when zero or several files are selected.
        /// </summary>
        private void lvDateinamen_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Setting the combo boxes and check box below raises their change handlers, and this
            // flag keeps the handlers that check it from saving those values back to BD.
            savemode = false;
            // Clearing the name first raises tbDateiname_TextChanged, which sets the button to add
            // mode; the delete-mode settings further down must come after it so they are not
            // undone.
            tbDateiname.Text = "";

            if(lvDateinamen.SelectedItems.Count == 1)
            {
                // Lade_Datei is called with the file's ID before the Anzeigen methods fill the
                // three lists from BD.
                BD.Lade_Datei(((Dateiname)lvDateinamen.SelectedItems[0].Tag).ID);
                SetBenutzerdefProtected1(false);
                SetBenutzerdefiniertOptionen((Dateiname)lvDateinamen.SelectedItems[0].Tag);
                // Unlocks everything, then relocks only the record-type and reference controls
                // when the file does not use record types.
                if(!cbSatztypen.Checked) SetBenutzerdefProtected2(true);
                AnzeigenSätze();
                AnzeigenSatztypen();
                AnzeigenVerweise();
                buHinzufügenDateiname.Enabled = true;
                buHinzufügenDateiname.Text = Sprachtools.Translate("Löschen");
                buHinzufügenDateiname.Tag = 2;
                tbSatzdefinition.Text = "";
                tbVerweis.Text = "";
                tbSatztyp.Text = "";
                tbSatztypInfo.Text = "";
                TestSatzdefinitionen(false);
            }
            else
            {
                // With no single selection every definition control is locked and the dependent
                // lists are emptied.
                SetBenutzerdefProtected1(true);
                LöscheBenutzerdefiniertListViews();
                buHinzufügenDateiname.Enabled = false;
                buHinzufügenDateiname.Text = Sprachtools.Translate("Hinzufügen");
                buHinzufügenDateiname.Tag = 0;
                rtSatzdefinitionError.Clear();
            }
            // The three definition buttons always restart disabled in add mode, whatever was
            // selected before.
            buHinzufügenSatzdefinition.Text = Sprachtools.Translate("Hinzufügen");
            buHinzufügenVerweise.Text = Sprachtools.Translate("Hinzufügen");
            buHinzufügenSatztypen.Text = Sprachtools.Translate("Hinzufügen");
            buHinzufügenSatzdefinition.Enabled = false;
            buHinzufügenSatztypen.Enabled = false;
            buHinzufügenVerweise.Enabled = false;
            // Turned back on only at the end, so every control change made above stays unsaved.
            savemode = true;
        }

        /// <summary>
        /// Activating an item copies its name into the box and switches the button to change mode;
        /// setting the text enables the button through TextChanged.
        /// </summary>
        private void lvDateinamen_ItemActivate(object sender, System.EventArgs e)
        {
            if(lvDateinamen.SelectedItems.Count == 1)
            {
                tbDateiname.Text = lvDateinamen.SelectedItems[0].Text;
                buHinzufügenDateiname.Text = Sprachtools.Translate("Ändern");
                buHinzufügenDateiname.Tag = 1;
            }
        }

        /// <summary>
        /// Strips leading blanks as the user types; an empty box disables the button and puts it
        /// back into add mode.
        /// </summary>
        private void tbDateiname_TextChanged(object sender, System.EventArgs e)
        {
            tbDateiname.Text = tbDateiname.Text.TrimStart();
            if (tbDateiname.Text == "")
            {
                buHinzufügenDateiname.Enabled = false;
                buHinzufügenDateiname.Text = Sprachtools.Translate("Hinzufügen");
                buHinzufügenDateiname.Tag = 0;
            }
            else
            {
                buHinzufügenDateiname.Enabled = true;
            }
        }

        /// <summary>
        /// Entering the name box while the button is in delete mode switches it to add mode, so
        /// typing starts a new entry instead of deleting the selected one.
        /// </summary>
        private void tbDateiname_Enter(object sender, System.EventArgs e)
        {
            if (tbDateiname.Text.TrimStart() == "")
            {
                buHinzufügenDateiname.Enabled = false;
            }
            else
            {
                buHinzufügenDateiname.Enabled = true;
            }
            if((int)buHinzufügenDateiname.Tag == 2)
            {
                buHinzufügenDateiname.Tag = 0;
                buHinzufügenDateiname.Text = Sprachtools.Translate("Hinzufügen");
            }
        }

        /// <summary>
        /// Rebuilds the file-name list from BD.Dateinamen, keeping each Dateiname object in its
        /// item's Tag.
        /// </summary>
        private void AnzeigenDateinamen()
        {
            lvDateinamen.Items.Clear();
            ListViewItem li;
            foreach(Dateiname d in BD.Dateinamen)
            {
                li = new ListViewItem();
                li = lvDateinamen.Items.Add(d.Name);
                li.Tag = d;
            }
        }
        #endregion

        #region Satztypen

        /// <summary>
        /// Runs the record-type list's add, change or delete action, chosen by the button's Tag.
        /// </summary>
        private void buHinzufügenSatztypen_Click(object sender, System.EventArgs e)
        {
            switch((int)buHinzufügenSatztypen.Tag)
            {
                // Hinzufügen
                case 0:
                    string s_string = tbSatztyp.Text.Trim();
                    // Removes every marker character from the text and rejects it if nothing is
                    // left; the list shows entries with the marker as a prefix, so activated text
                    // loses it here.
                    if(!TestString(ref s_string, DN.KennungSatztyp)) return;
                    // The change branch runs the same check only when the text itself is changed.
                    if(!TestListViewEintrag(s_string, lvSatztypen, DN.KennungSatztyp)) return;
                    ListViewItem item = lvSatztypen.Items.Add(DN.KennungSatztyp + s_string);
                    item.SubItems.Add(tbSatztypInfo.Text.Trim());
                    // The item's Tag holds the integer ID returned by Insert_Satztyp, which the
                    // change and delete branches cast back to int.
                    item.Tag = BD.Insert_Satztyp(s_string, tbSatztypInfo.Text.Trim());
                    tbSatztyp.Focus();
                    break;

                // Ändern
                case 1:
                    // In change mode the box holds the activated item's text with its prefix,
                    // which TestString removes before saving.
                    s_string = tbSatztyp.Text.Trim();
                    if(!TestString(ref s_string, DN.KennungSatztyp)) return;
                    if(DN.KennungSatztyp + s_string != lvSatztypen.SelectedItems[0].Text && !TestListViewEintrag(s_string, lvSatztypen, DN.KennungSatztyp)) return;
                    if(MessageBox.Show(Sprachtools.Translate("Soll die ausgewählte Zeile wirklich unwiderruflich geändert werden?"), Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No) return;
                    // Saves the new definition and information under the selected item's ID, then
                    // updates both columns of that item.
                    BD.Update_Satztyp((int)lvSatztypen.SelectedItems[0].Tag, s_string, tbSatztypInfo.Text.Trim());
                    lvSatztypen.SelectedItems[0].Text = DN.KennungSatztyp + s_string;
                    lvSatztypen.SelectedItems[0].SubItems[1].Text = tbSatztypInfo.Text.Trim();
                    buHinzufügenSatztypen.Enabled = true;
                    buHinzufügenSatztypen.Text = Sprachtools.Translate("Löschen");
                    buHinzufügenSatztypen.Tag = 2;
                    break;

                // Löschen
                case 2:
                    // Deletion needs only a yes answer; the ID comes from the selected item's Tag.
                    if(MessageBox.Show(Sprachtools.Translate("Soll die ausgewählte Zeile wirklich unwiderruflich gelöscht werden?"), Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No) return;
                    BD.Delete_Satztyp((int)lvSatztypen.SelectedItems[0].Tag);
                    lvSatztypen.SelectedItems[0].Remove();
                    tbSatztyp.Focus();
                    break;
            }
            // Both boxes are cleared after any branch, and clearing tbSatztyp puts the button back
            // into add mode through its TextChanged handler.
            tbSatztyp.Text = "";
            tbSatztypInfo.Text = "";
        }

        /// <summary>
        /// Clears both boxes first, which resets the button to add mode, and then sets delete mode
        /// when exactly one record type is selected.
        /// </summary>
        private void lvSatztypen_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            tbSatztyp.Text = "";
            tbSatztypInfo.Text = "";

            if(lvSatztypen.SelectedItems.Count == 1)
            {
                buHinzufügenSatztypen.Enabled = true;
                buHinzufügenSatztypen.Text = Sprachtools.Translate("Löschen");
                buHinzufügenSatztypen.Tag = 2;
            }
            else
            {
                buHinzufügenSatztypen.Enabled = false;
                buHinzufügenSatztypen.Text = Sprachtools.Translate("Hinzufügen");
                buHinzufügenSatztypen.Tag = 0;
            }
        }

        /// <summary>
        /// Copies both columns of the activated record type into the boxes and switches the button
        /// to change mode.
        /// </summary>
        private void lvSatztypen_ItemActivate(object sender, System.EventArgs e)
        {
            if(lvSatztypen.SelectedItems.Count == 1)
            {
                tbSatztyp.Text = lvSatztypen.SelectedItems[0].Text;
                tbSatztypInfo.Text = lvSatztypen.SelectedItems[0].SubItems[1].Text;
                buHinzufügenSatztypen.Text = Sprachtools.Translate("Ändern");
                buHinzufügenSatztypen.Tag = 1;
            }
        }

        /// <summary>
        /// Strips leading blanks; an empty box disables the button and resets it to add mode.
        /// </summary>
        private void tbSatztyp_TextChanged(object sender, System.EventArgs e)
        {
            tbSatztyp.Text = tbSatztyp.Text.TrimStart();
            if (tbSatztyp.Text == "")
            {
                buHinzufügenSatztypen.Enabled = false;
                buHinzufügenSatztypen.Text = Sprachtools.Translate("Hinzufügen");
                buHinzufügenSatztypen.Tag = 0;
            }
            else
            {
                buHinzufügenSatztypen.Enabled = true;
            }
        }

        /// <summary>
        /// Only strips leading blanks; the information text does not affect the button.
        /// </summary>
        private void tbSatztypInfo_TextChanged(object sender, System.EventArgs e)
        {
            tbSatztypInfo.Text = tbSatztypInfo.Text.TrimStart();
        }

        /// <summary>
        /// Entering the box while the button is in delete mode switches it to add mode, as for the
        /// file-name box.
        /// </summary>
        private void tbSatztyp_Enter(object sender, System.EventArgs e)
        {
            if (tbSatztyp.Text.TrimStart() == "")
            {
                buHinzufügenSatztypen.Enabled = false;
            }
            else
            {
                buHinzufügenSatztypen.Enabled = true;
            }
            if((int)buHinzufügenSatztypen.Tag == 2)
            {
                buHinzufügenSatztypen.Tag = 0;
                buHinzufügenSatztypen.Text = Sprachtools.Translate("Hinzufügen");
            }
        }

        /// <summary>
        /// Rebuilds the record-type list from BD.Satztypen, showing the definition with the marker
        /// prefix and its information, and keeping the ID in the Tag.
        /// </summary>
        private void AnzeigenSatztypen()
        {
            lvSatztypen.Items.Clear();
            ListViewItem li;
            foreach(DatenSatztyp d in BD.Satztypen)
            {
                li = lvSatztypen.Items.Add(DN.KennungSatztyp + d.Satztypdefinition);
                li.SubItems.Add(d.Information);
                li.Tag = d.ID;
            }
        }

        #endregion

        #region Verweise

        /// <summary>
        /// Runs the reference list's add, change or delete action, chosen by the button's Tag.
        /// </summary>
        private void buHinzufügenVerweise_Click(object sender, System.EventArgs e)
        {
            switch((int)buHinzufügenVerweise.Tag)
            {
                // Hinzufügen
                case 0:
                    // References are changed to upper case before the marker is stripped, so the
                    // same name typed in different cases is stored the same way.
                    string s_string = tbVerweis.Text.Trim().ToUpper();
                    if(!TestString(ref s_string, DN.KennungVerweis)) return;
                    if(!TestListViewEintrag(s_string, lvVerweise, DN.KennungVerweis)) return;
                    ListViewItem item = lvVerweise.Items.Add(DN.KennungVerweis + s_string);
                    // The second column shows the same reference in lower case with the marker
                    // prefix, matching what AnzeigenVerweise builds.
                    item.SubItems.Add(DN.KennungVerweis + s_string.ToLower());
                    // Only the upper-case name without marker goes to Insert_Verweis; its returned
                    // ID goes into the item's Tag.
                    item.Tag = BD.Insert_Verweis(s_string);
                    tbVerweis.Focus();
                    break;

                // Ändern
                case 1:
                    s_string = tbVerweis.Text.Trim().ToUpper();
                    if(!TestString(ref s_string, DN.KennungVerweis)) return;
                    if(!TestListViewEintrag(s_string, lvVerweise, DN.KennungVerweis)) return;
                    if(MessageBox.Show(Sprachtools.Translate("Soll die ausgewählte Zeile wirklich unwiderruflich geändert werden?"), Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No) return;
                    // Saves the new name under the selected item's ID, then updates both columns.
                    BD.Update_Verweis((int)lvVerweise.SelectedItems[0].Tag, s_string);
                    lvVerweise.SelectedItems[0].Text = DN.KennungVerweis + s_string;
                    lvVerweise.SelectedItems[0].SubItems[1].Text = DN.KennungVerweis + s_string.ToLower();
                    buHinzufügenVerweise.Enabled = true;
                    buHinzufügenVerweise.Text = Sprachtools.Translate("Löschen");
                    buHinzufügenVerweise.Tag = 2;
                    break;

                // Löschen
                case 2:
                    if(MessageBox.Show(Sprachtools.Translate("Soll die ausgewählte Zeile wirklich unwiderruflich gelöscht werden?"), Sprachtools.Translate("Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No) return;
                    // Deletion needs only a yes answer; the ID comes from the selected item's Tag.
                    BD.Delete_Verweis((int)lvVerweise.SelectedItems[0].Tag);
                    lvVerweise.SelectedItems[0].Remove();
                    tbVerweis.Focus();
                    break;
            }
            tbVerweis.Text = "";
        }

        /// <summary>
        /// Clears the box first, which resets the button to add mode, and then sets delete mode
        /// when exactly one reference is selected.
        /// </summary>
        private void lvVerweise_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            tbVerweis.Text = "";

            if(lvVerweise.SelectedItems.Count == 1)
            {
                buHinzufügenVerweise.Enabled = true;
                buHinzufügenVerweise.Text = Sprachtools.Translate("Löschen");
                buHinzufügenVerweise.Tag = 2;
            }
            else
            {
                buHinzufügenVerweise.Enabled = false;
                buHinzufügenVerweise.Text = Sprachtools.Translate("Hinzufügen");
                buHinzufügenVerweise.Tag = 0;
            }
        }

        /// <summary>
        /// Copies the activated reference's first column, prefix included, into the box and
        /// switches the button to change mode.
        /// </summary>
        private void lvVerweise_ItemActivate(object sender, System.EventArgs e)
        {
            if(lvVerweise.SelectedItems.Count == 1)
            {
                tbVerweis.Text = lvVerweise.SelectedItems[0].Text;
                buHinzufügenVerweise.Text = Sprachtools.Translate("Ändern");
                buHinzufügenVerweise.Tag = 1;
            }
        }

        /// <summary>
        /// Strips leading blanks; an empty box disables the button and resets it to add mode.
        /// </summary>
        private void tbVerweis_TextChanged(object sender, System.EventArgs e)
        {
            tbVerweis.Text = tbVerweis.Text.TrimStart();
            if (tbVerweis.Text == "")
            {
                buHinzufügenVerweise.Enabled = false;
                buHinzufügenVerweise.Text = Sprachtools.Translate("Hinzufügen");
                buHinzufügenVerweise.Tag = 0;
            }
            else
            {
                buHinzufügenVerweise.Enabled = true;
            }
        }

        /// <summary>
        /// Entering the box while the button is in delete mode switches it to add mode.
        /// </summary>
        private void tbVerweis_Enter(object sender, System.EventArgs e)
        {
            if (tbVerweis.Text.TrimStart() == "")
            {
                buHinzufügenVerweise.Enabled = false;
            }
            else
            {
                buHinzufügenVerweise.Enabled = true;
            }
            if((int)buHinzufügenVerweise.Tag == 2)
            {
                buHinzufügenVerweise.Tag = 0;
                buHinzufügenVerweise.Text = Sprachtools.Translate("Hinzufügen");
            }
        }

        /// <summary>
        /// Rebuilds the reference list from BD.Verweise with the upper-case and lower-case columns
        /// and the ID in the Tag.
        /// </summary>
        private void AnzeigenVerweise()
        {
            lvVerweise.Items.Clear();
            ListViewItem li;
            foreach(DatenVerweis d in BD.Verweise)
            {
                li = lvVerweise.Items.Add(DN.KennungVerweis + d.VerweisAuf);
                li.SubItems.Add(DN.KennungVerweis + d.VerweisAuf.ToLower());
                li.Tag = d.ID;
            }
        }

        #endregion

        /// <summary>
        /// Saves the first character of the separator text for the selected file; a blank separator
        /// shows an error box and is not saved.
        /// </summary>
        private void cobTrennzeichen_Leave(object sender, System.EventArgs e)
        {
            if(lvDateinamen.SelectedItems.Count == 1)
            {
                if(cobTrennzeichen.Text.Trim() == "")
                {
                    if(MessageBox.Show(Sprachtools.Translate("Trennzeichen kann nicht gespeichert werden da es Fehlerhaft ist!"), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.OK) return;
                    cobTrennzeichen.Focus();
                }
                else
                {
                    Dateiname datei = (Dateiname)lvDateinamen.SelectedItems[0].Tag;
                    // Only one character is stored, so with a separator text of ";;" the file
                    // keeps ';'.
                    datei.Trennzeichen = cobTrennzeichen.Text[0];

                    BD.Update_Datei(datei.ID, cobTrennzeichen.Text[0]);
                    lvDateinamen.SelectedItems[0].Tag = datei;
                }
            }
        }

        /// <summary>
        /// Choosing a separator from the list saves it through the same path as leaving the box,
        /// and this path does not check savemode.
        /// </summary>
        private void cobTrennzeichen_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cobTrennzeichen_Leave(sender, e);
        }

        /// <summary>
        /// Saves both format flags together from the two combo indices, index 0 as false and any
        /// other as true, but only outside a load and with one file selected.
        /// </summary>
        private void cobPreisFormat_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if(savemode && lvDateinamen.SelectedItems.Count == 1)
            {
                Dateiname datei = (Dateiname)lvDateinamen.SelectedItems[0].Tag;
                datei.Preisformat = Convert.ToBoolean(cobPreisFormat.SelectedIndex);
                datei.Rabattformat = Convert.ToBoolean(cobRabattFormat.SelectedIndex);

                BD.Update_Datei(datei.ID, datei.Preisformat, datei.Rabattformat);
                lvDateinamen.SelectedItems[0].Tag = datei;
            }
        }

        /// <summary>
        /// Both format combos share one save routine, since Update_Datei takes both flags.
        /// </summary>
        private void cobRabattFormat_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cobPreisFormat_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Saves whether the selected file uses record types, locks or unlocks the record-type and
        /// reference controls to match, and on unchecking offers to delete existing definitions.
        /// </summary>
        private void cbSatztypen_CheckedChanged(object sender, EventArgs e)
        {
            if(savemode && lvDateinamen.SelectedItems.Count == 1)
            {
                Dateiname datei = (Dateiname)lvDateinamen.SelectedItems[0].Tag;
                datei.Satztypen = cbSatztypen.Checked;

                BD.Update_Datei(datei.ID, datei.Satztypen);
                lvDateinamen.SelectedItems[0].Tag = datei;

                SetBenutzerdefProtected2(!cbSatztypen.Checked);
                // The flag is also copied to the norm object DN.
                DN.SatztypenVerwenden = cbSatztypen.Checked;

                // The two counts are read before any deletion and choose the wording of the
                // question; for example two record types and no references give
                // "Satztypdefinitionen".
                bool b_sz = (lvSatztypen.Items.Count > 0);
                bool b_vw = (lvVerweise.Items.Count > 0);

                string s_verwef = null;
                if(b_sz && b_vw)
                {
                    s_verwef = "Verweis- und Satztypdefinitionen";
                }
                else if(b_sz)
                {
                    s_verwef = "Satztypdefinitionen";
                }
                else if(b_vw)
                {
                    s_verwef = "Verweisdefinitionen";
                }

                // The question is asked only when record types were turned off and at least one
                // list has entries; if the answer is no, the entries stay in BD and in the lists.
                if(!cbSatztypen.Checked && (b_sz || b_vw) &&
                    MessageBox.Show(Sprachtools.Translate("Sollen alle {0} gelöscht werden?", new object[] {s_verwef}), Sprachtools.Translate("Information"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if(b_sz)
                    {
                        // The counter covers every entry in the list.
                        for(int i = 0; i < lvSatztypen.Items.Count; ++i)
                        {
                            // Each entry is removed from BD by the ID in its Tag before the whole
                            // list is cleared at once.
                            BD.Delete_Satztyp((int)lvSatztypen.Items[i].Tag);
                        }
                        lvSatztypen.Items.Clear();
                    }
                    if(b_vw)
                    {
                        for(int i = 0; i < lvVerweise.Items.Count; ++i)
                        {
                            BD.Delete_Verweis((int)lvVerweise.Items[i].Tag);
                        }
                        lvVerweise.Items.Clear();
                    }
                }
                
                // Runs for every saved change of the flag, whether or not anything was deleted.
                TestSatzdefinitionen(false);
            }
        }

        /// <summary>
        /// Switches the dialog to the custom norm when NormChecked does not report 1. It adds the
        /// custom tab, resets every button to add mode, creates a new BenutzerdefinierteNorm and
        /// fills the shortcut list.
        /// </summary>
        private void SetBenutzerNorm()
        {
            if(NormChecked() != 1)
            {
                // The loaded data are reset before the norm switch, as the first step of the
                // switch.
                GeladeneDatenZurücksetzen();

                tabControl1.TabPages.Add(tpBenutzerdefiniert);
                // All four mode buttons start in add mode and both format combos at index 0, which
                // maps to false.
                buHinzufügenSatzdefinition.Tag = 0;
                buHinzufügenVerweise.Tag = 0;
                buHinzufügenDateiname.Tag = 0;
                buHinzufügenSatztypen.Tag = 0;
                cobPreisFormat.SelectedIndex = 0;
                cobRabattFormat.SelectedIndex = 0;
                cmNormSetzen(1);
                DN = new BenutzerdefinierteNorm();
                // BD is created only once and kept for later switches, so the file list is filled
                // only when it is first created.
                if(BD == null)
                {
                    BD = new BenutzerdefinierteDaten(user);
                    AnzeigenDateinamen();
                }

                // Fills the shortcut list from the new norm; each row shows the name and the alias
                // with a leading '&'.
                ArrayList list = DN.getKürzelList();
                lvKürzel.Items.Clear();
                short pos = 0;
                foreach(KürzelClass k in list)
                {
                    // The list is cleared just before the loop, so the counter pos always equals
                    // the index of the item just added.
                    lvKürzel.Items.Add(k.Name); lvKürzel.Items[pos++].SubItems.Add("&" + k.Alias);
                }

                LöscheBenutzerdefiniertListViews();
                // Nothing can be edited until a file is selected in lvDateinamen.
                SetBenutzerdefProtected1(true);
            }
            // Runs whether or not the norm was switched.
            tpBenutzerdefiniert.Hide();
        }

        /// <summary>
        /// Empties the three definition lists but not the file-name list or BD.
        /// </summary>
        private void LöscheBenutzerdefiniertListViews()
        {
            lvVerweise.Items.Clear();
            lvSatztypen.Items.Clear();
            lvSatzdefinition.Items.Clear();
        }

        /// <summary>
        /// Locks or unlocks every control that edits the selected file's options and record
        /// definitions, including the record-type and reference controls.
        /// </summary>
        private void SetBenutzerdefProtected1(bool protect)
        {
            tbSatzdefinition.Protected = protect;
            cobSatzdefinition.Protected = protect;
            cobPreisFormat.Protected = protect;
            cobRabattFormat.Protected = protect;
            cobTrennzeichen.Protected = protect;
            cbSatztypen.Protected = protect;
            lvSatzdefinition.Protected = protect;
            SetBenutzerdefProtected2(protect);
        }

        /// <summary>
        /// Covers only the record-type and reference controls, so they can stay locked while the
        /// rest is open when a file does not use record types.
        /// </summary>
        private void SetBenutzerdefProtected2(bool protect)
        {
            tbSatztyp.Protected = protect;
            tbSatztypInfo.Protected = protect;
            lvSatztypen.Protected = protect;
            tbVerweis.Protected = protect;
            lvVerweise.Protected = protect;
        }

        /// <summary>
        /// Copies a Dateiname's options into the controls, mapping each flag to combo index 0 or 1;
        /// callers clear savemode first so the change handlers do not save these values.
        /// </summary>
        private void SetBenutzerdefiniertOptionen(Dateiname d)
        {
            cobTrennzeichen.Text = d.Trennzeichen.ToString();
            cobPreisFormat.SelectedIndex = (int)Convert.ToInt16(d.Preisformat);
            cobRabattFormat.SelectedIndex = (int)Convert.ToInt16(d.Rabattformat);
            cbSatztypen.Checked = d.Satztypen;
        }

        /// <summary>
        /// Removes every copy of the marker character from the name, passed by ref so the caller
        /// goes on with the cleaned text. It returns false after an error box if nothing is left.
        /// </summary>
        private bool TestString(ref string name, char kennung)
        {
            // Name.Length is read again on each pass, so the loop follows the string as it gets
            // shorter.
            for(int i = 0; i < name.Length; ++i)
            {
                if(name[i] == kennung)
                {
                    // The index is stepped back after a removal so the character that moved into
                    // position i is checked too; with marker K, "KKab" becomes "ab".
                    name = name.Remove(i--, 1);
                }
            }

            if(name.Length == 0)
            {
                MessageBox.Show(Sprachtools.Translate("Eintrag kann nicht aufgelößt werden da dieser Fehlerhaft ist!"), Sprachtools.Translate(" Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Focus goes back to the box that matches the marker, so the user can correct the
                // entry.
                if(kennung == DN.KennungSatztyp)
                {
                    tbSatztyp.Focus();
                } else if (kennung == DN.KennungVerweis)
                {
                    tbVerweis.Focus();
                }
                
                return false;
            }
            return true;
        }
	}
}
