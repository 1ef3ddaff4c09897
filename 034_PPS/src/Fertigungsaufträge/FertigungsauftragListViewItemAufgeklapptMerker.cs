/*
 * Remembers which rows of a FertigungsauftragListView tree are expanded and later re-applies that
 * state. Rows are matched by the ID of the FertigungsauftragPosition in their Tag, not by row
 * object. The public constructor builds a root snapshot whose children mirror the top-level rows,
 * and it descends only into expanded rows. The public Aufklappen collapses the current rows, then
 * re-expands each row whose remembered counterpart was expanded, walking the snapshot level by
 * level.
 */
using System.Collections.Generic;


namespace PPS.Fertigungsaufträge
{
    class FertigungsauftragListViewItemAufgeklapptMerker
    {
        /// <summary>
        /// ID of the FertigungsauftragPosition in the row's Tag; it stays 0 for the root and for
        /// rows whose Tag is not a position, so all such rows share the key 0.
        /// </summary>
        int datensatzID;
        bool aufgeklappt;
        List<FertigungsauftragListViewItemAufgeklapptMerker> items = new List<FertigungsauftragListViewItemAufgeklapptMerker>();

        /// <summary>
        /// The root snapshot is marked expanded with ID 0, so it acts as an always-open container
        /// for the top-level rows.
        /// </summary>
        public FertigungsauftragListViewItemAufgeklapptMerker(FertigungsauftragListView tlv)
        {
            aufgeklappt = true;
            datensatzID = 0;
            foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi in tlv.Items)
            {
                items.Add(new FertigungsauftragListViewItemAufgeklapptMerker(tlvi));
            }
        }

        private FertigungsauftragListViewItemAufgeklapptMerker(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi)
        {
            aufgeklappt = tlvi.IsExpanded;
            if (tlvi.Tag != null && tlvi.Tag is FertigungsauftragPosition)
            {
                datensatzID = ((FertigungsauftragPosition)tlvi.Tag).ID;
            }
            // A collapsed row records no children, so on restore its subtree stays collapsed
            // without needing entries of its own.
            if (aufgeklappt)
            {
                foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi2 in tlvi.Items)
                {
                    items.Add(new FertigungsauftragListViewItemAufgeklapptMerker(tlvi2));
                }
            }
        }

        public void Aufklappen(FertigungsauftragListView tlv)
        {
            foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi in tlv.Items)
            {
                // Collapsing first clears any expansion the current rows already have, so only
                // remembered expansions survive; the nested Aufklappen relies on this and never
                // collapses anything.
                tlvi.CollapseAll();
                if (tlvi.Tag != null && tlvi.Tag is FertigungsauftragPosition)
                {
                    int ID = ((FertigungsauftragPosition)tlvi.Tag).ID;
                    foreach (FertigungsauftragListViewItemAufgeklapptMerker check in items)
                    {
                        // Only the first remembered entry with this ID is used: if two old rows
                        // had ID 7, one expanded and one collapsed, whichever came first decides.
                        // Rows with no match stay collapsed.
                        if (check.datensatzID == ID)
                        {
                            if (check.aufgeklappt)
                            {
                                if (!tlvi.IsExpanded)
                                {
                                    tlvi.Expand();
                                }
                                // Recurses with the matched entry's children against this row's
                                // children.
                                check.Aufklappen(tlvi);
                            }
                            break;
                        }
                    }
                }
            }
        }

        private void Aufklappen(WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem parent)
        {
            foreach (WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem tlvi in parent.Items)
            {
                if (tlvi.Tag != null && tlvi.Tag is FertigungsauftragPosition)
                {
                    int ID = ((FertigungsauftragPosition)tlvi.Tag).ID;
                    foreach (FertigungsauftragListViewItemAufgeklapptMerker check in items)
                    {
                        if (check.datensatzID == ID)
                        {
                            if (check.aufgeklappt)
                            {
                                // No IsExpanded check here, because the CollapseAll in the public
                                // Aufklappen has already collapsed every descendant.
                                tlvi.Expand();
                                check.Aufklappen(tlvi);
                            }
                            break;
                        }
                    }
                }
            }
        }
    }
}
