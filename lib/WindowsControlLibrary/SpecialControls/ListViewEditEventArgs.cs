using System;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Daten der Ereignisse ItemHinzufügen, ItemBearbeiten und ItemLöschen einer EditableListView:
	/// die betroffene Zeile (beim Hinzufügen die Neu-Zeile oder null).
	/// </summary>
	public class ListViewEditEventArgs : EventArgs
	{
		private ListViewItem item;
		private bool fertig;

		public ListViewEditEventArgs()
		{
		}

		public ListViewEditEventArgs(ListViewItem item)
		{
			this.item = item;
		}

		/// <summary>
		/// Die betroffene Zeile.
		/// </summary>
		public ListViewItem Item
		{
			get { return item; }
			set { item = value; }
		}

		/// <summary>
		/// Ein Objekt, das der Auslöser mitgibt (z.B. die Staffel, deren Kopie die Zeile übernimmt); sonst null.
		/// </summary>
		public object Tag { get; set; }

		/// <summary>
		/// Der Empfänger setzt true, wenn er die Aktion erledigt hat.
		/// </summary>
		public bool Fertig
		{
			get { return fertig; }
			set { fertig = value; }
		}
	}
}
