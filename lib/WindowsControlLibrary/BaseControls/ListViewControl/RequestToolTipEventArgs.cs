using System;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls.ListViewControl
{
	/// <summary>
	/// Asks the owner of a list view for the tool tip of the item under the mouse; the handler answers
	/// with SetToolTip (null: no tool tip).
	/// </summary>
	public class RequestToolTipEventArgs : EventArgs
	{
		private readonly ListViewItem item;
		private string toolTip = null;

		public RequestToolTipEventArgs(ListViewItem Item)
		{
			this.item = Item;
		}

		public ListViewItem Item
		{
			get { return this.item; }
		}

		public string ToolTip
		{
			get { return this.toolTip; }
		}

		public void SetToolTip(string Text)
		{
			this.toolTip = Text;
		}
	}
}
