using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// ZephirVirtualListView, deren Zeilen die Maske bearbeitet: Einfg, Entf, F2 und das Aktivieren
	/// einer Zeile (VirtualItemActivateAktion) lösen ItemHinzufügen, ItemLöschen und
	/// ItemBearbeiten aus. Geschützt (Protected) wird nichts ausgelöst.
	/// </summary>
	public class EditableVirtualListView : ZephirVirtualListView
	{
		public event VirtualListViewEditEventHandler ItemHinzufügen;
		public event VirtualListViewEditEventHandler ItemBearbeiten;
		public event VirtualListViewEditEventHandler ItemLöschen;

		private VirtualItemActivateAktion aktion = VirtualItemActivateAktion.Bearbeiten;

		[DefaultValue(VirtualItemActivateAktion.Bearbeiten)]
		public VirtualItemActivateAktion VirtualItemActivateAktion
		{
			get { return aktion; }
			set { aktion = value; }
		}

		private VirtualListViewEditEventArgs Auswahl()
		{
			if (SelectedIndices.Count == 0)
				return null;
			int index = SelectedIndices[0];
			return new VirtualListViewEditEventArgs(index, Items2[index]);
		}

		protected override void OnItemActivate(EventArgs e)
		{
			base.OnItemActivate(e);
			if (aktion == VirtualItemActivateAktion.Bearbeiten && !Protected)
				Auslösen(ItemBearbeiten, Auswahl());
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (!Protected && e.Modifiers == Keys.None)
			{
				switch (e.KeyCode)
				{
					case Keys.Insert:
						Auslösen(ItemHinzufügen, new VirtualListViewEditEventArgs(-1, null));
						e.Handled = true;
						return;
					case Keys.Delete:
						Auslösen(ItemLöschen, Auswahl());
						e.Handled = true;
						return;
					case Keys.F2:
						Auslösen(ItemBearbeiten, Auswahl());
						e.Handled = true;
						return;
				}
			}
			base.OnKeyDown(e);
		}

		private void Auslösen(VirtualListViewEditEventHandler ereignis, VirtualListViewEditEventArgs e)
		{
			if (ereignis != null && e != null)
				ereignis(this, e);
		}
	}
}
