using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Bearbeitbare Baumliste der PPS-Masken (Technologie, Ressourcen): wie EditableTreeListView;
	/// eine Zeile mit Unterzeilen wird mit Doppelklick auf- und zugeklappt statt bearbeitet.
	/// </summary>
	public class EditablePPSComponentTreeView : EditableTreeListView
	{
		private bool expandAndCollapseOnDoubleClickAndEnter;

		/// <summary>
		/// Doppelklick und Eingabetaste klappen Zeilen mit Unterzeilen auf oder zu, statt sie zu
		/// bearbeiten.
		/// </summary>
		[DefaultValue(false)]
		public bool ExpandAndCollapseOnDoubleClickAndEnter
		{
			get { return expandAndCollapseOnDoubleClickAndEnter; }
			set { expandAndCollapseOnDoubleClickAndEnter = value; }
		}

		protected override void OnItemActivate(EventArgs e)
		{
			if (expandAndCollapseOnDoubleClickAndEnter)
			{
				TreeListViewItem item = FocusedItem;
				if (item != null && item.Items.Count > 0)
				{
					item.Toggle();
					return;
				}
			}
			base.OnItemActivate(e);
		}
	}
}
