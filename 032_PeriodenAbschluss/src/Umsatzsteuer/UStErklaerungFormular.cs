/*
 * Shows the positions of an annual VAT declaration (UStE) in a list view and lets the user edit
 * one column through a text box overlaid on the selected row. PositionenAuflisten fills the list
 * from UStE.UStEListPos, and the scroll, paint and selection handlers keep the text box aligned
 * and the format tooltip current. OnTextBoxValidating writes checked input back into the row.
 * Speichern writes the list back to the database, replacing the stored positions of a matching
 * declaration inside a transaction. Changing the year or the correction checkbox and the refresh
 * button all go through Neu.
 */
using System;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using FiBuModul.Base;
using FiBuModul.AuswertungsAufbau.Umsatzsteuer;

namespace PeriodenAbschluss.Umsatzsteuer
{
    public partial class UStErklärungFormular : ZephirBaseForm2
    {
        #region Positionen Auflisten
        private void PositionenAuflisten()
        {
            try
            {
                // With no declaration loaded the list is left as it was, not cleared.
                if (UStE == null )
                    return;
                lvPositionen.BeginUpdate();
                lvPositionen.Items.Clear();
                // Running number shown in the first column, starting at 1 for the first position.
                int i = 0;
                foreach (ElsterPosition p in UStE.UStEListPos)
                {
                    i++;
                    // The string array gives the item one subitem per column, so every column
                    // index used below already exists.
                    ListViewItem lvi = new ListViewItem(new string[lvPositionen.Columns.Count]);
                    lvi.SubItems[chNr.Index].Text = i.ToString();
                    lvi.SubItems[chDatenart.Index].Text = p.Typ;
                    lvi.SubItems[chBezeichnung.Index].Text = p.Bezeichnung;
                    lvi.SubItems[chElsterNr.Index].Text = p.ID.ToString();
                    lvi.SubItems[chFormat.Index].Text = p.Format;
                    // A KZ of "0" is shown as an empty cell instead of the digit.
                    if (p.KZ != "0")
                        lvi.SubItems[chKZ.Index].Text = p.KZ;
                    else
                        lvi.SubItems[chKZ.Index].Text = "";
                    lvi.SubItems[chSpalte.Index].Text = p.Spalte.ToString();
                    lvi.SubItems[chWert.Index].Text = p.Umsatz;
                    lvi.SubItems[chZeile.Index].Text = p.Zeile.ToString();

                    // The position object is kept in Tag; SetToolTip and OnTextBoxValidating read
                    // it back from there.
                    lvi.Tag = p;
                    lvPositionen.Items.Add(lvi);
                    if (wawi != null)
                    {
                        // The progress bar wraps instead of overflowing: with Maximum 3 the values
                        // run 1, 2, 3, 0, 1, … so it keeps moving however many positions there
                        // are.
                        if (wawi.progressBar1.Value == wawi.progressBar1.Maximum)
                            wawi.progressBar1.Value = 0;
                        else
                            wawi.progressBar1.Value++;
                    }
                }
                lvPositionen.EndUpdate();
            }
            catch (ApplicationException exp)
            {
                // Only ApplicationException is reported here; EndUpdate is skipped when one is
                // thrown.
                ZephirEvents.Notification(exp);
            }
        }
        #endregion

        /// <summary>
        /// Empty override, so this base hook does nothing on this form.
        /// </summary>
        protected override void Schnelldrucken()
        {
        }

        private int ScrollBarOffsetX()
        {
            // Bar 0 is the horizontal scroll bar, so this is how far the list is scrolled
            // sideways, used to shift the edit box left.
            return WindowsControlLibrary.Interop.Win32.GetScrollPos(lvPositionen.Handle, 0);
        }

        /// <summary>
        /// setzt den Tooltip der Liste mit der Beschreibung des Formats für den aktiven Listviewitem
        /// </summary>
        private void SetToolTip()
        {
            // No selection, or a selected row without a position in Tag, clears the tooltip.
            if (lvPositionen.SelectedItems.Count > 0)
            {
                if (lvPositionen.SelectedItems[0].Tag != null)
                {
                    ListViewItem lvi = lvPositionen.SelectedItems[0];   
                    string se = "";
                    // Each check compares against one format code, so at most one text is
                    // appended; an unlisted code leaves se empty and the tooltip shows nothing.
                    if (lvi.SubItems[chFormat.Index].Text == "%")
                        se += Sprachtools.Translate("Wert mit zwei Nachkommastellen ohne Vorzeichen in Form 12,34\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "B")
                        se += Sprachtools.Translate("Angabe eines Datumsbereichs der Form TT.MM-TT.MM\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "C")
                        se += Sprachtools.Translate("Character-Wert (Zeichenfolge)\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "D")
                        se += Sprachtools.Translate("Datum in Form TT.MM.JJJJ\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "F")
                        se += Sprachtools.Translate("Vorzeichenlose Fließkommazahl mit 0 bis 4 Nachkommastellen z.B. 1,1234 oder 1,12 oder auch 1\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "G")
                        se += Sprachtools.Translate("Positiver, numerischer Wert ohne Vorzeichen und ohne 0\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "K")
                        se += Sprachtools.Translate("Monatsangabe in Form MM (keine Jahresangabe, Jahr ist der Veranlagungszeitraum)\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "M")
                        se += Sprachtools.Translate("Positiver oder negativer numerischer Wert ohne 0 (z.B. -123)\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "N")
                        se += Sprachtools.Translate("Positiver oder negativer numerischer Wert (z.B. 123)\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "O")
                        se += Sprachtools.Translate("n-stellige PLZ zu einem Ort, numerisch, ohne Vorzeichen; auch anstelle Format U verwendet, wenn keine Tausendertrennpunkte im Druck\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "P")
                        se += Sprachtools.Translate("Beträge in Form -123,45\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "R")
                        se += Sprachtools.Translate("Wert mit zwei Nachkommastellen ohne Vorzeichen und ohne 0 in Form 12,34\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "S")
                        se += Sprachtools.Translate("Positiver oder negativer Wert mit zwei Nachkommastellen und ohne 0 in Form -12,34\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "T")
                        se += Sprachtools.Translate("Datum in Form TT.MM. (keine Jahresangabe, Jahr ist der Veranlagungszeitraum)\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "U")
                        se += Sprachtools.Translate("Positiver, numerischer Wert ohne Vorzeichen (unsigned)\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "V")
                        se += Sprachtools.Translate("Fließkommazahl mit 0 bis 4 Nachkommastellen z.B. 1,1234 oder 1,12 oder auch 1 z.B. -1,123\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "X")
                        se += Sprachtools.Translate("Ankreuzfeld (1 Zeichen)\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "J")
                        se += Sprachtools.Translate("JaFeld mit Wert für Ja 1\r\n");
                    if (lvi.SubItems[chFormat.Index].Text == "Z")
                        se += Sprachtools.Translate("Zeitraum im Format TT.MM.JJJJ-TT.MM.JJJJ\r\n");
                    toolTip.SetToolTip(lvPositionen, se);
                }
                else
                    toolTip.SetToolTip(lvPositionen, null);
            }
            else
                toolTip.SetToolTip(lvPositionen, null);
        }

        protected override bool Speichern()
        {
            // Marks whether the transaction has started, so the catch block rolls back only after
            // BeginTransaction.
            int LastStep = 0;
            try
            {
                // Saving without a loaded declaration is reported through the catch block and
                // returns false.
                if (UStE == null)
                {
                    throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen Zeitraum aus"));
                }

                // Looks up an existing annual VAT declaration for the same year and correction
                // flag; a hit means the positions are replaced instead of added.
                string sql = "SELECT UStVAID FROM ustva WHERE Jahr=" + UStE.Jahr.ToString() + " AND eTyp= " + (int)Abrechnungsintervall.Jährliche + " AND bBerichtigt =" + UStE.Berichtigt + " AND eSteuerart =" + (int)UStVoranmeldungSteuerart.Umsatzsteuer;
                System.Collections.IList list = dbConn.getSingleRow(sql);
                if (list != null && list.Count != 0)
                {
                    // Voranmeldung ist bereits vorhanden, ihre Positionen werden ersetzt
                    int UStVAID = Convert.ToInt32(list[0]);
                    UStE.UStVAID = UStVAID;
                    // The header is saved before the transaction begins, so a later Rollback does
                    // not undo this call.
                    UStE.Save(cbBerichtigung.Checked, UStVAID);


                    // The in-memory list is rebuilt from the list view rows, which become the
                    // positions that are stored.
                    UStE.UStEListPos.Clear();
                    dbConn.BeginTransaction();
                    LastStep = 1;

                    // All stored positions of this declaration are removed first, so rows saved
                    // again are not duplicated.
                    dbConn.nonquery("DELETE FROM ustvapositionen WHERE UStVAID=" + UStVAID.ToString());

                    foreach (ListViewItem lvi in lvPositionen.Items)
                    {
                        UStVoranmeldungpositionen p = new UStVoranmeldungpositionen(UStE.ID);

                        p.UStVAID = UStVAID;
                        // The numeric columns are parsed back from the displayed text; the value
                        // column is stored into Bezeichnung unchanged.
                        p.Kennzahl = int.Parse(lvi.SubItems[chElsterNr.Index].Text);
                        p.UStSpalte = int.Parse(lvi.SubItems[chSpalte.Index].Text);
                        p.UStZeile = int.Parse(lvi.SubItems[chZeile.Index].Text);
                        p.Bezeichnung = lvi.SubItems[chWert.Index].Text;
                        p.Save();
                        UStE.UStEListPos.Add(p);
                    }
                    dbConn.Commit();
                    return true;
                }
                
                // No matching declaration exists, so the header is saved with ID 0 and the
                // positions are only inserted.
                UStE.Save(cbBerichtigung.Checked, 0);
                                
                UStE.UStEListPos.Clear();
                dbConn.BeginTransaction();
                LastStep = 1;

                foreach (ListViewItem lvi in lvPositionen.Items)
                {
                    UStVoranmeldungpositionen p = new UStVoranmeldungpositionen(UStE.ID);

                    p.Kennzahl = int.Parse(lvi.SubItems[chElsterNr.Index].Text);
                    p.UStSpalte = int.Parse(lvi.SubItems[chSpalte.Index].Text);
                    p.UStZeile = int.Parse(lvi.SubItems[chZeile.Index].Text);
                    p.Bezeichnung = lvi.SubItems[chWert.Index].Text;
                    p.Save();
                    UStE.UStEListPos.Add(p);
                }
                dbConn.Commit();
                return true;
            }
            catch (ApplicationException exp)
            {
                // Rollback runs only once the transaction is open; a failure before that, such as
                // the missing-period check, is just reported.
                if (LastStep > 0)
                    dbConn.Rollback();
                ZephirEvents.Notification(exp);
                return false;
            }
        }

        /// <summary>
        /// Empty override, so this base hook does nothing on this form.
        /// </summary>
        protected override void UpdateButtons()
        {
        }

        private void UpdateTextboxLocation()
        {
            if (lvPositionen.SelectedItems.Count == 0)
                return;

            int xPos = 0;
            int yPos = 0;
            // Each entry is used as the column index shown at display position i.
            int[] arrColumnOrder = lvPositionen.GetColumnOrder();
            // Widths of the columns shown left of column 6 are summed: with widths 40, 80 and 120
            // before it, xPos is 240, and after scrolling 30 pixels it becomes 210. If column 6 is
            // never reached, every column width is added.
            for (int i = 0; i < lvPositionen.Columns.Count; i++)
            {
                if (lvPositionen.Columns[arrColumnOrder[i]] == lvPositionen.Columns[6])
                    break;
                xPos += lvPositionen.Columns[arrColumnOrder[i]].Width;
            }
            xPos -= ScrollBarOffsetX();
            // The row's Bounds give the vertical position, so the box sits on the selected row and
            // is sized to column 6 and the item height.
            yPos = lvPositionen.SelectedItems[0].Bounds.Y;
            textBox.Location = new System.Drawing.Point(xPos, yPos);
            textBox.Width = lvPositionen.Columns[6].Width;
            textBox.Height = lvPositionen.ItemHeight;
        }

        /// <summary>
        /// Empty override, so this base hook does nothing on this form.
        /// </summary>
        protected override void Verwerfen()
        {
        }

        private void cbBerichtigung_CheckedChanged(object sender, EventArgs e)
        {
			// Toggling the correction flag rebuilds the form with Neu(false).
			Neu(false);
        }

        private void lvPositionen_IsScrolled(object sender, ZephirListView.ScrollEventArgs e)
        {
            // Scrolling moves the rows, so the edit box is moved with them.
            UpdateTextboxLocation();
        }

        private void lvPositionen_ItemActivate(object sender, EventArgs e)
        {
            // Activating a row starts editing through Bearbeiten.
            Bearbeiten();
        }

        private void lvPositionen_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetToolTip();
        }

        /// <summary>
        /// The box is repositioned on each repaint before the base painting, so it follows column
        /// resizing or reordering.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            UpdateTextboxLocation();
            base.OnPaint(e);
        }

        private void OnTextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With no row being edited there is nothing to check and leaving the box is allowed.
            if (lastSelectedItem == null)
                return;
            ElsterPosition p = (ElsterPosition)lastSelectedItem.Tag;

            // Valid input is copied into the row's value column and the box is hidden; invalid
            // input cancels validation and keeps focus in the box until it passes FormatPrüfen.
            if (FormatPrüfen(p, textBox.Text))
            {
                lastSelectedItem.SubItems[chWert.Index].Text = textBox.Text;
                textBox.Hide();
            }
            else
            {
                e.Cancel = true;
                textBox.Focus();
            }
        }

        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {


            // Only the Elster and refresh buttons are handled here; any other item goes to the
            // base handler.
            if (e.ClickedItem == tsElster)
            {
                ElsterEric();
                return;
            }
            else if (e.ClickedItem == tsAktualisieren)
            {
                // The refresh warning is shown before Neu(true) recalculates and overwrites the
                // displayed data.
                ZephirEvents.Notification(Sprachtools.Translate("Vorsicht, alte Daten werden durch Neuberechnung überschrieben"));
                Neu(true);
                return;
            }                                

            base.OnToolstripItemClick(e);
        }

        private void zcobJahr_SelectedIndexChanged(object sender, EventArgs e)
        {
            // During loading the year change does not trigger Neu.
            if (!isLoading)
            {
                Neu(false);
            }
        }


        protected override void Dispose(bool disposing)
        {
            // Releases the designer components when disposing, then hands over to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
