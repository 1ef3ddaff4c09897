using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Baumliste der PPS-Masken (Technologien, Kalkulation, Fertigungsaufträge): Doppelklick und
	/// Eingabetaste klappen eine Zeile mit Unterzeilen auf oder zu.
	/// </summary>
	public class PPSComponentTreeView : TreeListView.TreeListView
	{
		private bool expandAndCollapseOnDoubleClickAndEnter = true;

		/// <summary>
		/// Doppelklick und Eingabetaste klappen die Zeile auf oder zu.
		/// </summary>
		[DefaultValue(true)]
		public bool ExpandAndCollapseOnDoubleClickAndEnter
		{
			get { return expandAndCollapseOnDoubleClickAndEnter; }
			set { expandAndCollapseOnDoubleClickAndEnter = value; }
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (expandAndCollapseOnDoubleClickAndEnter && e.KeyCode == Keys.Enter && e.Modifiers == Keys.None)
			{
				TreeListViewItem item = FocusedItem;
				if (item != null && item.Items.Count > 0)
				{
					item.Toggle();
					e.Handled = true;
					return;
				}
			}
			base.OnKeyDown(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if (expandAndCollapseOnDoubleClickAndEnter && !CollapseOnDblClick)
			{
				TreeListViewItem item = FocusedItem;
				if (item != null && item.Items.Count > 0)
					item.Toggle();
			}
			base.OnDoubleClick(e);
		}
	}
}
