using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The tree view of the program's masks: while Protected, check boxes and labels cannot be changed.
	/// </summary>
	public class ZephirTreeView : TreeView, IProtectableControl
	{
		private bool isProtected = false;

		public ZephirTreeView()
		{
			this.HideSelection = false;
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected; }
			set { this.isProtected = value; }
		}

		protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
		{
			if (this.isProtected && e.Action != TreeViewAction.Unknown)
				e.Cancel = true;
			base.OnBeforeCheck(e);
		}

		protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
		{
			if (this.isProtected)
				e.CancelEdit = true;
			base.OnBeforeLabelEdit(e);
		}
	}
}
