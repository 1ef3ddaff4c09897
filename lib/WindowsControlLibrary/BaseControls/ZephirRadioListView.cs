using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// A list whose items carry a check box that works like a radio button: checking one item unchecks the
	/// others, so at most one item is marked (GetMarkedItem).
	/// </summary>
	public class ZephirRadioListView : ZephirListView
	{
		private bool umschalten = false;

		public ZephirRadioListView()
		{
			this.CheckBoxes = true;
			this.MultiSelect = false;
		}

		/// <summary>
		/// The marked (checked) item, or null.
		/// </summary>
		public ListViewItem GetMarkedItem()
		{
			foreach (ListViewItem item in this.Items)
				if (item.Checked)
					return item;
			return null;
		}

		/// <summary>
		/// Marks the given item alone (null: none).
		/// </summary>
		public void SetMarkedItem(ListViewItem Item)
		{
			this.umschalten = true;
			try
			{
				foreach (ListViewItem item in this.Items)
					item.Checked = item == Item;
			}
			finally
			{
				this.umschalten = false;
			}
		}

		protected override void OnItemChecked(ItemCheckedEventArgs e)
		{
			if (!this.umschalten && e.Item.Checked)
			{
				this.umschalten = true;
				try
				{
					foreach (ListViewItem item in this.Items)
						if (item != e.Item && item.Checked)
							item.Checked = false;
				}
				finally
				{
					this.umschalten = false;
				}
			}
			base.OnItemChecked(e);
		}

		/// <summary>
		/// Selecting an item with the keys or the mouse also marks it.
		/// </summary>
		protected override void OnSelectedIndexChanged(System.EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (!this.Protected && this.SelectedItems.Count == 1 && !this.SelectedItems[0].Checked)
				this.SetMarkedItem(this.SelectedItems[0]);
		}
	}
}
