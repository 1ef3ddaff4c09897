using System.Collections;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls.ListViewControl
{
	/// <summary>
	/// The items of a list view, whether all of them (ListView.Items), the selected ones
	/// (SelectedItems) or the checked ones (CheckedItems): one type for code that works on
	/// either. It reads through to the list view's own collection, so it follows its changes.
	/// </summary>
	public class ListViewItemsBase : IEnumerable
	{
		private readonly IList items;

		public ListViewItemsBase(IList items)
		{
			this.items = items ?? new ArrayList();
		}

		/// <summary>
		/// Number of items.
		/// </summary>
		public int Count
		{
			get { return this.items.Count; }
		}

		/// <summary>
		/// Item at the given position.
		/// </summary>
		public ListViewItem this[int index]
		{
			get { return (ListViewItem)this.items[index]; }
		}

		public bool Contains(ListViewItem item)
		{
			return this.items.Contains(item);
		}

		public int IndexOf(ListViewItem item)
		{
			return this.items.IndexOf(item);
		}

		public IEnumerator GetEnumerator()
		{
			return this.items.GetEnumerator();
		}

		public static implicit operator ListViewItemsBase(ListView.ListViewItemCollection items)
		{
			return items == null ? null : new ListViewItemsBase(items);
		}

		public static implicit operator ListViewItemsBase(ListView.SelectedListViewItemCollection items)
		{
			return items == null ? null : new ListViewItemsBase(items);
		}

		public static implicit operator ListViewItemsBase(ListView.CheckedListViewItemCollection items)
		{
			return items == null ? null : new ListViewItemsBase(items);
		}
	}
}
