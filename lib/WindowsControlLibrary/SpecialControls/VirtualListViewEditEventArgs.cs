using System;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Was eine EditableVirtualListView beim Aktivieren einer Zeile tut.
	/// </summary>
	public enum VirtualItemActivateAktion
	{
		Keine = 0,
		Bearbeiten = 1,
	}

	/// <summary>
	/// Daten der Ereignisse ItemHinzufügen, ItemBearbeiten und ItemLöschen einer
	/// EditableVirtualListView: die Nummer der Zeile (-1 beim Hinzufügen) und die Zeile.
	/// </summary>
	public class VirtualListViewEditEventArgs : EventArgs
	{
		private readonly int index;
		private readonly ListViewItem item;

		public VirtualListViewEditEventArgs(int index, ListViewItem item)
		{
			this.index = index;
			this.item = item;
		}

		public int Index
		{
			get { return index; }
		}

		public ListViewItem Item
		{
			get { return item; }
		}
	}

	public delegate void VirtualListViewEditEventHandler(object sender, VirtualListViewEditEventArgs e);
}
