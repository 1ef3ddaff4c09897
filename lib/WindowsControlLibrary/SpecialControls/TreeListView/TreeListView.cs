using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace WindowsControlLibrary.SpecialControls.TreeListView
{
	/// <summary>
	/// Die ausgewählten Zeilen einer TreeListView.
	/// </summary>
	public class SelectedTreeListViewItemCollection : IEnumerable<TreeListViewItem>, ICollection
	{
		private readonly ListView liste;

		internal SelectedTreeListViewItemCollection(ListView liste)
		{
			this.liste = liste;
		}

		public int Count
		{
			get { return liste.SelectedIndices.Count; }
		}

		public TreeListViewItem this[int index]
		{
			get { return (TreeListViewItem)liste.Items[liste.SelectedIndices[index]]; }
		}

		public bool Contains(TreeListViewItem item)
		{
			return item != null && item.ListView == liste && item.Selected;
		}

		public void Clear()
		{
			foreach (TreeListViewItem item in this)
				item.Selected = false;
		}

		public IEnumerator<TreeListViewItem> GetEnumerator()
		{
			List<TreeListViewItem> kopie = new List<TreeListViewItem>();
			foreach (int i in liste.SelectedIndices)
				kopie.Add((TreeListViewItem)liste.Items[i]);
			return kopie.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		void ICollection.CopyTo(Array array, int index)
		{
			foreach (TreeListViewItem item in this)
				array.SetValue(item, index++);
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return this; }
		}
	}

	/// <summary>
	/// Liste mit Spalten, deren Zeilen einen Baum bilden: jede Zeile (TreeListViewItem) hat
	/// Unterzeilen, die eingerückt unter ihr stehen und sich auf- und zuklappen lassen (Klick auf
	/// die Einrückung, Doppelklick bei CollapseOnDblClick, Tasten + - * und Pfeil links/rechts).
	/// </summary>
	public class TreeListView : FenvitoListView
	{
		/// <summary>Tag (ulong) der Zweigzeilen, die keine Auftrags-ID tragen (Leitstand Einzelfertigung: Belege, Technologie eines Auftrags).</summary>
		public enum tlvModifier : ulong { Technologie = 0x8000000000000000, Belege = 0x4000000000000000 }

		public event TreeListViewCancelEventHandler BeforeExpand;
		public event TreeListViewCancelEventHandler BeforeCollapse;
		public event TreeListViewEventHandler AfterExpand;
		public event TreeListViewEventHandler AfterCollapse;

		private const int BildLeer = 0;
		private const int BildZu = 1;
		private const int BildAuf = 2;

		private readonly TreeListViewItemCollection items;
		private readonly SelectedTreeListViewItemCollection selectedItems;
		private ITreeListViewItemComparer comparer;
		private ImageList eigeneBilder;
		private int updateZähler;
		private bool anzeigeVeraltet;
		private bool collapseOnDblClick;
		private bool inEdit;
		private bool isSortable = true;
		private bool showPlusMinus = true;

		public TreeListView()
		{
			items = new TreeListViewItemCollection(this);
			selectedItems = new SelectedTreeListViewItemCollection(this);
			View = View.Details;
			FullRowSelect = true;
			// ZephirListView sortiert die angezeigten Zeilen flach; hier wird je Ebene sortiert.
			AllowSorting = false;
		}

		#region Zeilen

		/// <summary>
		/// Die obersten Zeilen des Baums.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new TreeListViewItemCollection Items
		{
			get { return items; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new SelectedTreeListViewItemCollection SelectedItems
		{
			get { return selectedItems; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new TreeListViewItem FocusedItem
		{
			get { return base.FocusedItem as TreeListViewItem; }
			set
			{
				if (value == null)
				{
					if (base.FocusedItem != null)
						base.FocusedItem.Focused = false;
					return;
				}
				value.EnsureVisible();
				value.Focused = true;
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new TreeListViewItem TopItem
		{
			get { return base.TopItem as TreeListViewItem; }
			set { base.TopItem = value; }
		}

		public new TreeListViewItem GetItemAt(int x, int y)
		{
			return base.GetItemAt(x, y) as TreeListViewItem;
		}

		/// <summary>
		/// Die Anzahl aller Zeilen des Baums, auch der zugeklappten.
		/// </summary>
		[Browsable(false)]
		public int ItemsCount
		{
			get { return Zählen(items); }
		}

		private static int Zählen(TreeListViewItemCollection sammlung)
		{
			int n = sammlung.Count;
			foreach (TreeListViewItem item in sammlung)
				n += Zählen(item.Items);
			return n;
		}

		/// <summary>
		/// Leert die Liste.
		/// </summary>
		public override void Empty()
		{
			items.Clear();
		}

		public void ExpandAll()
		{
			BeginUpdate();
			try
			{
				foreach (TreeListViewItem item in items)
					item.ExpandAll();
			}
			finally
			{
				EndUpdate();
			}
		}

		public void CollapseAll()
		{
			BeginUpdate();
			try
			{
				foreach (TreeListViewItem item in items)
					item.CollapseAll();
			}
			finally
			{
				EndUpdate();
			}
		}

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Doppelklick klappt die Zeile auf oder zu.
		/// </summary>
		[DefaultValue(false)]
		public bool CollapseOnDblClick
		{
			get { return collapseOnDblClick; }
			set { collapseOnDblClick = value; }
		}

		/// <summary>
		/// Sortiert die Zeilen jeder Ebene; null: Reihenfolge des Einfügens.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ITreeListViewItemComparer Comparer
		{
			get { return comparer; }
			set
			{
				comparer = value;
				if (comparer != null)
				{
					items.Sortieren(comparer, true);
					AnzeigeErneuern();
				}
			}
		}

		/// <summary>
		/// Ob ein Klick auf den Spaltenkopf nach der Spalte sortiert.
		/// </summary>
		[DefaultValue(true)]
		public bool IsSortable
		{
			get { return isSortable; }
			set { isSortable = value; }
		}

		/// <summary>
		/// Zeigt vor aufklappbaren Zeilen Plus und Minus (eigene Bilder, wo keine SmallImageList gesetzt ist).
		/// </summary>
		[DefaultValue(true)]
		public bool ShowPlusMinus
		{
			get { return showPlusMinus; }
			set { showPlusMinus = value; }
		}

		[Browsable(false)]
		public bool InEdit
		{
			get { return inEdit; }
			set { inEdit = value; }
		}

		/// <summary>
		/// Die Liste zeichnet kein Auswahlrechteck mit der Maus.
		/// </summary>
		[Browsable(false)]
		public bool HasMarquee
		{
			get { return false; }
			set { } // die Designer schreiben false; ein Auswahlrechteck gibt es nicht
		}

		/// <summary>
		/// Zwischen BeginUpdate und EndUpdate.
		/// </summary>
		[Browsable(false)]
		public bool Updating
		{
			get { return updateZähler > 0; }
			set
			{
				if (value && !Updating)
					BeginUpdate();
				else if (!value && Updating)
					EndUpdate();
			}
		}

		#endregion

		#region Anzeige

		public new void BeginUpdate()
		{
			updateZähler++;
			base.BeginUpdate();
		}

		public new void EndUpdate()
		{
			if (updateZähler > 0)
				updateZähler--;
			if (updateZähler == 0 && anzeigeVeraltet)
				AnzeigeErneuern();
			base.EndUpdate();
		}

		/// <summary>
		/// Stellt die angezeigten Zeilen nach dem Baum neu zusammen (nach Ende eines Updates).
		/// </summary>
		internal void AnzeigeErneuern()
		{
			if (updateZähler > 0)
			{
				anzeigeVeraltet = true;
				return;
			}
			anzeigeVeraltet = false;
			List<TreeListViewItem> sichtbar = new List<TreeListViewItem>();
			Sammeln(items, 0, sichtbar);
			bool gleich = sichtbar.Count == base.Items.Count;
			for (int i = 0; gleich && i < sichtbar.Count; i++)
				gleich = ReferenceEquals(base.Items[i], sichtbar[i]);
			if (gleich)
				return;
			base.BeginUpdate();
			try
			{
				TreeListViewItem fokus = base.FocusedItem as TreeListViewItem;
				List<TreeListViewItem> ausgewählt = new List<TreeListViewItem>(selectedItems);
				HashSet<ListViewItem> bleiben = new HashSet<ListViewItem>(sichtbar);
				for (int i = base.Items.Count - 1; i >= 0; i--)
					if (!bleiben.Contains(base.Items[i]))
						base.Items.RemoveAt(i);
				for (int i = 0; i < sichtbar.Count; i++)
				{
					TreeListViewItem item = sichtbar[i];
					if (i < base.Items.Count && ReferenceEquals(base.Items[i], item))
						continue;
					if (item.ListView == this)
						base.Items.Remove(item);
					base.Items.Insert(i, item);
				}
				foreach (TreeListViewItem item in ausgewählt)
					if (item.ListView == this)
						item.Selected = true;
				if (fokus != null && fokus.ListView == this)
					fokus.Focused = true;
			}
			finally
			{
				base.EndUpdate();
			}
		}

		private void Sammeln(TreeListViewItemCollection sammlung, int ebene, List<TreeListViewItem> sichtbar)
		{
			foreach (TreeListViewItem item in sammlung)
			{
				sichtbar.Add(item);
				item.IndentCount = ebene;
				if (eigeneBilder != null)
					item.ImageIndex = item.Items.Count == 0 ? BildLeer : (item.IsExpanded ? BildAuf : BildZu);
				if (item.IsExpanded)
					Sammeln(item.Items, ebene + 1, sichtbar);
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (SmallImageList == null && showPlusMinus)
			{
				eigeneBilder = KlappBilder();
				SmallImageList = eigeneBilder;
			}
			AnzeigeErneuern();
		}

		private static ImageList KlappBilder()
		{
			ImageList bilder = new ImageList();
			bilder.ImageSize = new Size(16, 16);
			bilder.ColorDepth = ColorDepth.Depth32Bit;
			for (int art = 0; art < 3; art++)
			{
				Bitmap bmp = new Bitmap(16, 16);
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.Transparent);
					if (art != BildLeer)
					{
						g.FillRectangle(Brushes.White, 3, 3, 9, 9);
						g.DrawRectangle(Pens.Gray, 3, 3, 9, 9);
						g.DrawLine(Pens.Black, 5, 7, 10, 7);
						if (art == BildZu)
							g.DrawLine(Pens.Black, 7, 5, 7, 10);
					}
				}
				bilder.Images.Add(bmp);
			}
			return bilder;
		}

		#endregion

		#region Auf- und Zuklappen

		internal bool VorKlappen(TreeListViewItem item, TreeListViewAction aktion)
		{
			TreeListViewCancelEventArgs e = new TreeListViewCancelEventArgs(item, aktion);
			if (aktion == TreeListViewAction.Expand)
				OnBeforeExpand(e);
			else
				OnBeforeCollapse(e);
			return !e.Cancel;
		}

		internal void NachKlappen(TreeListViewItem item, TreeListViewAction aktion)
		{
			TreeListViewEventArgs e = new TreeListViewEventArgs(item, aktion);
			if (aktion == TreeListViewAction.Expand)
				OnAfterExpand(e);
			else
				OnAfterCollapse(e);
		}

		protected virtual void OnBeforeExpand(TreeListViewCancelEventArgs e)
		{
			if (BeforeExpand != null)
				BeforeExpand(this, e);
		}

		protected virtual void OnBeforeCollapse(TreeListViewCancelEventArgs e)
		{
			if (BeforeCollapse != null)
				BeforeCollapse(this, e);
		}

		protected virtual void OnAfterExpand(TreeListViewEventArgs e)
		{
			if (AfterExpand != null)
				AfterExpand(this, e);
		}

		protected virtual void OnAfterCollapse(TreeListViewEventArgs e)
		{
			if (AfterCollapse != null)
				AfterCollapse(this, e);
		}

		#endregion

		#region Sortieren und Blättern

		/// <summary>
		/// Sortiert jede Ebene nach der Spalte.
		/// </summary>
		public new virtual void SortBy(int column, bool ascend)
		{
			if (comparer == null)
				comparer = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();
			comparer.Column = column;
			comparer.SortOrder = ascend ? SortOrder.Ascending : SortOrder.Descending;
			items.Sortieren(comparer, true);
			AnzeigeErneuern();
		}

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			AllowSorting = false;
			base.OnColumnClick(e);
			if (!isSortable || (comparer != null && comparer.SortOrder == SortOrder.None))
				return;
			bool aufsteigend = comparer == null || comparer.Column != e.Column || comparer.SortOrder != SortOrder.Ascending;
			SortBy(e.Column, aufsteigend);
		}

		private int ZeilenJeSeite()
		{
			if (base.Items.Count == 0)
				return 1;
			int höhe = Math.Max(1, base.Items[0].Bounds.Height);
			return Math.Max(1, ClientSize.Height / höhe - 1);
		}

		private void Springen(int index)
		{
			if (base.Items.Count == 0)
				return;
			index = Math.Max(0, Math.Min(base.Items.Count - 1, index));
			SelectedIndices.Clear();
			ListViewItem ziel = base.Items[index];
			ziel.Selected = true;
			ziel.Focused = true;
			ziel.EnsureVisible();
		}

		/// <summary>
		/// Wählt die Zeile eine Seite weiter oben.
		/// </summary>
		public virtual void PageUp()
		{
			ListViewItem f = base.FocusedItem;
			Springen((f != null ? f.Index : 0) - ZeilenJeSeite());
		}

		/// <summary>
		/// Wählt die Zeile eine Seite weiter unten.
		/// </summary>
		public virtual void PageDown()
		{
			ListViewItem f = base.FocusedItem;
			Springen((f != null ? f.Index : -1) + ZeilenJeSeite());
		}

		#endregion

		#region Maus und Tastatur

		protected override void OnMouseDown(MouseEventArgs e)
		{
			TreeListViewItem item = GetItemAt(e.X, e.Y);
			if (item != null && e.Button == MouseButtons.Left && item.Items.Count > 0)
			{
				Rectangle bild = item.GetBounds(ItemBoundsPortion.Icon);
				if (e.X < bild.Left || (eigeneBilder != null && e.X < bild.Right))
				{
					item.Toggle();
					return;
				}
			}
			base.OnMouseDown(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if (collapseOnDblClick)
			{
				TreeListViewItem item = FocusedItem;
				if (item != null && item.Items.Count > 0)
					item.Toggle();
			}
			base.OnDoubleClick(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			TreeListViewItem item = FocusedItem;
			if (item != null && e.Modifiers == Keys.None)
			{
				switch (e.KeyCode)
				{
					case Keys.Add:
						item.Expand();
						e.Handled = true;
						break;
					case Keys.Subtract:
						item.Collapse();
						e.Handled = true;
						break;
					case Keys.Multiply:
						item.ExpandAll();
						e.Handled = true;
						break;
					case Keys.Right:
						if (item.Items.Count > 0 && !item.IsExpanded)
						{
							item.Expand();
							e.Handled = true;
						}
						break;
					case Keys.Left:
						if (item.IsExpanded && item.Items.Count > 0)
						{
							item.Collapse();
							e.Handled = true;
						}
						else if (item.Parent != null)
						{
							Springen(item.Parent.Index);
							e.Handled = true;
						}
						break;
				}
			}
			if (!e.Handled)
				base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!SucheErmöglichen && !char.IsControl(e.KeyChar))
				e.Handled = true;
			base.OnKeyPress(e);
		}

		protected override void OnBeforeLabelEdit(LabelEditEventArgs e)
		{
			base.OnBeforeLabelEdit(e);
			inEdit = !e.CancelEdit;
		}

		protected override void OnAfterLabelEdit(LabelEditEventArgs e)
		{
			inEdit = false;
			base.OnAfterLabelEdit(e);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && eigeneBilder != null)
			{
				eigeneBilder.Dispose();
				eigeneBilder = null;
			}
			base.Dispose(disposing);
		}
	}
}
