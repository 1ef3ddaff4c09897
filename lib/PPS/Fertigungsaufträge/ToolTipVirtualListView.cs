using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Adds to a row of a ToolTipVirtualListView what its own columns do not show (colour, marks) from the row's record.
	/// </summary>
	public delegate void QueryAdditionalDataHandler(ListViewItem lvi, DatabaseLibrary.DataRecordEx dr);
}

namespace PPS.Fertigungsaufträge
{
	/// <summary>
	/// The virtual result list of the production order search: when the mouse rests on a row, the owner
	/// gives that row's tool tip text (QueryTooltipText); null or empty shows none.
	/// </summary>
	public class ToolTipVirtualListView : FenvitoVirtualListView
	{
		public delegate void QueryTooltipTextHandler(ListViewItem lvi, out string text);

		public event QueryTooltipTextHandler QueryTooltipText;

		/// <summary>
		/// Called for each row built, with its record, beside QueryItem (in the order the handlers were added).
		/// </summary>
		public event QueryAdditionalDataHandler QueryAdditionalData
		{
			add { QueryItem += new QueryItemHandler(value); }
			remove { QueryItem -= new QueryItemHandler(value); }
		}

		private readonly ToolTip toolTip = new ToolTip();
		private ListViewItem toolTipItem;

		public int InitialDelay
		{
			get { return this.toolTip.InitialDelay; }
			set { this.toolTip.InitialDelay = value; }
		}

		public int ReshowDelay
		{
			get { return this.toolTip.ReshowDelay; }
			set { this.toolTip.ReshowDelay = value; }
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			ListViewItem item = this.GetItemAt(e.X, e.Y);
			if (item == this.toolTipItem)
				return;
			this.toolTipItem = item;
			string text = null;
			if (item != null && this.QueryTooltipText != null)
				this.QueryTooltipText(item, out text);
			this.toolTip.SetToolTip(this, text);
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{
			base.OnMouseLeave(e);
			this.toolTipItem = null;
			this.toolTip.SetToolTip(this, null);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this.toolTip.Dispose();
			base.Dispose(disposing);
		}
	}
}
