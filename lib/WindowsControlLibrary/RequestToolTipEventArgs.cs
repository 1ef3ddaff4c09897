using System;
using System.Windows.Forms;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Eine Liste fragt den Tooltip für die Zeile "Item" an; der Handler zeigt ihn mit
	/// SetToolTip(text) an (null blendet ihn aus). "Oldtext" ist der zuletzt gezeigte Text: ist
	/// der neue gleich, bleibt der Tooltip stehen, statt neu aufzuklappen.
	/// </summary>
	public class RequestToolTipEventArgs : EventArgs
	{
		private static ToolTip toolTip;

		private readonly ListViewItem item;
		private string oldtext;
		private int autoPopDelay = 5000;

		public RequestToolTipEventArgs(ListViewItem item)
		{
			this.item = item;
		}

		public ListViewItem Item
		{
			get { return item; }
		}

		public string Oldtext
		{
			get { return oldtext; }
			set { oldtext = value; }
		}

		/// <summary>
		/// Wie lange der Tooltip stehen bleibt (ms).
		/// </summary>
		public int AutoPopDelay
		{
			get { return autoPopDelay; }
			set { autoPopDelay = value; }
		}

		/// <summary>
		/// Zeigt "text" als Tooltip der Liste an; null oder "" blendet ihn aus.
		/// </summary>
		public void SetToolTip(string text)
		{
			ListView liste = item == null ? null : item.ListView;
			if (text == oldtext && !string.IsNullOrEmpty(text))
				return;
			if (toolTip == null)
				toolTip = new ToolTip();
			if (liste == null)
			{
				if (string.IsNullOrEmpty(text))
					toolTip.RemoveAll();
				oldtext = text;
				return;
			}
			toolTip.AutoPopDelay = autoPopDelay;
			if (string.IsNullOrEmpty(text))
				toolTip.SetToolTip(liste, null);
			else
				toolTip.SetToolTip(liste, text);
			oldtext = text;
		}
	}
}
