using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls.ListViewControl
{
	/// <summary>
	/// Item tool tips: when the mouse comes onto another item the list asks its owner (RequestToolTip) for the
	/// text, and the handler shows it with RequestToolTipEventArgs.SetToolTip.
	/// </summary>
	public partial class ZephirListView
	{
		private ListViewItem tooltipItem;
		private string tooltipText;

		public event RequestToolTipEventHandler RequestToolTip;

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (this.RequestToolTip == null)
				return;
			ListViewItem item = this.GetItemAt(e.X, e.Y);
			if (item == this.tooltipItem)
				return;
			this.tooltipItem = item;
			RequestToolTipEventArgs re = new RequestToolTipEventArgs(item);
			re.Oldtext = this.tooltipText;
			if (item == null)
				re.SetToolTip(null);
			else
				this.RequestToolTip(this, re);
			this.tooltipText = re.Oldtext;
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{
			base.OnMouseLeave(e);
			if (this.tooltipItem != null && this.RequestToolTip != null)
			{
				RequestToolTipEventArgs re = new RequestToolTipEventArgs(this.tooltipItem);
				re.Oldtext = this.tooltipText;
				re.SetToolTip(null);
				this.tooltipText = null;
			}
			this.tooltipItem = null;
		}
	}
}
