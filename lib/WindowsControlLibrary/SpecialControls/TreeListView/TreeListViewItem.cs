using System;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls.TreeListView
{
	/// <summary>
	/// Eine Zeile einer TreeListView mit Unterzeilen (Items), die sich auf- und zuklappen lassen.
	/// In der Liste angezeigt wird sie, solange alle übergeordneten Zeilen aufgeklappt sind.
	/// </summary>
	public class TreeListViewItem : ListViewItem
	{
		private readonly TreeListViewItemCollection items;
		private TreeListViewItemCollection eltern;
		private bool aufgeklappt;

		public TreeListViewItem()
		{
			items = new TreeListViewItemCollection(this);
		}

		public TreeListViewItem(string text)
			: base(text)
		{
			items = new TreeListViewItemCollection(this);
		}

		public TreeListViewItem(string text, int imageIndex)
			: base(text, imageIndex)
		{
			items = new TreeListViewItemCollection(this);
		}

		public TreeListViewItem(string[] spalten)
			: base(spalten)
		{
			items = new TreeListViewItemCollection(this);
		}

		/// <summary>
		/// Zeile mit den Spaltentexten; aufgeklappt: ob die Unterzeilen gleich sichtbar sind.
		/// </summary>
		public TreeListViewItem(string[] spalten, bool aufgeklappt)
			: base(spalten)
		{
			items = new TreeListViewItemCollection(this);
			this.aufgeklappt = aufgeklappt;
		}

		public TreeListViewItem(string[] spalten, int imageIndex)
			: base(spalten, imageIndex)
		{
			items = new TreeListViewItemCollection(this);
		}

		/// <summary>
		/// Die Unterzeilen.
		/// </summary>
		public TreeListViewItemCollection Items
		{
			get { return items; }
		}

		internal TreeListViewItemCollection Eltern
		{
			get { return eltern; }
			set { eltern = value; }
		}

		/// <summary>
		/// Die übergeordnete Zeile (null für eine oberste Zeile).
		/// </summary>
		public TreeListViewItem Parent
		{
			get { return eltern != null ? eltern.Parent : null; }
		}

		/// <summary>
		/// Die Liste, in der die Zeile steht (auch wenn sie gerade zugeklappt ist).
		/// </summary>
		public TreeListView TreeListView
		{
			get { return eltern != null ? eltern.TreeListView : null; }
		}

		/// <summary>
		/// Die Liste, in der die Zeile steht (wie TreeListView).
		/// </summary>
		public TreeListView ItemListView
		{
			get { return TreeListView; }
		}

		/// <summary>
		/// Färbt die ganze Zeile (alle Spalten) mit der Hintergrundfarbe.
		/// </summary>
		public void SetListViewItemColor(System.Drawing.Color farbe)
		{
			BackColor = farbe;
			foreach (ListViewSubItem sub in SubItems)
				sub.BackColor = farbe;
		}

		/// <summary>Die Positionsnummer der Zeile (PPS-Bäume: die Nummer des Arbeitsgangs in seiner Ebene).</summary>
		public string PositionsNummer { get; set; }

		/// <summary>Die ganze Position der Zeile mit denen der Oberzeilen (z.B. "20-10").</summary>
		public string PositionsString { get; set; }

		/// <summary>
		/// Die Tiefe: 0 für oberste Zeilen.
		/// </summary>
		public int Level
		{
			get
			{
				int level = 0;
				for (TreeListViewItem p = Parent; p != null; p = p.Parent)
					level++;
				return level;
			}
		}

		public int ChildrenCount
		{
			get { return items.Count; }
		}

		public bool IsExpanded
		{
			get { return aufgeklappt; }
		}

		/// <summary>
		/// Ob die Zeile angezeigt wird (alle übergeordneten Zeilen aufgeklappt).
		/// </summary>
		public bool Visible
		{
			get
			{
				if (TreeListView == null)
					return false;
				for (TreeListViewItem p = Parent; p != null; p = p.Parent)
					if (!p.aufgeklappt)
						return false;
				return true;
			}
		}

		/// <summary>
		/// Die Stelle der Zeile unter ihren Geschwistern.
		/// </summary>
		public int IndexInParent
		{
			get { return eltern != null ? eltern.IndexOf(this) : -1; }
		}

		/// <summary>
		/// Die nächste angezeigte Zeile darunter (null am Ende).
		/// </summary>
		public TreeListViewItem NextVisibleItem
		{
			get
			{
				if (ListView == null || Index < 0 || Index + 1 >= ListView.Items.Count)
					return null;
				return ListView.Items[Index + 1] as TreeListViewItem;
			}
		}

		/// <summary>
		/// Die angezeigte Zeile darüber (null am Anfang).
		/// </summary>
		public TreeListViewItem PrevVisibleItem
		{
			get
			{
				if (ListView == null || Index <= 0)
					return null;
				return ListView.Items[Index - 1] as TreeListViewItem;
			}
		}

		/// <summary>
		/// Die Stelle der letzten angezeigten Unterzeile in der Liste (die eigene, wenn keine).
		/// </summary>
		public int LastChildIndexInListView
		{
			get
			{
				TreeListViewItem letzte = this;
				while (letzte.aufgeklappt && letzte.items.Count > 0)
					letzte = letzte.items[letzte.items.Count - 1];
				return letzte.ListView != null ? letzte.Index : Index;
			}
		}

		public void Expand()
		{
			SetzeAufgeklappt(true);
		}

		public void Collapse()
		{
			SetzeAufgeklappt(false);
		}

		/// <summary>
		/// Klappt die Zeile und ihre Unterzeilen bis über die Ebene "level" auf (deren Zeilen werden sichtbar),
		/// Zeilen ab dieser Ebene zu.
		/// </summary>
		public void ExpandAllTillLevel(int level)
		{
			if (Level >= level)
			{
				Collapse();
				return;
			}
			SetzeAufgeklappt(true);
			foreach (TreeListViewItem item in items)
				item.ExpandAllTillLevel(level);
		}

		public void ExpandAll()
		{
			TreeListView tlv = TreeListView;
			if (tlv != null)
				tlv.BeginUpdate();
			try
			{
				SetzeAufgeklappt(true);
				foreach (TreeListViewItem item in items)
					item.ExpandAll();
			}
			finally
			{
				if (tlv != null)
					tlv.EndUpdate();
			}
		}

		public void CollapseAll()
		{
			TreeListView tlv = TreeListView;
			if (tlv != null)
				tlv.BeginUpdate();
			try
			{
				foreach (TreeListViewItem item in items)
					item.CollapseAll();
				SetzeAufgeklappt(false);
			}
			finally
			{
				if (tlv != null)
					tlv.EndUpdate();
			}
		}

		public void Toggle()
		{
			SetzeAufgeklappt(!aufgeklappt);
		}

		private void SetzeAufgeklappt(bool wert)
		{
			if (aufgeklappt == wert)
				return;
			TreeListView tlv = TreeListView;
			TreeListViewAction aktion = wert ? TreeListViewAction.Expand : TreeListViewAction.Collapse;
			if (tlv != null && !tlv.VorKlappen(this, aktion))
				return;
			aufgeklappt = wert;
			if (tlv != null)
			{
				tlv.AnzeigeErneuern();
				tlv.NachKlappen(this, aktion);
			}
		}

		/// <summary>
		/// Klappt alle übergeordneten Zeilen auf und rollt die Zeile in den sichtbaren Bereich.
		/// </summary>
		public new void EnsureVisible()
		{
			for (TreeListViewItem p = Parent; p != null; p = p.Parent)
				p.Expand();
			if (ListView != null)
				base.EnsureVisible();
		}

		/// <summary>
		/// Entfernt die Zeile (mit ihren Unterzeilen) aus dem Baum.
		/// </summary>
		public new void Remove()
		{
			if (eltern != null)
				eltern.Remove(this);
			else if (ListView != null)
				base.Remove();
		}

		internal void AusListeNehmen()
		{
			if (ListView != null)
				base.Remove();
		}
	}
}
