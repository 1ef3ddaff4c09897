/*
 * Reorders the rows of the bill-of-materials list view, by drag and drop or one step up or down.
 * Each move is passed to stklst through Move_n_Reorder, and then every row is renumbered from the
 * data table's positions. A row whose ST1 tag has scn Nr belongs to the row above it. A Next row
 * takes its following row along when dragged. The file also recalculates against the chosen price
 * list, opens the change-history dialogs and disposes the designer components.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LibraryStuecklisteneditor.ReportControl;
using Microsoft.Office.Interop.Word;
using StücklistenModul.Classen;
using WindowsControlLibrary;
using WindowsControlLibrary.Änderungsverfolgung;
using Font = System.Drawing.Font;

namespace StücklistenModul;

/// <summary>
///     Zusammenfassung für Edit_Form.
/// </summary>
public partial class Edit_Form : ZephirBaseForm, ICloseNotification
{
    /// <summary>
    /// Clears the selection and saves first if the list is new. The recalculation and its history
    /// entry, which names the price list, run only if saving succeeded.
    /// </summary>
    private void miPLneu_rechnen_Click(object? sender, EventArgs e)
    {
        if (stücklisteEditLV.SelectedItems.Count > 0) stücklisteEditLV.SelectedItems[0].Selected = false;
        var bOk = true;
        if (isnew) bOk = Speichern();
        if (bOk)
        {
            bNachPLrechnen = true;
            NeuBerechnen(true);
            stklst.History.LogUpdate("Nach PL '" + zcbPreisliste.Text + "' neu berechnet, Stückliste", true);
        }
    }

    private void stücklisteEditLV_ItemDrag(object? sender, ItemDragEventArgs e)
    {
        // The drag carries the ListViewItem itself, which DragDrop reads back by its type.
        stücklisteEditLV.DoDragDrop(e.Item!, DragDropEffects.Move);
    }

    private void stücklisteEditLV_DragOver(object? sender, DragEventArgs e)
    {
        // Any position is accepted as a move target, and MoveItem decides what actually happens.
        e.Effect = DragDropEffects.Move;
    }

    private void stücklisteEditLV_DragDrop(object? sender, DragEventArgs e)
    {
        // Drop coordinates arrive in screen space. GetItemAt returns null for a drop below the
        // last row, and MoveItem treats that as appending at the end.
        var p1 = stücklisteEditLV.PointToClient(new Point(e.X, e.Y));
        var dst = stücklisteEditLV.GetItemAt(p1.X, p1.Y);
        var src = (ListViewItem)e.Data!.GetData(typeof(ListViewItem))!;
        MoveItem(src, dst!);
    }

    private void MoveItem(ListViewItem srcItem, ListViewItem dstItem)
    {
        if (srcItem.Tag is not ST1 stu1) return;
        // A Nr row does not move on its own, so the drag is redirected to the row above it.
        if (stu1.scn == SCNr.Nr)
        {
            srcItem = stücklisteEditLV.Items[srcItem.Index - 1];
            if (srcItem.Tag is not ST1 srcStu11) return; 
            stu1 = srcStu11;
        }

        // Dropping onto a Nr row likewise targets the row above it.
        if (dstItem?.Tag is ST1 nrCheckstu && nrCheckstu.scn == SCNr.Nr)
        {
            dstItem = stücklisteEditLV.Items[dstItem.Index - 1];
        }

        var isNext = stu1.scn == SCNr.Next;

        if (!ReferenceEquals(srcItem, dstItem))
        {
            // The row text holds the position number, so soll is the source's number and ist the
            // target's. A drop on empty space targets RowCount.
            var soll = Convert.ToInt32(srcItem.Text);
            int ist;
            if (dstItem == null)
            {
                ist = stklst.DataTable.RowCount;
            }
            else
            {
                ist = Convert.ToInt32(dstItem.Text);
            }

            Trace.WriteLine("Ins=" + ist + " Dst=" + soll, "StüLi Drop");
            if (soll != ist)
            {
                bUpdate = true;
                var iLvIndex1 = srcItem.Index;
                int iLvIndex2;
                if (dstItem != null)
                {
                    iLvIndex2 = dstItem.Index;
                    // When moving down, inserting at dstItem's index lands after it, because
                    // removing srcItem shifts it up by one. A Next target adds one more so the row
                    // also clears its companion. Example: with A, B, C(Next), C' and A dropped on
                    // C, the index becomes 3. After A is removed, B, C, C' receive A at index 3,
                    // at the end.
                    if (iLvIndex1 < iLvIndex2 && dstItem.Tag is ST1 stu2 && stu2.scn == SCNr.Next ) iLvIndex2++;
                }
                else
                {
                    iLvIndex2 = int.MaxValue;
                }

                ListViewItem? srcItem2 = null;

                stücklisteEditLV.Items.Remove(srcItem);
                if (isNext)
                {
                    // Once srcItem is gone its companion slides into iLvIndex1, so it is removed
                    // too, and a downward target index drops by one.
                    srcItem2 = stücklisteEditLV.Items[iLvIndex1];
                    stücklisteEditLV.Items.Remove(srcItem2);
                    if (iLvIndex1 < iLvIndex2) iLvIndex2--;

                }

                if (dstItem != null)
                {
                    // Inserting the companion first and then srcItem at the same index keeps
                    // srcItem directly above it.
                    if (srcItem2 != null) stücklisteEditLV.Items.Insert(iLvIndex2, srcItem2);
                    stücklisteEditLV.Items.Insert(iLvIndex2, srcItem);
                }
                else
                {
                    stücklisteEditLV.Items.Add(srcItem);
                    if (srcItem2 != null) stücklisteEditLV.Items.Add(srcItem2);
                }

                bUpdate = false;
                stücklisteEditLV.EndUpdate();
                // The data table is reordered separately from the view, using the old and new
                // position numbers.
                stklst.Move_n_Reorder(soll, ist);
                stücklisteEditLV.BeginUpdate();

                // Each non-Nr row gets the Position of its record, found by moving the table
                // cursor to it. This keeps the shown numbers in step with the reordered table.
                for (var i = 0; i < stücklisteEditLV.Items.Count; i++)
                {
                    if (stücklisteEditLV.Items[i].Tag is not ST1 sti) continue;
                    if (sti.scn != SCNr.Nr)
                    {
                        stklst.DataTable.MoveTo(sti.cursor);
                        var pos = stklst.Current!.Position;
                        stücklisteEditLV.Items[i].Text = pos.ToString();
                    }
                }
                stücklisteEditLV.EndUpdate();
                DatensatzWurdeVerändert();
            }
        }
    }

    /// <param name="bMove"> true wenn nach oben, false wenn von oben nach unten</param>
    public void MoveItem(bool bMove, object? sender, EventArgs e)
    {
        // A row must be selected. The first row cannot move up and the last cannot move down, so
        // those calls return unchanged.
        var idxLvSelectedItem = stücklisteEditLV.SelectedItems[0].Index;
        if ((bMove && idxLvSelectedItem <= 0) || (!bMove && idxLvSelectedItem >= stücklisteEditLV.Items.Count - 1)) return;

        var lvSelection = stücklisteEditLV.SelectedItems[0];
        var lvSelectedText = Convert.ToInt32(lvSelection.Text);
        stücklisteEditLV.Items.Remove(lvSelection);


        if (bMove)
        {
            idxLvSelectedItem--;
            stücklisteEditLV.Items.Insert(idxLvSelectedItem, lvSelection);
            // The target number comes from the row just passed. Example: with rows 1, 2, 3 and 3
            // moving up, it is reinserted at index 1, index 2 then shows 2, and Move_n_Reorder(3,
            // 2) runs.
            idxLvSelectedItem = Convert.ToInt32(stücklisteEditLV.Items[idxLvSelectedItem + 1].Text);
        }
        else//move down
        {
            idxLvSelectedItem++;
            stücklisteEditLV.Items.Insert(idxLvSelectedItem, lvSelection);
            idxLvSelectedItem = Convert.ToInt32(stücklisteEditLV.Items[idxLvSelectedItem - 1].Text);
        }

        stklst.Move_n_Reorder(lvSelectedText, idxLvSelectedItem);

        stücklisteEditLV.BeginUpdate();
        for (var i = 0; i < stücklisteEditLV.Items.Count; i++)
        {
            if (stücklisteEditLV.Items[i].Tag is not ST1 sti) continue;
            if (sti.scn != SCNr.Nr)
            {
                stklst.DataTable.MoveTo(sti.cursor);
                var lv2Selpos = stklst.Current!.Position;
                stücklisteEditLV.Items[i].Text = lv2Selpos.ToString();
            }
        }

        stücklisteEditLV.EndUpdate();
        DatensatzWurdeVerändert();
    }

    protected override void ÄnderungsHistorie()
    {
        using HistoryAnzeigeDialog his = new(stklst.History);
        // Shows the change history of this list modally.
        his.ShowDialog();
    }

    protected override void ÄnderungsÜbersicht()
    {
        using ÄnderungsübersichtFormular dlg = new(HistoryModul.Stückliste);
        // Opens the change overview for the Stückliste module, owned by this form.
        dlg.ShowDialog(this);
    }

    protected override void Dispose(bool disposing)
    {
        // Designer components are released only on explicit disposal, before the base form cleans
        // up.
        if (disposing && components != null) components.Dispose();
        base.Dispose(disposing);
    }
}
