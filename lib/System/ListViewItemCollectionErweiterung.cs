using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace System
{
	/// <summary>
	/// Faster filling of long lists: AddOptimiert only collects the rows, ShowAddedListViewItems adds the
	/// collected rows to the list in one step (one AddRange instead of a redraw per row). Rows added with
	/// AddOptimiert are not in the list (nor in its Count) until ShowAddedListViewItems is called.
	/// </summary>
	public static class ListViewItemCollectionErweiterung
	{
		private static readonly ConditionalWeakTable<ListView.ListViewItemCollection, List<ListViewItem>> gesammelt =
			new ConditionalWeakTable<ListView.ListViewItemCollection, List<ListViewItem>>();

		public static void AddOptimiert(this ListView.ListViewItemCollection Items, ListViewItem Item)
		{
			gesammelt.GetOrCreateValue(Items).Add(Item);
		}

		public static void ShowAddedListViewItems(this ListView.ListViewItemCollection Items)
		{
			List<ListViewItem> zeilen;
			if (!gesammelt.TryGetValue(Items, out zeilen) || zeilen.Count == 0)
				return;
			ListViewItem[] neu = zeilen.ToArray();
			zeilen.Clear();
			Items.AddRange(neu);
		}

		/// <summary>Removes every row, also those collected by AddOptimiert and not shown yet.</summary>
		public static void ClearALL(this ListView.ListViewItemCollection Items)
		{
			List<ListViewItem> zeilen;
			if (gesammelt.TryGetValue(Items, out zeilen))
				zeilen.Clear();
			Items.Clear();
		}

		/// <summary>Deselects every row.</summary>
		public static void ClearALL(this ListView.SelectedListViewItemCollection Items)
		{
			Items.Clear();
		}
	}
}
