/*
 * Colors list view rows, tests position types and builds a tree list view from a production order.
 * FillTreeListViewFromFertigungsauftrag clears the view, then
 * FillTreeListViewFromFertigungsauftragPosition builds one item per position recursively. Each
 * item keeps its position in Tag, its child positions are sorted first, and the delegate decides
 * whether the item is kept. Both hashtables are only passed on to the delegate.
 */
namespace PPS.PPSUtils
{
	using System;
	using System.Windows.Forms;

	using System.Collections;
	using PPS.Fertigungsaufträge;
	using WindowsControlLibrary.SpecialControls.TreeListView;
	using System.Drawing;
	using WindowsControlLibrary.Interfaces;
    using WindowsControlLibrary.SpecialControls.Einheiten;

    /// <summary>
    /// Utility-Klasse für das TreeListView
    /// </summary>
    public class PPSTreeListViewUtils
	{
		public static void SetTreeListViewItemColor(TreeListViewItem tlvi, Color color)
		{
			tlvi.BackColor = color;
			
			// Each subitem has its own background, so every subitem is colored as well as the item
			// itself.
			for (int a=0; a<tlvi.SubItems.Count; a++)
				tlvi.SubItems[a].BackColor = color;
		}

		public static void SetListViewItemColor(ListViewItem tlvi, Color color)
		{
			tlvi.BackColor = color;
			
			for (int a=0; a<tlvi.SubItems.Count; a++)
				tlvi.SubItems[a].BackColor = color;
		}
		
		public static bool IsPosition(FertigungsauftragPosition fap, FAPositionsTyp typ)
		{
			return fap.Typ == typ;
		}

		/// <summary>
		/// Returns true at the first matching type; an empty array gives false.
		/// </summary>
		public static bool IsPosition(FertigungsauftragPosition fap, FAPositionsTyp []typen)
		{
			foreach (FAPositionsTyp typ in typen)
				if (IsPosition(fap, typ))
					return true;
			
			return false;
		}

		/// <summary>
		/// Delegate-Typ für das Füllen einer TreeListView aus einem Fertigungsauftrag
		/// </summary>
		public delegate bool FillTreeListViewItem(TreeListViewItem tlvi, FertigungsauftragPosition fap, Hashtable ht_LagerInfo, Hashtable ht_DispoDaten);
		
		/// <summary>
		/// Füllt eine TreeListView aus einem Fertigungsauftrag
		/// </summary>
		/// <param name="tlv">Die TreeListView</param>
		/// <param name="auftrag">Der Fertigungsauftrag</param>
		/// <param name="delegateFillItem">Ein Delegate-Objekt, das für jedes gefüllte Item aufgerufen wird, sodass diese spezifisches Füllen des Items durchführen kann</param>
        static public void FillTreeListViewFromFertigungsauftrag(TreeListView tlv, Fertigungsauftrag auftrag, Hashtable ht_LagerInfo, Hashtable ht_DispoDaten, FillTreeListViewItem delegateFillItem)
		{
			// Clearing first means the view ends up holding at most the one root item.
			tlv.Empty();

			TreeListViewItem tlvi = FillTreeListViewFromFertigungsauftragPosition(tlv, auftrag.HauptPosition, ht_LagerInfo, ht_DispoDaten, delegateFillItem);
			// Null when HauptPosition is null or the delegate rejects the root item; the view then
			// stays empty.
			if (tlvi != null)
				tlv.Items.Add(tlvi);
		}

		/// <summary>
		/// Füllt eine TreeListView aus einer FertigungsauftragsPosition
		/// </summary>
        static public TreeListViewItem FillTreeListViewFromFertigungsauftragPosition(TreeListView tlv, FertigungsauftragPosition fap, Hashtable ht_LagerInfo, Hashtable ht_DispoDaten, FillTreeListViewItem delegateFillItem)
		{
			if (fap == null)
				return null;

			// One empty text slot per column, so the delegate can fill cells by column index.
			TreeListViewItem tlvi = new TreeListViewItem(new string [tlv.Columns.Count], false);
			tlvi.Tag = fap;

			// Sorts the position's own list in place, so the new order also stays in the model.
			fap.UnterPositionen.Sort(new PPS.Fertigungsaufträge.FertigungsauftragPositionComparer());
			foreach (FertigungsauftragPosition ufap in fap.UnterPositionen)
			{
                TreeListViewItem tlu = FillTreeListViewFromFertigungsauftragPosition(tlv, ufap, ht_LagerInfo, ht_DispoDaten, delegateFillItem);
				if (tlu != null)
					tlvi.Items.Add(tlu);
			}

            // Runs after the children are attached, so the delegate sees the whole subtree; false
            // drops this item with all its children, and a null delegate keeps every item.
            if (delegateFillItem != null && !delegateFillItem(tlvi, fap, ht_LagerInfo, ht_DispoDaten))
				return null;

			return tlvi;

		}

	}

}
