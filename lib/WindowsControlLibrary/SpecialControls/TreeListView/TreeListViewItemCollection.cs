using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls.TreeListView
{
	/// <summary>
	/// Die Unterzeilen einer Zeile (oder die obersten Zeilen einer TreeListView). Jede Änderung
	/// wird in der Anzeige der Liste nachgezogen.
	/// </summary>
	public class TreeListViewItemCollection : IList, IEnumerable<TreeListViewItem>
	{
		/// <summary>
		/// Sortiert nach dem Text einer Spalte; Zahlen werden als Zahlen verglichen.
		/// </summary>
		public class TreeListViewItemCollectionComparer : ITreeListViewItemComparer
		{
			private int column;
			private SortOrder sortOrder = SortOrder.Ascending;

			public TreeListViewItemCollectionComparer()
			{
			}

			public TreeListViewItemCollectionComparer(SortOrder sortOrder, int column)
			{
				this.sortOrder = sortOrder;
				this.column = column;
			}

			public int Column
			{
				get { return column; }
				set { column = value; }
			}

			public SortOrder SortOrder
			{
				get { return sortOrder; }
				set { sortOrder = value; }
			}

			public virtual int Compare(object x, object y)
			{
				if (sortOrder == SortOrder.None)
					return 0;
				string a = Spaltentext(x as ListViewItem, column);
				string b = Spaltentext(y as ListViewItem, column);
				int ergebnis;
				decimal da, db;
				if (decimal.TryParse(a, NumberStyles.Number, CultureInfo.CurrentCulture, out da) && decimal.TryParse(b, NumberStyles.Number, CultureInfo.CurrentCulture, out db))
					ergebnis = da.CompareTo(db);
				else
					ergebnis = string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
				return sortOrder == SortOrder.Descending ? -ergebnis : ergebnis;
			}

			private static string Spaltentext(ListViewItem item, int spalte)
			{
				if (item == null)
					return "";
				if (spalte <= 0 || spalte >= item.SubItems.Count)
					return item.Text ?? "";
				return item.SubItems[spalte].Text ?? "";
			}
		}

		private readonly List<TreeListViewItem> liste = new List<TreeListViewItem>();
		private readonly TreeListViewItem besitzerItem;
		private readonly TreeListView besitzerListe;
		private bool sortable = true;

		/// <summary>
		/// Eine freie Sammlung (ohne Liste und Zeile): Zeilen werden darin gesammelt und mit AddRange übernommen.
		/// </summary>
		public TreeListViewItemCollection()
		{
		}

		internal TreeListViewItemCollection(TreeListViewItem besitzer)
		{
			besitzerItem = besitzer;
		}

		internal TreeListViewItemCollection(TreeListView besitzer)
		{
			besitzerListe = besitzer;
		}

		/// <summary>
		/// Die Liste, in der die Zeilen stehen (null, solange die Zeile in keiner steht).
		/// </summary>
		public TreeListView TreeListView
		{
			get { return besitzerListe ?? (besitzerItem != null ? besitzerItem.TreeListView : null); }
		}

		/// <summary>
		/// Die Zeile, deren Unterzeilen das sind (null für die obersten Zeilen).
		/// </summary>
		public TreeListViewItem Parent
		{
			get { return besitzerItem; }
		}

		/// <summary>
		/// Ob das Sortieren der Liste diese Zeilen umstellt; false: sie bleiben in der Reihenfolge des
		/// Einfügens (ihre Unterzeilen folgen deren eigener Einstellung).
		/// </summary>
		public bool Sortable
		{
			get { return sortable; }
			set { sortable = value; }
		}

		public int Count
		{
			get { return liste.Count; }
		}

		public TreeListViewItem this[int index]
		{
			get { return liste[index]; }
		}

		object IList.this[int index]
		{
			get { return liste[index]; }
			set { throw new NotSupportedException(); }
		}

		public TreeListViewItem Add(TreeListViewItem item)
		{
			Insert(liste.Count, item);
			return item;
		}

		public TreeListViewItem Add(string text)
		{
			return Add(new TreeListViewItem(text));
		}

		public TreeListViewItem Add(string text, int imageIndex)
		{
			return Add(new TreeListViewItem(text, imageIndex));
		}

		public void AddRange(TreeListViewItemCollection items)
		{
			AddRange(items.liste.ToArray());
		}

		public void AddRange(TreeListViewItem[] items)
		{
			TreeListView tlv = TreeListView;
			if (tlv != null)
				tlv.BeginUpdate();
			try
			{
				foreach (TreeListViewItem item in items)
					Add(item);
			}
			finally
			{
				if (tlv != null)
					tlv.EndUpdate();
			}
		}

		public void Insert(int index, TreeListViewItem item)
		{
			if (item == null)
				throw new ArgumentNullException("item");
			if (item.Eltern != null)
				item.Eltern.Remove(item);
			liste.Insert(Math.Max(0, Math.Min(index, liste.Count)), item);
			item.Eltern = this;
			Geändert();
		}

		/// <summary>
		/// Fügt die Zeile direkt hinter der Bezugszeile ein.
		/// </summary>
		public void InsertBehind(TreeListViewItem bezug, TreeListViewItem item)
		{
			int index = liste.IndexOf(bezug);
			Insert(index < 0 ? liste.Count : index + 1, item);
		}

		/// <summary>
		/// Fügt die Zeile direkt vor der Bezugszeile ein.
		/// </summary>
		public void InsertBefore(TreeListViewItem bezug, TreeListViewItem item)
		{
			int index = liste.IndexOf(bezug);
			Insert(index < 0 ? 0 : index, item);
		}

		public void Remove(TreeListViewItem item)
		{
			if (item == null || !liste.Remove(item))
				return;
			item.Eltern = null;
			Geändert();
		}

		public void RemoveAt(int index)
		{
			Remove(liste[index]);
		}

		public void Clear()
		{
			if (liste.Count == 0)
				return;
			foreach (TreeListViewItem item in liste)
				item.Eltern = null;
			liste.Clear();
			Geändert();
		}

		public bool Contains(TreeListViewItem item)
		{
			return liste.Contains(item);
		}

		public int IndexOf(TreeListViewItem item)
		{
			return liste.IndexOf(item);
		}

		/// <summary>
		/// Sortiert die Zeilen (und auf Wunsch alle Unterzeilen) mit dem Vergleicher der Liste.
		/// </summary>
		/// <summary>Der Vergleicher dieser Zeilen; ohne ihn sortiert Sort(bool) mit dem des TreeListView.</summary>
		public ITreeListViewItemComparer Comparer { get; set; }

		public void Sort(bool rekursiv)
		{
			TreeListView tlv = TreeListView;
			Sortieren(Comparer ?? (tlv != null ? tlv.Comparer : null), rekursiv);
			Geändert();
		}

		public void Sort(IComparer vergleicher, bool rekursiv)
		{
			Sortieren(vergleicher, rekursiv);
			Geändert();
		}

		internal void Sortieren(IComparer vergleicher, bool rekursiv)
		{
			if (vergleicher == null)
				return;
			ITreeListViewItemComparer tvc = vergleicher as ITreeListViewItemComparer;
			if (tvc != null && tvc.SortOrder == SortOrder.None)
				return;
			if (!sortable)
			{
				if (rekursiv)
					foreach (TreeListViewItem item in liste)
						item.Items.Sortieren(vergleicher, true);
				return;
			}
			// stabil sortieren: gleiche Zeilen behalten ihre Reihenfolge
			List<KeyValuePair<int, TreeListViewItem>> mitIndex = new List<KeyValuePair<int, TreeListViewItem>>();
			for (int i = 0; i < liste.Count; i++)
				mitIndex.Add(new KeyValuePair<int, TreeListViewItem>(i, liste[i]));
			mitIndex.Sort((a, b) =>
			{
				int c = vergleicher.Compare(a.Value, b.Value);
				return c != 0 ? c : a.Key.CompareTo(b.Key);
			});
			liste.Clear();
			foreach (KeyValuePair<int, TreeListViewItem> kv in mitIndex)
				liste.Add(kv.Value);
			if (rekursiv)
				foreach (TreeListViewItem item in liste)
					item.Items.Sortieren(vergleicher, true);
		}

		public TreeListViewItem[] ToArray()
		{
			return liste.ToArray();
		}

		private void Geändert()
		{
			TreeListView tlv = TreeListView;
			if (tlv != null)
				tlv.AnzeigeErneuern();
		}

		public IEnumerator<TreeListViewItem> GetEnumerator()
		{
			// Kopie: Empfänger dürfen beim Durchlaufen Zeilen entfernen
			return new List<TreeListViewItem>(liste).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#region IList

		int IList.Add(object value)
		{
			Add((TreeListViewItem)value);
			return liste.Count - 1;
		}

		bool IList.Contains(object value)
		{
			return Contains(value as TreeListViewItem);
		}

		int IList.IndexOf(object value)
		{
			return IndexOf(value as TreeListViewItem);
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, (TreeListViewItem)value);
		}

		void IList.Remove(object value)
		{
			Remove(value as TreeListViewItem);
		}

		bool IList.IsReadOnly
		{
			get { return false; }
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		void ICollection.CopyTo(Array array, int index)
		{
			((ICollection)liste).CopyTo(array, index);
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return this; }
		}

		#endregion
	}
}
