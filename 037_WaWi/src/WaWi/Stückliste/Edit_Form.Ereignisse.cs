/*
 * Event handlers for the bill-of-materials edit form: context-menu entries that create positions
 * of a chosen type, recalculation of purchase prices or price-list prices, moving positions,
 * importing, keyboard shortcuts, picture and tax-key changes, and editing a position when its list
 * row is activated. Almost every handler works on the shared stklst object, whose DataTable cursor
 * must be moved with MoveTo to a row's ST1.cursor before stklst.Current refers to that position.
 * The list view mirrors the table: each row's Tag is an ST1 carrying the table cursor and a
 * serial/charge state, and rows marked SCNr.Nr are extra label rows below their position rather
 * than positions of their own. After any change the handlers call DatensatzWurdeVerändert and
 * usually stklst.SetModified, and many write an entry to stklst.History.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.ZephirEinrichtung;
using FiBuModul.Steuerschlüssel;
using Stammdaten;
using FormularModul;
using Textmodul;
using WaWi.Artikel;

namespace WaWi.Stückliste
{
	public partial class Edit_Form
	{
		#region Events im Listview-Kontextmenu / Umbenennungen

		/// <summary>
		/// Stores Artikel in newtype and resets the drop-down caption and its F7 tooltip to the
		/// article variant, then creates an article position right away; the three sibling handlers
		/// below follow the same pattern for their own types.
		/// </summary>
		private void miArtikel_Click(object sender, System.EventArgs e)
		{
			newtype = PositionsTyp.Artikel;
			tsNeuDropDown.Text = Sprachtools.Translate("Neu");
			tsNeuDropDown.ToolTipText = Sprachtools.Translate("F7 - Erstellt eine neue Stücklistenposition (Artikel)");
			Neuer_Artikel(true);
		}

		/// <summary>
		/// Clears the first selection before recalculating. A list that is still new is saved
		/// first, and the recalculation runs only if that save succeeds; lists that already exist
		/// skip the save.
		/// </summary>
		private void miEKneu_rechnen_Click(object sender, System.EventArgs e)
		{
			if (stücklisteEditLV.SelectedItems.Count > 0)
			{
				stücklisteEditLV.SelectedItems[0].Selected = false;
			}
			bool flag = true;
			if (this.isnew)
			{
				flag = this.Speichern();
			}
			if (flag)
			{
				// Clearing bNachPLrechnen before NeuBerechnen selects the purchase-price path, in
				// contrast to the price-list handler below, which sets it.
				this.bNachPLrechnen = false;
				this.NeuBerechnen(true);
				this.stklst.History.LogUpdate(Sprachtools.Translate("EK neu berechnet, Stückliste"), true);
			}
		}

		private void miKatalogartikel_Click(object sender, EventArgs e)
		{
			newtype = PositionsTyp.K_Artikel;
			tsNeuDropDown.Text = Sprachtools.Translate("Neu");
			tsNeuDropDown.ToolTipText = Sprachtools.Translate("F7 - Erstellt eine neue Stücklistenposition (Katalogartikel)");
			Neuer_Lieferantenartikel(true);
		}

		/// <summary>
		/// Same sequence as the purchase-price handler, but with bNachPLrechnen set to true, and
		/// the history entry names the price list currently shown in zcbPreisliste.
		/// </summary>
		private void miPLneu_rechnen_Click(object sender, EventArgs e)
		{
			if (stücklisteEditLV.SelectedItems.Count > 0)
			{
				stücklisteEditLV.SelectedItems[0].Selected = false;
			}
			bool flag = true;
			if (this.isnew)
			{
				flag = this.Speichern();
			}
			if (flag)
			{
				this.bNachPLrechnen = true;
				this.NeuBerechnen(true);
				this.stklst.History.LogUpdate(Sprachtools.Translate("Nach PL '{0}' neu berechnet, Stückliste", new object[]
				{
					this.zcbPreisliste.Text
				}), true);
			}
		}
		
		private void miStückliste_Click(object sender, System.EventArgs e)
		{
			newtype = PositionsTyp.Stückliste;
			tsNeuDropDown.Text = Sprachtools.Translate("Neu");
			tsNeuDropDown.ToolTipText = Sprachtools.Translate("F7 - Erstellt eine neue Stücklistenposition (Stückliste)");
			Neue_Stückliste(true);
		}

		private void miText_Click(object sender, System.EventArgs e)
		{
			newtype = PositionsTyp.Text;
			tsNeuDropDown.Text = Sprachtools.Translate("Neu");
			tsNeuDropDown.ToolTipText = Sprachtools.Translate("F7 - Erstellt eine neue Stücklistenposition (Text)");
			Neuer_Text(true);
		}
		#endregion
		#region ListView-Eventhandler

		/// <summary>
		/// Moves the first selected row one step up (bMove true, toward index 0) or down (bMove
		/// false) and has stklst reorder the underlying positions. At least one row must be
		/// selected, because SelectedItems[0] is read before any check; a move past the first or
		/// last row is silently ignored.
		/// </summary>
		public void MoveItem(bool bMove, object sender, System.EventArgs e)
		{
			int pos = this.stücklisteEditLV.SelectedItems[0].Index;

			if ((bMove && pos > 0) || (!bMove && pos >= 0 && pos < this.stücklisteEditLV.Items.Count - 1))
			{
				ListViewItem lvi = this.stücklisteEditLV.SelectedItems[0];
				// The row's Text holds its position number, which is read before the row is
				// removed and used as the source number for Move_n_Reorder.
				int mPos = Convert.ToInt32(lvi.Text);
				this.stücklisteEditLV.Items.Remove(lvi);
				if (bMove)
				{
					pos--;
					this.stücklisteEditLV.Items.Insert(pos, lvi);
					// After reinsertion the target number is taken from the row that is now next
					// to the moved one. For example, moving the row at index 2 with text "3" up
					// inserts it at index 1, and the row now at index 2 reads "2", giving
					// Move_n_Reorder(3, 2).
					pos = Convert.ToInt32(this.stücklisteEditLV.Items[pos + 1].Text);
				}
				if (!bMove)
				{
					pos++;
					this.stücklisteEditLV.Items.Insert(pos, lvi);
					pos = Convert.ToInt32(this.stücklisteEditLV.Items[pos - 1].Text);
				}
				this.stklst.Move_n_Reorder(mPos, pos);
				this.stücklisteEditLV.BeginUpdate();
				// Renumbers every visible position from the reordered table. SCNr.Nr label rows
				// are skipped because their Text is not a position number. BeginUpdate and
				// EndUpdate suppress redrawing while the loop runs.
				for (int i = 0; i < this.stücklisteEditLV.Items.Count; i++)
				{
					ST1 st1 = (ST1)this.stücklisteEditLV.Items[i].Tag;
					if (st1.scn != SCNr.Nr)
					{
						this.stklst.DataTable.MoveTo(st1.cursor);
						this.stücklisteEditLV.Items[i].Text = this.stklst.Current.Position.ToString();
					}
				}
				this.stücklisteEditLV.EndUpdate();
				this.DatensatzWurdeVerändert();
			}
		}

		#endregion

		#region ICloseNotification Member
		/// <summary>
		/// wird gefeuert, wenn die Stückliste geschlossen wird.
		/// </summary>
		protected virtual void OnCloseNotification(XEventArgs e)
		{
			// Notifies subscribers only for lists that already exist, wrapping the incoming
			// arguments together with closeNotificationID.
			if (CloseNotification != null && !stklst.IsNew)
			{
				CloseNotification(this, new CloseNotificationEventArgs(this.closeNotificationID, e));
			}
		}
		#endregion
		#region ZephirBaseForm2-Überschreiben

    protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
    {
      // The import requires a loaded list and a number. If positions already exist, the user must
      // confirm adding more. Unsaved changes are settled first: with an editable number field the
      // list is saved directly, while with a protected number the user chooses whether to save,
      // discard or cancel.
      if (e.ClickedItem == this.tsImport)
      {
        if (this.stklst == null)
          return;
        if (this.ztbNummer.Text == "")
        {
          MessageBox.Show(this, Sprachtools.Translate("Bitte vergeben Sie zunächst eine Stücklistennummer."), Sprachtools.Translate(" Import."), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        else
        {
          if (this.stklst.DataTable.RowCount != 0 && MessageBox.Show(this, Sprachtools.Translate("Die Stückliste enthält bereits Positionen. Möchten Sie dennoch weitere importieren?"), Sprachtools.Translate("Import"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            return;
          if (this.stklst.Modified)
          {
            if (!this.ztbNummer.Protected)
            {
              if (!this.Speichern())
                return;
            }
            else
            {
              DialogResult dialogResult = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie die Änderungen an der Stückliste vor dem Import speichern?"), Sprachtools.Translate("Stückliste wurde verändert"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
              if (dialogResult == DialogResult.Yes)
              {
                if (!this.Speichern())
                  return;
              }
              else if (dialogResult == DialogResult.No)
                this.Verwerfen();
              else
                return;
            }
            this.UpdateButtons();
          }
          // The import dialog is created by type name from the AsciiImport assembly in list mode
          // and receives stklst. Disposal at the end of the using block ends its lifetime.
          using (IImportDialog importDialog = (IImportDialog) ObjectSupport.ObjectLoader(Dlls.AsciiImport, "AsciiImport.Dialoge.Importdialog", new object[] { ImportModus.Stückliste }))
          {
            importDialog.Stückliste = (object) this.stklst;
            importDialog.ShowDialog(this);
          }
          // Runs whatever the dialog returned. The list is reloaded from storage, edit mode is
          // requested again if it was lost, the list view is rebuilt from scratch, and prices are
          // recalculated on the purchase-price basis.
          this.stklst.Load();
          if (!this.stklst.Editiermodus)
            this.stklst.QueryEditmode();
          this.stücklisteEditLV.Items.Clear();
          this.Refresh_ListView();
          this.bNachPLrechnen = false;
          this.NeuBerechnen(false);
          this.UpdateButtons();
        }
      }
      else
      {
        // Setting beendenFlag does not consume the click. tsBeenden matches neither branch below,
        // so it still reaches the base handling.
        if (e.ClickedItem == this.tsBeenden)
          this.beendenFlag = true;
        if (e.ClickedItem == (ToolStripItem) this.tsNeuberechnen)
          this.tsNeuberechnen.ShowDropDown();
        else if (e.ClickedItem == this.tsNeuDropDown)
        {
          // A click while the drop-down is already open is ignored, so Neu runs only from a plain
          // click on the button part.
          if (this.tsNeuDropDown.DropDown.Visible)
            return;
          this.Neu();
        }
        else
          base.OnToolstripItemClick(e);
      }
    }

		#endregion

		/// <summary>
		/// SL_BildTag tracks the picture state, and the existing comments name the values 1 as
		/// inserted, 2 as replaced and 3 as deleted. A value of 0 becomes 1. A value of 3 or more
		/// becomes 3 when the holder now has no image data and 2 otherwise. Values 1 and 2 are left
		/// unchanged.
		/// </summary>
		private void pictureHolder1_ContentChanged(object sender, System.EventArgs e)
		{
			DatensatzWurdeVerändert();
			stklst.SetModified();
			if (stklst.SL_BildTag == 0) //  vorher kein Bild
			{
				stklst.SL_BildTag = 1; // jetzt wird ein Bild eingefügt
			}
			else
				if (stklst.SL_BildTag >= 3)
			{
				if (pictureHolder1.ImageData == null) // Bild wurde gelöscht ?!?
				{
					stklst.SL_BildTag = 3;
				}
				else
				{
					stklst.SL_BildTag = 2; // Bild wurde ersetzt
				}
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The edit-mode shortcuts are handled before the base class sees the key and always
			// report it as handled, even when nothing is selected or the row is already at the
			// edge.
			if (this.editiermodus)
			{
				if ((keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Neu)) || (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Kopieren)))
				{
					tsNeuDropDown.ShowDropDown();
					return true;
				}
				// Ctrl+plus hands the selected row and the row below it to MoveItem, so the
				// position moves down. Ctrl+minus below uses the row above.
				if ((keyData == (Keys.Control | Keys.Oemplus)) || (keyData == (Keys.Control | Keys.Add)))
				{
					if (this.stücklisteEditLV.SelectedItems != null && this.stücklisteEditLV.SelectedItems.Count > 0)
					{
						int i = this.stücklisteEditLV.SelectedItems[0].Index;
						i++;
						if (i < this.stücklisteEditLV.Items.Count)
						{
							this.MoveItem(this.stücklisteEditLV.SelectedItems[0], this.stücklisteEditLV.Items[i]);
						}
					}
					return true;
				}
				if ((keyData == (Keys.Control | Keys.OemMinus)) || (keyData == (Keys.Control | Keys.Subtract)))
				{
					if (this.stücklisteEditLV.SelectedItems != null && this.stücklisteEditLV.SelectedItems.Count > 0)
					{
						int i = this.stücklisteEditLV.SelectedItems[0].Index;
						i--;
						if (i >= 0)
						{
							this.MoveItem(this.stücklisteEditLV.SelectedItems[0], this.stücklisteEditLV.Items[i]);
						}
					}
					return true;
				}

			}
			// The base handling always runs first; its result is returned when none of the checks
			// below takes the key.
			bool handled = base.ProcessCmdKey(ref msg, keyData);
			// For the save key, if the focus is in the general group box and validation fails, the
			// number field is remembered as the next focus target, or the description field when
			// the number is protected.
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Save))
			{
				if (this.gbAllgemein.ContainsFocus)
				{
					if (!validateFocus(this.gbAllgemein))
					{
						if (!this.ztbNummer.Protected)
						{
							this.merkeControlFocus = this.ztbNummer;
						}
						else
						{
							this.merkeControlFocus = this.ztbBezeichnung;
						}
					}
					// When positions exist, focus jumps to the list view and the first row is
					// selected if none is. Returning false leaves the key marked as not handled.
					if (stücklisteEditLV.Items.Count > 0)
					{
						this.stücklisteEditLV.Focus();
						if (this.stücklisteEditLV.SelectedIndices.Count == 0)
						{
							this.stücklisteEditLV.Items[0].Selected = true;
						}
						return false;
					}
				}
				if (this.merkeControlFocus != null)
				{
					this.merkeControlFocus.Focus();
				}
				return true;
			}
			else
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Neu))
			{
				// Outside the edit-mode branch, the new key opens the drop-down under the shown
				// condition and is always reported as handled.
				if (this.PermSet.New || tsNeuDropDown.Enabled || tsNeuDropDown.Visible)
				{
					tsNeuDropDown.ShowDropDown();
				}
				return true;
			}
			else
			{
				return handled;
			}
		}

    private void rbPositionsInfo_Click(object sender, EventArgs e)
    {
      // Each radio button's Tag holds the integer value of an ExportType, which is stored as the
      // list's import option.
      this.stklst.SL_ImportOptionen = (ExportType) Convert.ToInt32((sender as RadioButton).Tag);
      this.DatensatzWurdeVerändert();
    }

    private void steuerschlüsselPicker1_AuswahlGeändert(object sender, EventArgs e)
    {
      // An unchanged tax key returns early, so reselecting the same key neither marks the record
      // nor recomputes the gross price.
      if (this.stklst.SL_StSchl_VK == this.steuerschlüsselPicker1.StSchlID)
        return;
      this.stklst.SL_StSchl_VK = this.steuerschlüsselPicker1.StSchlID;
      if (this.steuerschlüsselPicker1.Steuerschlüssel == null)
        return;
      // Gross price is the list's net total SL_GsNetto with tax at the selected key's rate added,
      // then rounded by FMath.Round_1c. It is skipped when the picker has an ID but no key object.
      this.dtbBrutto.Value = FMath.Round_1c(FMath.NettoSteuernAufschlagen(this.stklst.SL_GsNetto, this.steuerschlüsselPicker1.Steuerschlüssel.Steuersatz));
    }

    private void steuerschlüsselPicker1_Validating(object sender, CancelEventArgs e)
    {
      if (this.steuerschlüsselPicker1.Steuerschlüssel == null)
        return;
      // Validation recomputes the gross price even when the key did not change, and it never
      // cancels the focus change.
      this.dtbBrutto.Value = FMath.Round_1c(FMath.NettoSteuernAufschlagen(this.stklst.SL_GsNetto, this.steuerschlüsselPicker1.Steuerschlüssel.Steuersatz));
    }

    private void stücklisteEditLV_DoubleClick(object sender, EventArgs e)
    {
      // The double-click does no work itself; it starts a 50 ms timer owned by components, whose
      // handler timer_Tick does the work once the timer fires.
      Timer timer = new Timer(this.components);
      timer.Tick += new EventHandler(timer_Tick);
      timer.Interval = 50;
      timer.Enabled = true;
    }

    private void stücklisteEditLV_DragDrop(object sender, DragEventArgs e)
    {
      // Drop coordinates come in screen space and are converted to client space. GetItemAt returns
      // null when the drop lands outside any row, and that null goes to MoveItem unchanged.
      Point client = this.stücklisteEditLV.PointToClient(new Point(e.X, e.Y));
      ListViewItem itemAt = this.stücklisteEditLV.GetItemAt(client.X, client.Y);
      this.MoveItem(e.Data.GetData(typeof (ListViewItem)) as ListViewItem, itemAt);
    }

    private void stücklisteEditLV_DragOver(object sender, DragEventArgs e)
    {
      // Every drag over the list is offered as a move, whatever data it carries.
      e.Effect = DragDropEffects.Move;
    }

    private void stücklisteEditLV_Enter(object sender, EventArgs e)
    {
    }

    private void stücklisteEditLV_GotFocus(object sender, EventArgs e)
    {
      Trace.WriteLine("GotFocus", "StüLi LV");
    }

    private void stücklisteEditLV_ItemActivate(object sender, EventArgs e)
    {
      // Activation edits the selected position, but only in edit mode, and it assumes a row is
      // selected.
      if (!this.editiermodus)
        return;
      int selectedIndex = this.stücklisteEditLV.SelectedIndices[0];
      ListViewItem selectedItems = this.stücklisteEditLV.SelectedItems[0];
      ST1 tag = (ST1) selectedItems.Tag;
      // Activating a serial/charge label row edits the position in the row directly above it,
      // which is the position the label belongs to.
      if (tag.scn == SCNr.Nr)
      {
        selectedItems = this.stücklisteEditLV.Items[selectedItems.Index - 1];
        tag = (ST1) selectedItems.Tag;
      }
      this.stklst.DataTable.MoveTo(tag.cursor);
      this.stklstpos = this.stklst.Current;
      // The position number is kept so that a cancelled dialog can locate the table row again
      // after the cursor has moved.
      int position = this.stklstpos.Position;
      // AbbrechenClick is reset here and set to true on each cancel path, so after this method it
      // reports whether the dialog was cancelled.
      this.AbbrechenClick = false;
      switch (this.stklstpos.Art)
      {
        case PositionsTyp.Text:
          using (RichTextDialog richTextDialog = new RichTextDialog())
          {
            richTextDialog.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
            richTextDialog.Rtf = this.stklstpos.RichText;
            // When called with CancelEventArgs, the text editor gets focus immediately, and
            // cancelling removes the position, as in the branch below.
            if (e is CancelEventArgs)
              richTextDialog.ActiveControl = richTextDialog.ucRtf;
            if (richTextDialog.ShowDialog(this) == DialogResult.OK)
            {
              int num = 0;
              StücklistenPosition current = this.stklst.Current;
              // The plain preview text is derived from the RTF. An edit that leaves no visible
              // text stores null as RichText, and num flags whether either field changed, so the
              // list is refreshed, marked and logged only on a real change.
              string text = Converter.VorschauText(richTextDialog.Rtf);
              if (current.RichText != richTextDialog.Rtf)
              {
                current.RichText = text == "" ? null : richTextDialog.Rtf;
                num = 1;
              }
              if (current.Bezeichnung != text)
              {
                current.Bezeichnung = text;
                num = 1;
              }
              if (num != 0)
              {
                this.Update_ListView();
                this.DatensatzWurdeVerändert();
                this.stklst.SetModified();
                Trace.WriteLine("Chg", "$HIST");
                this.stklst.History.LogItemGeändert(Sprachtools.Translate("Textposition"), "", false);
              }
            }
            else
            {
              if (e is CancelEventArgs)
              {
                this.AbbrechenClick = true;
                // Cancel handling for this calling mode deletes the row found by its position
                // number, renumbers the remaining rows from that point via Sort_n_Reorder, and
                // rebuilds the list view.
                if (this.stklst.DataTable.Locate("Position", position.ToString()))
                {
                  this.stücklisteEditLV.CleanListView();
                  this.stklst.DataTable.DeleteRow();
                  this.stklst.Sort_n_Reorder(0, position);
                  this.Refresh_ListView();
                }
              }
            }
          }
          break;
        case PositionsTyp.K_Artikel:
          using (Edit_Katalogartikel edit_Katalogartikel = new Edit_Katalogartikel(this.user, this.stklstpos, new Edit_Form.Daten
          {
            KostenstelleID = this.kostenstellePicker.KostenstelleID,
            KostenträgerID = this.kostenträgerPicker.KostenstelleID,
            PreislisteID = this.PreislisteID,
            SteuerschlüsselID = this.steuerschlüsselPicker1.StSchlID
          }))
          {
            if (this.stklst.DataTable["Objekte"] != null)
              ((SingleObjects)this.stklst.DataTable["Objekte"]).zdt.Clone();
            // flag records whether the position currently has a serial/charge label row after it,
            // which decides below whether that row must be removed, created or relabelled.
            bool flag = tag.scn == SCNr.Next;
            if (edit_Katalogartikel.ShowDialog(this) == DialogResult.OK)
            {
              int num1 = 1;
              if (flag)
              {
                // The label row is removed only when the position now has no serial/charge type
                // and a non-null, empty object list; the ST1 copy must be written back to Tag
                // because tag is a separate value.
                if (this.stklstpos.SerialChargenType == 0 && this.stklstpos.Objekte != null && this.stklstpos.Objekte.Count == 0)
                {
                  tag.scn = SCNr.None;
                  selectedItems.Tag = tag;
                  this.stücklisteEditLV.DeleteItem(this.stücklisteEditLV.Items[selectedItems.Index + 1].Tag);
                  num1 = 0;
                }
              }
              else if (this.stklstpos.SerialChargenType != 0 || this.stklstpos.Objekte != null && this.stklstpos.Objekte.Count != 0)
              {
                int index = selectedItems.Index;
                this.stücklisteEditLV.DeleteItem(tag);
                this.stklst.DataTable.MoveTo(tag.cursor);
                this.stücklisteEditLV.InsertItem(true, index);
                num1 = 0;
              }
              // If the label row stayed in place, only its text is refreshed from the position's
              // current serial/charge data.
              if (num1 != 0 && (this.stklstpos.SerialChargenType != 0 || this.stklstpos.Objekte != null && this.stklstpos.Objekte.Count != 0))
                this.stücklisteEditLV.FindLabelFromItem(this.stücklisteEditLV.Items[selectedItems.Index + 1]).Text = this.stücklisteEditLV.Get_SCNrString(this.stklstpos);
              this.cbCalcLock.Checked = this.stklstpos.KalkulationsSperre;
              this.Update_Stückliste();
              // Update_Faktura receives the cursor read back from the row's Tag after the row may
              // have been rebuilt. The history entry for catalog articles is always written, using
              // the article log format.
              this.Update_Faktura(((ST1) selectedItems.Tag).cursor);
              this.Update_ListView();
              this.DatensatzWurdeVerändert();
              this.stklst.SetModified();
              Trace.WriteLine("Chg", "$HIST");
              this.stklst.History.LogItemGeändert(Sprachtools.Translate("Lieferantenartikel"), this.FormatLogString(PositionsTyp.Artikel), false);
              break;
            }
            if (e is CancelEventArgs)
            {
              this.AbbrechenClick = true;
              if (this.stklst.DataTable.Locate("Position", position.ToString()))
              {
                this.stücklisteEditLV.CleanListView();
                this.stklst.DataTable.DeleteRow();
                this.stklst.Sort_n_Reorder(0, position);
                this.Refresh_ListView();
              }
            }
            break;
          }
        case PositionsTyp.Artikel:
        case PositionsTyp.Dienstleistung:
        case PositionsTyp.Lohnbearbeitung:
          using (Edit_Artikel edit_Artikel = new Edit_Artikel(this.user, this.stklstpos, new Edit_Form.Daten
          {
            KostenstelleID = this.kostenstellePicker.KostenstelleID,
            KostenträgerID = this.kostenträgerPicker.KostenstelleID,
            PreislisteID = this.PreislisteID,
            SteuerschlüsselID = this.steuerschlüsselPicker1.StSchlID
          }))
          {
            // flag1 is true when the position had no article before the dialog. In that case the
            // history entry is skipped, so choosing an article for an empty position is not logged
            // as a change.
            bool flag1 = this.stklstpos.ArtikelID == 0;
            _ = this.stklst.DataTable["Objekte"];
            bool flag2 = tag.scn == SCNr.Next;
            if (edit_Artikel.ShowDialog(this) == DialogResult.OK)
            {
              bool flag3 = true;
              if (flag2)
              {
                if (this.stklstpos.SerialChargenType == 0 && this.stklstpos.Objekte != null && this.stklstpos.Objekte.Count == 0)
                {
                  tag.scn = SCNr.None;
                  selectedItems.Tag = tag;
                  this.stücklisteEditLV.DeleteItem(this.stücklisteEditLV.Items[selectedItems.Index + 1].Tag);
                  flag3 = false;
                }
              }
              else if (this.stklstpos.SerialChargenType != 0 || this.stklstpos.Objekte != null && this.stklstpos.Objekte.Count != 0)
              {
                int index = selectedItems.Index;
                this.stücklisteEditLV.DeleteItem(tag);
                this.stklst.DataTable.MoveTo(tag.cursor);
                this.stücklisteEditLV.InsertItem(true, index);
                flag3 = false;
              }
              if (flag3 && (this.stklstpos.SerialChargenType != 0 || this.stklstpos.Objekte != null && this.stklstpos.Objekte.Count != 0))
                this.stücklisteEditLV.FindLabelFromItem(this.stücklisteEditLV.Items[selectedItems.Index + 1]).Text = this.stücklisteEditLV.Get_SCNrString(this.stklstpos);
              this.cbCalcLock.Checked = this.stklstpos.KalkulationsSperre;
              this.Update_Stückliste();
              this.Update_Faktura(((ST1) selectedItems.Tag).cursor);
              this.Update_ListView();
              this.DatensatzWurdeVerändert();
              this.stklst.SetModified();
              if (!flag1)
              {
                Trace.WriteLine("Chg", "$HIST");
                this.stklst.History.LogItemGeändert(Sprachtools.Translate("Artikel"), this.FormatLogString(PositionsTyp.Artikel), false);
                break;
              }
              break;
            }
            if (e is CancelEventArgs)
            {
              this.AbbrechenClick = true;
              if (this.stklst.DataTable.Locate("Position", position.ToString()))
              {
                this.stücklisteEditLV.CleanListView();
                this.stklst.DataTable.DeleteRow();
                this.stklst.Sort_n_Reorder(0, position);
                this.Refresh_ListView();
              }
            }
            break;
          }
        case PositionsTyp.Stückliste:
          using (Edit_Stückliste edit_Stückliste = new Edit_Stückliste(this.user, this.stklstpos))
          {
            if (edit_Stückliste.ShowDialog(this) == DialogResult.OK)
            {
              // When the sub-list was edited, the position no longer points at the shared list. If
              // the referenced list has a BaseStklstID, the old ID is queued in del_table and the
              // base list is duplicated with its TexteID, or -1 when it has none. The position
              // then points at the new copy.
              if (edit_Stückliste.bEditiert)
              {
                IList singleRowRaw = this.dbConn.getSingleRow_Raw("SELECT BaseStklstID FROM stuecklisten WHERE StuecklistenID=" + this.stklst.Current.ArtikelID.ToString());
                if (singleRowRaw != null && singleRowRaw[0] != null)
                {
                  this.stklst.del_table.Add((object) this.stklstpos.ArtikelID);
                  int artikelWaehrungsID = (int) singleRowRaw[0];
                  singleRowRaw = this.dbConn.getSingleRow_Raw("SELECT TexteID FROM stuecklisten WHERE StuecklistenID=" + artikelWaehrungsID.ToString());
                  int texteID = singleRowRaw == null || singleRowRaw[0] == null ? -1 : (int) singleRowRaw[0];
                  this.stklstpos.ArtikelID = Stückliste.Duplizieren(this.user, artikelWaehrungsID, texteID, this.stklstpos.Artikelnummer, true, false);
                }
              }
              this.stklst.SetModified();
              this.Update_Stückliste();
              this.Update_Faktura(((ST1) selectedItems.Tag).cursor);
              this.Update_ListView();
              Trace.WriteLine("Chg", "$HIST");
              this.stklst.History.LogItemGeändert(Sprachtools.Translate("Stückliste"), this.FormatLogString(PositionsTyp.Stückliste), false);
              this.UpdateButtons();
              break;
            }
            // Cancelling a sub-list edit only sets AbbrechenClick; unlike the other types, the
            // position is never deleted here.
            this.AbbrechenClick = true;
            break;
          }
      }
      // Rows may have been deleted, so the previous index is clamped to the last row, and an empty
      // list, which gives -1, leaves nothing to select.
      if (selectedIndex >= this.stücklisteEditLV.Items.Count)
        selectedIndex = this.stücklisteEditLV.Items.Count - 1;
      if (selectedIndex == -1)
        return;
      this.stücklisteEditLV.Items[selectedIndex].Selected = true;
      this.stücklisteEditLV.Items[selectedIndex].Focused = true;
    }

    private void stücklisteEditLV_ItemDrag(object sender, ItemDragEventArgs e)
    {
      // The dragged row itself is the drag data, which the drop handler reads back as a
      // ListViewItem.
      this.stücklisteEditLV.DoDragDrop(e.Item, DragDropEffects.Move);
    }

    private void stücklisteEditLV_Leave(object sender, EventArgs e)
    {
      if (!this.editiermodus)
        return;
      Trace.WriteLine("LeaveFocus", "StüLi LV");
      // On leaving the list in edit mode, the recalculate button is enabled and gets back its
      // general caption and tooltip.
      this.tsNeuberechnen.Enabled = this.editiermodus;
      this.tsNeuberechnen.Text = Sprachtools.TranslateDom(Domain.WaWi, "Berechnen");
      this.tsNeuberechnen.ToolTipText = Sprachtools.Translate("Berechnet die Positionen der aktuellen Stückliste neu.");
    }

    private void stücklisteEditLV_LostFocus(object sender, EventArgs e)
    {
      Trace.WriteLine("LostFocus", "StüLi LV");
    }
  }
}
