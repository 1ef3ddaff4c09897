using System.ComponentModel;

namespace WindowsControlLibrary.SpecialControls.TreeListView
{
	/// <summary>
	/// Was mit einer Zeile einer TreeListView geschieht.
	/// </summary>
	public enum TreeListViewAction
	{
		Unknown,
		Expand,
		Collapse,
	}

	/// <summary>
	/// Vor dem Auf- oder Zuklappen einer Zeile; Cancel verhindert es.
	/// </summary>
	public class TreeListViewCancelEventArgs : CancelEventArgs
	{
		private readonly TreeListViewItem item;
		private readonly TreeListViewAction action;

		public TreeListViewCancelEventArgs(TreeListViewItem item, TreeListViewAction action)
		{
			this.item = item;
			this.action = action;
		}

		public TreeListViewItem Item
		{
			get { return item; }
		}

		public TreeListViewAction Action
		{
			get { return action; }
		}
	}

	public delegate void TreeListViewCancelEventHandler(object sender, TreeListViewCancelEventArgs e);

	/// <summary>
	/// Nach dem Auf- oder Zuklappen einer Zeile.
	/// </summary>
	public class TreeListViewEventArgs : System.EventArgs
	{
		private readonly TreeListViewItem item;
		private readonly TreeListViewAction action;

		public TreeListViewEventArgs(TreeListViewItem item, TreeListViewAction action)
		{
			this.item = item;
			this.action = action;
		}

		public TreeListViewItem Item
		{
			get { return item; }
		}

		public TreeListViewAction Action
		{
			get { return action; }
		}
	}

	public delegate void TreeListViewEventHandler(object sender, TreeListViewEventArgs e);
}
