using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace WindowsControlLibrary.BaseControls.ListViewControl
{
	/// <summary>
	/// The list view of the program's masks: sorts by the clicked column according to the column types
	/// (SetColumnTypes), hides and shows columns, keeps the user's column widths and order (per user, in a
	/// settings file), can fit the last column to the width (SpalteAnpassen) and moves the selection up and
	/// down. The item tool tips (RequestToolTip) are in ZephirListView.ToolTip.cs.
	/// </summary>
	public partial class ZephirListView : ColorListView, IProtectableControl, IEmptyableControl, IZephirControl
	{
		#region ScrollEvent

		public class ScrollEventArgs : EventArgs
		{
			private readonly int offsetY;

			public ScrollEventArgs(int OffsetY)
			{
				this.offsetY = OffsetY;
			}

			public int OffsetY
			{
				get { return this.offsetY; }
			}
		}

		public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);

		/// <summary>
		/// Raised when the visible part of the list moved (scroll bar, wheel, keys).
		/// </summary>
		public event ScrollEventHandler IsScrolled;

		#endregion

		private const int WM_VSCROLL = 0x115;
		private const int WM_MOUSEWHEEL = 0x20A;

		private int[] spaltenGeschützt = new int[0];
		private bool spalteAnpassen = false;
		private ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[0];
		private int sortColumn = -1;
		private bool sortierungAufsteigend = true;
		private bool allowSorting = true;
		private readonly Dictionary<ColumnHeader, int> versteckteBreiten = new Dictionary<ColumnHeader, int>();
		private bool autoSaveUserSettings = false;
		private bool noAutoFocus = false;
		private bool sucheErmöglichen = true;
		private bool druckenErmöglichen = true;
		private bool enableColorListView = false;
		private Color colorBackground = Color.Empty;
		private Color recoverBackgroundColor = Color.Empty;
		private bool[] recoverConditions = new bool[0];
		private int[] recoverIndexes = new int[0];
		private string recoverText = "";
		private bool scrolled = false;
		private bool spaltenGeladen = false;
		private int letzteTopIndex = -1;
		private bool anpassenLäuft = false;
		/// <summary>Under Mono the list draws its right-aligned headers and values itself (RechtsbündigZeichnen).</summary>
		private readonly bool rechtsbündigSelbst;
		/// <summary>The right-click menu open on the list (its own, or one the mask shows on it in place of it).</summary>
		private Menu kontextmenü;

		public event EventHandler HeaderClicked;

		public ZephirListView()
		{
			this.View = View.Details;
			this.FullRowSelect = true;
			this.HideSelection = false;
			this.DoubleBuffered = true;
			// under Mono the right-aligned headers and values are drawn here (OnDrawColumnHeader, OnDrawSubItem), all else by
			// Mono's theme (DrawDefault); a list that draws its items itself (ZephirHyperGrid) keeps its own drawing
			this.rechtsbündigSelbst = Type.GetType("Mono.Runtime") != null && this.GetType().GetMethod("OnDrawSubItem", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).DeclaringType == typeof(ZephirListView);
			this.OwnerDraw = this.rechtsbündigSelbst;
			// the list's context menu offers fitting the columns; the masks add their entries to it in their constructors
			// (ContextMenu.MenuItems.Add, also at positions behind this entry)
			this.ContextMenu = new ContextMenu(new MenuItem[] { new MenuItem(WindowsControlLibrary.Globalization.Sprachtools.Translate("Spalten anpassen"), this.Spalten_Anpassen) });
		}

		#region Eigenschaften

		/// <summary>
		/// One flag per column (index = column index): not 0 = the user may not hide or move the column.
		/// </summary>
		public int[] SpaltenGeschützt
		{
			get
			{
				if (this.spaltenGeschützt.Length < this.Columns.Count)
					Array.Resize(ref this.spaltenGeschützt, this.Columns.Count);
				return this.spaltenGeschützt;
			}
			set { this.spaltenGeschützt = value ?? new int[0]; }
		}

		/// <summary>
		/// When set, the last visible column is widened to fill the list's width.
		/// </summary>
		[DefaultValue(false)]
		public bool SpalteAnpassen
		{
			get { return this.spalteAnpassen; }
			set
			{
				this.spalteAnpassen = value;
				this.LetzteSpalteAnpassen();
			}
		}

		[DefaultValue(true)]
		public bool AllowSorting
		{
			get { return this.allowSorting; }
			set { this.allowSorting = value; }
		}

		/// <summary>
		/// The column the list is sorted by (-1: unsorted).
		/// </summary>
		public int SortColumn
		{
			get { return this.sortColumn; }
			set { this.sortColumn = value; }
		}

		public int SortiereSpalte
		{
			get { return this.sortColumn; }
			set { this.sortColumn = value; }
		}

		public int AusgewählteSpalte
		{
			get { return this.sortColumn; }
			set { this.sortColumn = value; }
		}

		public bool SortierungAufsteigend
		{
			get { return this.sortierungAufsteigend; }
			set { this.sortierungAufsteigend = value; }
		}

		/// <summary>
		/// When set, the column widths and order the user chose are saved when the list goes away.
		/// </summary>
		[DefaultValue(false)]
		public bool AutoSaveUserSettings
		{
			get { return this.autoSaveUserSettings; }
			set { this.autoSaveUserSettings = value; }
		}

		/// <summary>
		/// When set, the list does not take the focus when the mouse enters it.
		/// </summary>
		[DefaultValue(false)]
		public bool NoAutoFocus
		{
			get { return this.noAutoFocus; }
			set { this.noAutoFocus = value; }
		}

		/// <summary>
		/// When set, typing jumps to the next item whose sort column starts with the typed text.
		/// </summary>
		[DefaultValue(true)]
		public bool SucheErmöglichen
		{
			get { return this.sucheErmöglichen; }
			set { this.sucheErmöglichen = value; }
		}

		/// <summary>
		/// When cleared, the list offers no printing: ListenDruck prints nothing.
		/// </summary>
		[DefaultValue(true)]
		public bool DruckenErmöglichen
		{
			get { return this.druckenErmöglichen; }
			set { this.druckenErmöglichen = value; }
		}

		/// <summary>
		/// When set, items take ColorBackground (every second line) so long lists read more easily.
		/// </summary>
		[DefaultValue(false)]
		public bool EnableColorListView
		{
			get { return this.enableColorListView; }
			set
			{
				this.enableColorListView = value;
				this.Einfärben();
			}
		}

		public Color ColorBackground
		{
			get { return this.colorBackground; }
			set
			{
				this.colorBackground = value;
				this.Einfärben();
			}
		}

		/// <summary>
		/// Colour an item gets back when the conditions that marked it no longer hold.
		/// </summary>
		public Color RecoverBackgroundColor
		{
			get { return this.recoverBackgroundColor; }
			set { this.recoverBackgroundColor = value; }
		}

		public bool[] RecoverConditions
		{
			get { return this.recoverConditions; }
			set { this.recoverConditions = value ?? new bool[0]; }
		}

		public int[] RecoverIndexes
		{
			get { return this.recoverIndexes; }
			set { this.recoverIndexes = value ?? new int[0]; }
		}

		public string RecoverText
		{
			get { return this.recoverText; }
			set { this.recoverText = value ?? ""; }
		}

		/// <summary>
		/// True once the visible part of the list was moved since this flag was last reset.
		/// </summary>
		[Browsable(false)]
		public bool Scrolled
		{
			get { return this.scrolled; }
			set { this.scrolled = value; }
		}

		/// <summary>
		/// Height of the column header in pixels (0 without header or items).
		/// </summary>
		[Browsable(false)]
		public int HeaderHeight
		{
			get
			{
				if (this.HeaderStyle == ColumnHeaderStyle.None || this.View != View.Details)
					return 0;
				ListViewItem top = this.Items.Count > 0 && !this.VirtualMode ? this.TopItem : null;
				if (top != null)
					return Math.Max(0, top.Bounds.Top);
				return this.Font.Height + 8;
			}
		}

		/// <summary>
		/// The list's context menu (made on first use), for the masks to add their entries.
		/// </summary>
		[Browsable(false)]
		public ContextMenu contextMenu
		{
			get
			{
				if (this.ContextMenu == null)
					this.ContextMenu = new ContextMenu();
				return this.ContextMenu;
			}
		}

		/// <summary>
		/// Height of one line in pixels.
		/// </summary>
		[Browsable(false)]
		public int ItemHeight
		{
			get
			{
				if (this.Items.Count > 0)
					return this.Items[0].Bounds.Height;
				return this.Font.Height + 4;
			}
		}

		#endregion

		#region Spaltentypen und Sortierung

		public void SetColumnTypes(params ZephirColumnTypes[] Types)
		{
			this.columnTypes = Types ?? new ZephirColumnTypes[0];
		}

		public ZephirColumnTypes[] GetColumnTypes()
		{
			return this.columnTypes;
		}

		protected Spaltenart ArtDerSpalte(int Spalte)
		{
			if (Spalte >= 0 && Spalte < this.columnTypes.Length)
				return SpaltenartZuordnung.Art(this.columnTypes[Spalte]);
			return Spaltenart.Text;
		}

		/// <summary>
		/// Sorts again by the current sort column and direction.
		/// </summary>
		public void SortBy()
		{
			if (this.sortColumn >= 0)
				this.SortBy(this.sortColumn, this.sortierungAufsteigend);
		}

		public void SortBy(int Spalte)
		{
			this.SortBy(Spalte, Spalte == this.sortColumn ? this.sortierungAufsteigend : true);
		}

		public void SortBy(ColumnHeader Spalte, bool Aufsteigend)
		{
			this.SortBy(Spalte.Index, Aufsteigend);
		}

		public virtual void SortBy(int Spalte, bool Aufsteigend)
		{
			if (Spalte < 0 || Spalte >= this.Columns.Count)
				return;
			this.sortColumn = Spalte;
			this.sortierungAufsteigend = Aufsteigend;
			// a virtual list has no items of its own: its owner sorts the data (SortColumn, SortierungAufsteigend)
			if (this.ArtDerSpalte(Spalte) == Spaltenart.Keine || this.VirtualMode)
				return;
			// sorted here (stable, by the column type) instead of through ListViewItemSorter, so that items
			// added later stay where the mask puts them
			ListViewItem[] items = new ListViewItem[this.Items.Count];
			this.Items.CopyTo(items, 0);
			ListViewItem[] ausgewählt = new ListViewItem[this.SelectedItems.Count];
			this.SelectedItems.CopyTo(ausgewählt, 0);
			SpaltenVergleich vergleich = new SpaltenVergleich(Spalte, this.ArtDerSpalte(Spalte), Aufsteigend);
			List<KeyValuePair<int, ListViewItem>> liste = new List<KeyValuePair<int, ListViewItem>>();
			for (int i = 0; i < items.Length; i++)
				liste.Add(new KeyValuePair<int, ListViewItem>(i, items[i]));
			liste.Sort(delegate(KeyValuePair<int, ListViewItem> a, KeyValuePair<int, ListViewItem> b)
			{
				int r = vergleich.Compare(a.Value, b.Value);
				return r != 0 ? r : a.Key.CompareTo(b.Key);
			});
			this.BeginUpdate();
			try
			{
				this.Items.Clear();
				foreach (KeyValuePair<int, ListViewItem> kv in liste)
					this.Items.Add(kv.Value);
				foreach (ListViewItem item in ausgewählt)
					item.Selected = true;
			}
			finally
			{
				this.EndUpdate();
			}
			this.Einfärben();
			if (this.SelectedItems.Count > 0)
				this.SelectedItems[0].EnsureVisible();
		}

		/// <summary>
		/// The user chose a sort column (the database piece stores it for the user's profile).
		/// </summary>
		partial void SortierungGewählt();

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			base.OnColumnClick(e);
			if (this.HeaderClicked != null)
				this.HeaderClicked(this, EventArgs.Empty);
			if (!this.allowSorting)
				return;
			bool aufsteigend = e.Column == this.sortColumn ? !this.sortierungAufsteigend : true;
			this.SortBy(e.Column, aufsteigend);
			this.SortierungGewählt();
		}

		/// <summary>
		/// Compares two items by one column, as text, number, date or time.
		/// </summary>
		private class SpaltenVergleich : IComparer
		{
			private readonly int spalte;
			private readonly Spaltenart art;
			private readonly bool aufsteigend;

			public SpaltenVergleich(int Spalte, Spaltenart Art, bool Aufsteigend)
			{
				this.spalte = Spalte;
				this.art = Art;
				this.aufsteigend = Aufsteigend;
			}

			public int Compare(object x, object y)
			{
				string a = Text(x as ListViewItem, this.spalte);
				string b = Text(y as ListViewItem, this.spalte);
				int r = Vergleiche(a, b, this.art);
				return this.aufsteigend ? r : -r;
			}

			private static string Text(ListViewItem Item, int Spalte)
			{
				if (Item == null || Spalte >= Item.SubItems.Count)
					return "";
				return Item.SubItems[Spalte].Text ?? "";
			}
		}

		/// <summary>
		/// Compares two cell texts as the column type says; texts that do not read as numbers/dates sort last.
		/// </summary>
		public static int Vergleiche(string A, string B, Spaltenart Art)
		{
			switch (Art)
			{
				case Spaltenart.Zahl:
					{
						decimal? da = LeseZahl(A), db = LeseZahl(B);
						if (da.HasValue && db.HasValue)
							return da.Value.CompareTo(db.Value);
						if (da.HasValue != db.HasValue)
							return da.HasValue ? -1 : 1;
						break;
					}
				case Spaltenart.Datum:
				case Spaltenart.DatumZeit:
				case Spaltenart.Zeit:
					{
						DateTime ta, tb;
						bool ha = LeseDatum(A, Art, out ta), hb = LeseDatum(B, Art, out tb);
						if (ha && hb)
							return ta.CompareTo(tb);
						if (ha != hb)
							return ha ? -1 : 1;
						break;
					}
				case Spaltenart.AlphaNumerisch:
					return AlphaNumerischVergleichen(A, B);
			}
			return string.Compare(A, B, true, CultureInfo.CurrentCulture);
		}

		private static decimal? LeseZahl(string Text)
		{
			if (string.IsNullOrEmpty(Text))
				return null;
			StringBuilder sb = new StringBuilder();
			bool begonnen = false;
			foreach (char c in Text.Trim())
			{
				if (char.IsDigit(c) || ((c == '-' || c == '+') && !begonnen) || c == ',' || c == '.')
				{
					sb.Append(c);
					begonnen = true;
				}
				else if (begonnen && !char.IsWhiteSpace(c) && c != '\'')
					break;
			}
			decimal d;
			string s = sb.ToString();
			if (decimal.TryParse(s, NumberStyles.Number, CultureInfo.CurrentCulture, out d))
				return d;
			if (decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out d))
				return d;
			return null;
		}

		private static bool LeseDatum(string Text, Spaltenart Art, out DateTime Wert)
		{
			Wert = DateTime.MinValue;
			if (string.IsNullOrEmpty(Text))
				return false;
			if (Art == Spaltenart.Zeit)
			{
				TimeSpan ts;
				if (TimeSpan.TryParse(Text.Trim(), CultureInfo.CurrentCulture, out ts))
				{
					Wert = DateTime.MinValue + ts;
					return true;
				}
			}
			return DateTime.TryParse(Text.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out Wert)
				|| DateTime.TryParseExact(Text.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out Wert);
		}

		/// <summary>
		/// Compares texts piece by piece, runs of digits as numbers ("A2" before "A10").
		/// </summary>
		public static int AlphaNumerischVergleichen(string A, string B)
		{
			A = A ?? "";
			B = B ?? "";
			int i = 0, j = 0;
			while (i < A.Length && j < B.Length)
			{
				if (char.IsDigit(A[i]) && char.IsDigit(B[j]))
				{
					int si = i, sj = j;
					while (i < A.Length && char.IsDigit(A[i])) i++;
					while (j < B.Length && char.IsDigit(B[j])) j++;
					string na = A.Substring(si, i - si).TrimStart('0'), nb = B.Substring(sj, j - sj).TrimStart('0');
					if (na.Length != nb.Length)
						return na.Length.CompareTo(nb.Length);
					int r = string.CompareOrdinal(na, nb);
					if (r != 0)
						return r;
				}
				else
				{
					int r = string.Compare(A[i].ToString(), B[j].ToString(), true, CultureInfo.CurrentCulture);
					if (r != 0)
						return r;
					i++;
					j++;
				}
			}
			return (A.Length - i).CompareTo(B.Length - j);
		}

		#endregion

		#region Spalten zeigen und verbergen

		public void HideColumn(ColumnHeader Spalte)
		{
			if (Spalte == null || this.versteckteBreiten.ContainsKey(Spalte))
				return;
			this.versteckteBreiten[Spalte] = Spalte.Width > 0 ? Spalte.Width : 60;
			Spalte.Width = 0;
			this.LetzteSpalteAnpassen();
		}

		/// <summary>Verbirgt die Spalte (Verbergen) oder zeigt sie wieder.</summary>
		public void HideColumn(ColumnHeader Spalte, bool Verbergen)
		{
			if (Verbergen)
				this.HideColumn(Spalte);
			else
				this.ShowColumn(Spalte);
		}

		/// <summary>
		/// Die Standardanordnung nach dem Laden der Benutzereinstellungen: geschützte Spalten (SpaltenGeschützt)
		/// bleiben verborgen, auch wenn die gespeicherte Einstellung sie zeigt.
		/// </summary>
		public void SetDefaultColumns()
		{
			for (int i = 0; i < this.Columns.Count && i < this.SpaltenGeschützt.Length; i++)
				if (this.SpaltenGeschützt[i] != 0)
					this.HideColumn(this.Columns[i]);
		}

		public void HideColumns(params ColumnHeader[] Spalten)
		{
			foreach (ColumnHeader spalte in Spalten)
				this.HideColumn(spalte);
		}

		public void HideColumn(int Spalte)
		{
			if (Spalte >= 0 && Spalte < this.Columns.Count)
				this.HideColumn(this.Columns[Spalte]);
		}

		public void ShowColumn(ColumnHeader Spalte)
		{
			int breite;
			if (Spalte == null || !this.versteckteBreiten.TryGetValue(Spalte, out breite))
				return;
			this.versteckteBreiten.Remove(Spalte);
			Spalte.Width = breite;
			this.LetzteSpalteAnpassen();
		}

		public void ShowColumn(int Spalte)
		{
			if (Spalte >= 0 && Spalte < this.Columns.Count)
				this.ShowColumn(this.Columns[Spalte]);
		}

		public bool IsColumnVisible(ColumnHeader Spalte)
		{
			return Spalte != null && !this.versteckteBreiten.ContainsKey(Spalte);
		}

		/// <summary>
		/// One flag a column (by index): true while the column is shown.
		/// </summary>
		public bool[] GetColumnVisibilities()
		{
			bool[] sichtbar = new bool[this.Columns.Count];
			for (int i = 0; i < sichtbar.Length; i++)
				sichtbar[i] = this.IsColumnVisible(this.Columns[i]);
			return sichtbar;
		}

		/// <summary>
		/// The column indexes in the order they are shown.
		/// </summary>
		public int[] GetColumnOrder()
		{
			int[] order = new int[this.Columns.Count];
			foreach (ColumnHeader ch in this.Columns)
			{
				int pos = ch.DisplayIndex;
				if (pos >= 0 && pos < order.Length)
					order[pos] = ch.Index;
			}
			return order;
		}

		private bool IstGeschützt(int Spalte)
		{
			return Spalte >= 0 && Spalte < this.spaltenGeschützt.Length && this.spaltenGeschützt[Spalte] != 0;
		}

		protected override void OnColumnReordered(ColumnReorderedEventArgs e)
		{
			if (this.IstGeschützt(e.Header.Index) || this.IstGeschützt(e.NewDisplayIndex))
				e.Cancel = true;
			base.OnColumnReordered(e);
			// the new DisplayIndex values hold only after the event
			if (!e.Cancel && this.IsHandleCreated)
				this.BeginInvoke(new MethodInvoker(this.OnColumnOrderChanged));
			if (!e.Cancel)
				this.OnHeaderEndDrag();
		}

		/// <summary>
		/// Called when the user dropped a column header he dragged to another place.
		/// </summary>
		protected virtual void OnHeaderEndDrag()
		{
		}

		/// <summary>
		/// Called after the user moved a column.
		/// </summary>
		protected virtual void OnColumnOrderChanged()
		{
			this.LetzteSpalteAnpassen();
		}

		/// <summary>
		/// Called while the user drags the width of a column.
		/// </summary>
		protected virtual void OnHeaderTracking()
		{
		}

		/// <summary>
		/// Fits the shown columns to their header text and their widest value, then the last one to the list. Measured
		/// as Mono draws them: the header in the list's font 5 px inside each edge, a value in its item's (or sub-item's)
		/// font 3 px inside, the first column's behind check box and image, each text as wide as it is drawn
		/// (GezeichneteBreite). Mono's AutoResize measures values in the list's font only, and within BeginUpdate leaves
		/// the width at -1/-2 until EndUpdate (the header not counted).
		/// </summary>
		protected virtual void Spalten_Anpassen(object sender, EventArgs e)
		{
			if (this.View != View.Details)
				return;
			this.BeginUpdate();
			Graphics g = this.CreateGraphics();
			try
			{
				foreach (ColumnHeader ch in this.Columns)
				{
					if (!this.IsColumnVisible(ch))
						continue;
					int breite = GezeichneteBreite(g, ch.Text, this.Font, ch.TextAlign) + 10;
					foreach (ListViewItem item in this.Items)
					{
						if (ch.Index >= item.SubItems.Count)
							continue;
						ListViewItem.ListViewSubItem zelle = item.SubItems[ch.Index];
						Font schrift = ch.Index == 0 || item.UseItemStyleForSubItems ? item.Font : zelle.Font;
						int rand = ch.Index == 0 ? item.GetBounds(ItemBoundsPortion.Label).Left - zelle.Bounds.Left : 6;
						breite = Math.Max(breite, GezeichneteBreite(g, zelle.Text, schrift, ch.TextAlign) + rand);
					}
					ch.Width = breite;
				}
			}
			finally
			{
				g.Dispose();
				this.EndUpdate();
			}
			this.LetzteSpalteAnpassen();
		}

		/// <summary>
		/// The width a text takes as Mono draws it in a list (Graphics.DrawString, clipped to the header's or cell's text
		/// rectangle): libgdiplus sets the glyphs about a pixel right of where MeasureString counts them and smooths the
		/// last one into the next pixel, so a column as wide as MeasureString cut the last letter by 1-2 px. The text is
		/// drawn on a strip as the list draws it and measured to its last inked pixel; a centred text needs that overhang
		/// on both sides. A right-aligned text the list draws itself under Mono (RechtsbündigZeichnen).
		/// </summary>
		private static int GezeichneteBreite(Graphics g, string Text, Font Schrift, HorizontalAlignment Ausrichtung)
		{
			Size größe = Size.Ceiling(g.MeasureString(Text, Schrift));
			int überstand = 0;
			using (Bitmap streifen = new Bitmap(größe.Width + 4, Math.Max(größe.Height, 1)))
			using (Graphics zeichnung = Graphics.FromImage(streifen))
			{
				zeichnung.Clear(Color.White);
				zeichnung.DrawString(Text, Schrift, Brushes.Black, 0, 0);
				for (int x = größe.Width; x < streifen.Width; x++)
					for (int y = 0; y < streifen.Height; y++)
						if (streifen.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
							überstand = x + 1 - größe.Width;
			}
			return größe.Width + (Ausrichtung == HorizontalAlignment.Center ? 2 : 1) * überstand;
		}

		protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
		{
			if (this.rechtsbündigSelbst && !(e.DrawDefault = e.Header.TextAlign != HorizontalAlignment.Right))
			{
				ControlPaint.DrawButton(e.Graphics, e.Bounds, this.HeaderStyle != ColumnHeaderStyle.Clickable ? ButtonState.Flat : (e.State & ListViewItemStates.Selected) != 0 ? ButtonState.Pushed : ButtonState.Normal);
				RechtsbündigZeichnen(e.Graphics, e.Header.Text, this.Font, SystemBrushes.ControlText, e.Bounds, 5);
			}
			base.OnDrawColumnHeader(e);
		}

		/// <summary>
		/// Under Mono an item in the details view is drawn sub-item by sub-item (Mono's theme draws the first with check box,
		/// image and focus, each other in its column, OnDrawSubItem the right-aligned ones); the selection of the columns
		/// behind an item's last sub-item, which Mono fills only when it draws the whole item, is filled here.
		/// </summary>
		protected override void OnDrawItem(DrawListViewItemEventArgs e)
		{
			if (this.rechtsbündigSelbst && !(e.DrawDefault = this.View != View.Details) && e.Item.Selected && (this.Focused || !this.HideSelection) && this.FullRowSelect)
			{
				Rectangle zeile = e.Item.GetBounds(ItemBoundsPortion.Label);
				int links = e.Bounds.X;
				foreach (ColumnHeader ch in this.Columns.Cast<ColumnHeader>().OrderBy(ch => ch.DisplayIndex))
				{
					if (ch.Index >= e.Item.SubItems.Count)
						e.Graphics.FillRectangle(this.Focused ? SystemBrushes.Highlight : SystemBrushes.Control, links, zeile.Y, ch.Width, zeile.Height);
					links += ch.Width;
				}
			}
			base.OnDrawItem(e);
		}

		protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
			if (this.rechtsbündigSelbst && !(e.DrawDefault = e.ColumnIndex == 0 || e.Header.TextAlign != HorizontalAlignment.Right))
			{
				bool wieItem = e.Item.UseItemStyleForSubItems, markiert = e.Item.Selected && (this.Focused || !this.HideSelection) && this.FullRowSelect;
				using (SolidBrush hintergrund = new SolidBrush(wieItem ? e.Item.BackColor : e.SubItem.BackColor))
				using (SolidBrush schrift = new SolidBrush(wieItem ? e.Item.ForeColor : e.SubItem.ForeColor))
				{
					e.Graphics.FillRectangle(!markiert ? hintergrund : this.Focused ? SystemBrushes.Highlight : SystemBrushes.Control, e.Bounds);
					RechtsbündigZeichnen(e.Graphics, e.SubItem.Text, wieItem ? e.Item.Font : e.SubItem.Font, markiert && this.Focused ? SystemBrushes.HighlightText : schrift, e.Bounds, 3);
				}
			}
			base.OnDrawSubItem(e);
		}

		/// <summary>
		/// Draws a right-aligned header or value as Mono's theme does (its colours, the text Rand px inside the header's or
		/// cell's edges, centred vertically, one line; a header in the list's font, not the event's), but not clipped at the text's rectangle: Mono sets the measured
		/// end on its right edge and libgdiplus inks the last letter 1-2 px past it, which the rectangle cut off. Clipped
		/// at the column's right edge and the text's left one. A text wider than the rectangle keeps its start and ends with
		/// "…": libgdiplus trims only a text it may wrap, so the rectangle is one line high about the cell's centre.
		/// </summary>
		private static void RechtsbündigZeichnen(Graphics g, string Text, Font Schrift, Brush Farbe, Rectangle Zelle, int Rand)
		{
			GraphicsState zustand = g.Save();
			g.SetClip(Rectangle.FromLTRB(Zelle.Left + Rand, Zelle.Top, Zelle.Right, Zelle.Bottom), CombineMode.Intersect);
			int oben = Math.Max(0, (Zelle.Height - Schrift.Height) / 2);
			using (StringFormat format = new StringFormat(StringFormatFlags.NoClip) { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
				g.DrawString(Text, Schrift, Farbe, new Rectangle(Zelle.X + Rand, Zelle.Y + oben, Zelle.Width - 2 * Rand, Zelle.Height - 2 * oben), format);
			g.Restore(zustand);
		}

		/// <summary>
		/// Lets the next SetListViewColumns/handle creation read the saved column settings again.
		/// </summary>
		public void ResetUserSettingsLoaded()
		{
			this.spaltenGeladen = false;
		}

		protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
		{
			if (e.ColumnIndex >= 0 && e.ColumnIndex < this.Columns.Count
				&& this.versteckteBreiten.ContainsKey(this.Columns[e.ColumnIndex]))
			{
				e.Cancel = true;
				e.NewWidth = 0;
			}
			base.OnColumnWidthChanging(e);
			if (!e.Cancel)
				this.OnHeaderTracking();
		}

		protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
		{
			base.OnColumnWidthChanged(e);
			if (!this.anpassenLäuft)
				this.LetzteSpalteAnpassen();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.LetzteSpalteAnpassen();
		}

		/// <summary>
		/// With SpalteAnpassen, widens the last shown column so the columns fill the list.
		/// </summary>
		protected void LetzteSpalteAnpassen()
		{
			if (!this.spalteAnpassen || this.View != View.Details || this.Columns.Count == 0 || this.anpassenLäuft)
				return;
			ColumnHeader letzte = null;
			int summe = 0;
			foreach (ColumnHeader ch in this.Columns)
			{
				if (!this.IsColumnVisible(ch))
					continue;
				if (letzte == null || ch.DisplayIndex > letzte.DisplayIndex)
					letzte = ch;
			}
			if (letzte == null)
				return;
			foreach (ColumnHeader ch in this.Columns)
				if (ch != letzte && this.IsColumnVisible(ch))
					summe += ch.Width;
			int rest = this.ClientSize.Width - summe;
			if (rest > 20)
			{
				this.anpassenLäuft = true;
				try { letzte.Width = rest; }
				finally { this.anpassenLäuft = false; }
			}
		}

		#endregion

		#region Benutzereinstellungen der Spalten

		/// <summary>
		/// Key of this list in the user's settings: the form's type and the control's path in it.
		/// </summary>
		public virtual string EinstellungsSchlüssel
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				for (Control c = this; c != null; c = c.Parent)
				{
					sb.Insert(0, (c is Form ? c.GetType().FullName : c.Name) + "/");
					if (c is Form)
						break;
				}
				return sb.ToString().TrimEnd('/');
			}
		}

		private static string EinstellungsDatei
		{
			get
			{
				string ordner = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zephir");
				return Path.Combine(ordner, "ListViewSpalten.xml");
			}
		}

		private static XDocument LadeEinstellungen()
		{
			try
			{
				if (File.Exists(EinstellungsDatei))
					return XDocument.Load(EinstellungsDatei);
			}
			catch (Exception)
			{
				// a damaged settings file is started anew
			}
			return new XDocument(new XElement("ListViews"));
		}

		/// <summary>
		/// Saves the widths, order and visibility of the columns for this user.
		/// </summary>
		public void SaveListViewColumns()
		{
			if (this.Columns.Count == 0)
				return;
			try
			{
				XDocument doc = LadeEinstellungen();
				string schlüssel = this.EinstellungsSchlüssel;
				XElement alt = null;
				foreach (XElement e in doc.Root.Elements("ListView"))
					if ((string)e.Attribute("Name") == schlüssel)
						alt = e;
				if (alt != null)
					alt.Remove();
				XElement lv = new XElement("ListView", new XAttribute("Name", schlüssel),
					new XAttribute("SortColumn", this.sortColumn), new XAttribute("Ascending", this.sortierungAufsteigend));
				foreach (ColumnHeader ch in this.Columns)
				{
					int breite;
					bool sichtbar = !this.versteckteBreiten.TryGetValue(ch, out breite);
					lv.Add(new XElement("Column", new XAttribute("Index", ch.Index), new XAttribute("DisplayIndex", ch.DisplayIndex),
						new XAttribute("Width", sichtbar ? ch.Width : breite), new XAttribute("Visible", sichtbar)));
				}
				doc.Root.Add(lv);
				Directory.CreateDirectory(Path.GetDirectoryName(EinstellungsDatei));
				doc.Save(EinstellungsDatei);
			}
			catch (IOException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		/// <summary>
		/// Applies the widths, order and visibility of the columns this user saved last.
		/// </summary>
		public void SetListViewColumns()
		{
			XDocument doc = LadeEinstellungen();
			string schlüssel = this.EinstellungsSchlüssel;
			foreach (XElement lv in doc.Root.Elements("ListView"))
			{
				if ((string)lv.Attribute("Name") != schlüssel)
					continue;
				this.BeginUpdate();
				try
				{
					foreach (XElement c in lv.Elements("Column"))
					{
						int index = (int)c.Attribute("Index");
						if (index < 0 || index >= this.Columns.Count)
							continue;
						ColumnHeader ch = this.Columns[index];
						int breite = (int)c.Attribute("Width");
						int pos = (int)c.Attribute("DisplayIndex");
						if (pos >= 0 && pos < this.Columns.Count)
							ch.DisplayIndex = pos;
						if ((bool)c.Attribute("Visible"))
						{
							this.versteckteBreiten.Remove(ch);
							ch.Width = breite;
						}
						else
						{
							ch.Width = breite;
							this.HideColumn(ch);
						}
					}
					int sort = (int?)lv.Attribute("SortColumn") ?? -1;
					if (sort >= 0 && sort < this.Columns.Count)
					{
						this.sortColumn = sort;
						this.sortierungAufsteigend = (bool?)lv.Attribute("Ascending") ?? true;
					}
				}
				finally
				{
					this.EndUpdate();
				}
				this.spaltenGeladen = true;
				break;
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (this.autoSaveUserSettings && !this.spaltenGeladen && !this.DesignMode)
				this.SetListViewColumns();
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (this.autoSaveUserSettings && !this.DesignMode && !this.RecreatingHandle)
				this.SaveListViewColumns();
			base.OnHandleDestroyed(e);
		}

		#endregion

		#region Auswahl

		/// <summary>
		/// The first item whose Tag equals the given value (the masks keep the record or its ID there), or null.
		/// </summary>
		public ListViewItem FindByTag(object Tag)
		{
			foreach (ListViewItem item in this.Items)
			{
				if (Equals(item.Tag, Tag))
					return item;
				if (item.Tag != null && Tag != null && item.Tag.GetType() != Tag.GetType()
					&& item.Tag is IConvertible && Tag is IConvertible)
				{
					try
					{
						if (Equals(Convert.ChangeType(item.Tag, Tag.GetType(), CultureInfo.InvariantCulture), Tag))
							return item;
					}
					catch (Exception)
					{
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Selects (and focuses) the given item alone and scrolls it into view.
		/// </summary>
		public void SelectItem(ListViewItem Item)
		{
			if (Item == null)
				return;
			this.SelectedItems.Clear();
			Item.Focused = true;
			Item.Selected = true;
			Item.EnsureVisible();
		}

		/// <summary>
		/// Selects the first item when the list has items but none is selected.
		/// </summary>
		public virtual void EnsureSelected()
		{
			if (this.Items.Count > 0 && this.SelectedItems.Count == 0)
				this.SelectItem(this.FocusedItem ?? this.Items[0]);
		}

		/// <summary>
		/// Moves the selection to the next item; false at the end of the list.
		/// </summary>
		public virtual bool SelectNextItem()
		{
			if (this.Items.Count == 0)
				return false;
			if (this.SelectedItems.Count == 0)
			{
				this.SelectItem(this.Items[0]);
				return true;
			}
			int index = this.SelectedItems[this.SelectedItems.Count - 1].Index;
			if (index + 1 >= this.Items.Count)
				return false;
			this.SelectItem(this.Items[index + 1]);
			return true;
		}

		/// <summary>
		/// Moves the selection to the previous item (stays on the first one).
		/// </summary>
		public virtual void SelectPrevItem()
		{
			if (this.Items.Count == 0)
				return;
			if (this.SelectedItems.Count == 0)
			{
				this.SelectItem(this.Items[this.Items.Count - 1]);
				return;
			}
			int index = this.SelectedItems[0].Index;
			if (index > 0)
				this.SelectItem(this.Items[index - 1]);
		}

		/// <summary>
		/// Takes the selection from every item.
		/// </summary>
		protected virtual void UnselectAll()
		{
			this.SelectedItems.Clear();
		}

		public new virtual void EnsureVisible(int Index)
		{
			base.EnsureVisible(Index);
		}

		/// <summary>
		/// Adds a row for the given record (or the record's ID) to the list: the Tag is the record, the row
		/// has one empty subitem a column for the caller to fill.
		/// </summary>
		public virtual ListViewItem CreateNewItem(object Datensatz)
		{
			ListViewItem item = new ListViewItem("") { Tag = Datensatz };
			while (item.SubItems.Count < this.Columns.Count)
				item.SubItems.Add("");
			return this.Items.Add(item);
		}

		/// <summary>
		/// Adds the row of a new record (CreateNewItem), selects it and scrolls it into view; a row with
		/// the same tag is replaced.
		/// </summary>
		public virtual ListViewItem InsertNewItem(object Tag)
		{
			ListViewItem alt = this.FindByTag(Tag);
			ListViewItem item = this.CreateNewItem(Tag);
			if (alt != null)
			{
				int index = alt.Index;
				this.Items.Remove(item);
				this.Items.RemoveAt(index);
				this.Items.Insert(index, item);
			}
			this.SelectItem(item);
			return item;
		}

		/// <summary>
		/// Removes the item with the given tag (record or ID) and selects its neighbour; false when none had it.
		/// </summary>
		public virtual bool DeleteItem(object Tag)
		{
			ListViewItem item = Tag as ListViewItem;
			if (item == null || item.ListView != this)
				item = this.FindByTag(Tag);
			if (item == null)
				return false;
			int index = item.Index;
			bool warAusgewählt = item.Selected;
			this.Items.Remove(item);
			if (warAusgewählt && this.Items.Count > 0)
				this.SelectItem(this.Items[Math.Min(index, this.Items.Count - 1)]);
			return true;
		}

		/// <summary>
		/// Removes the items.
		/// </summary>
		public virtual void Empty()
		{
			if (this.VirtualMode)
				this.VirtualListSize = 0;
			else
				this.Items.Clear();
		}

		#endregion

		#region Farben

		private void Einfärben()
		{
			if (!this.enableColorListView || this.colorBackground.IsEmpty || this.VirtualMode)
				return;
			this.BeginUpdate();
			try
			{
				for (int i = 0; i < this.Items.Count; i++)
					this.Items[i].BackColor = i % 2 == 1 ? this.colorBackground : this.BackColor;
			}
			finally
			{
				this.EndUpdate();
			}
		}

		#endregion

		#region Bildlauf, Tool tips, Suche

		/// <summary>
		/// How far the list is scrolled down, in pixels.
		/// </summary>
		public int ScrollBarOffsetY()
		{
			ListViewItem top = this.Items.Count > 0 ? this.TopItem : null;
			if (top == null)
				return 0;
			return top.Index * this.ItemHeight;
		}

		/// <summary>
		/// How far the list is scrolled to the right, in pixels (the items start left of the client area).
		/// </summary>
		public int ScrollBarOffsetX()
		{
			return this.Items.Count > 0 ? -this.Items[0].Bounds.Left : 0;
		}

		/// <summary>
		/// Scrolls the list by dx/dy pixels (as the list view's own scroll message); vertically in whole rows.
		/// </summary>
		public void Scroll(int dx, int dy)
		{
			if (this.Items.Count == 0 || this.ItemHeight <= 0)
				return;
			int top = this.TopItem != null ? this.TopItem.Index : 0;
			int ziel = System.Math.Max(0, System.Math.Min(this.Items.Count - 1, top + dy / this.ItemHeight));
			if (ziel != top)
				this.TopItem = this.Items[ziel];
			this.PrüfeBildlauf();
		}

		protected virtual void OnIsScrolled(ScrollEventArgs e)
		{
			this.scrolled = true;
			if (this.IsScrolled != null)
				this.IsScrolled(this, e);
		}

		private void PrüfeBildlauf()
		{
			int top = this.Items.Count > 0 && this.TopItem != null ? this.TopItem.Index : -1;
			if (top != this.letzteTopIndex)
			{
				this.letzteTopIndex = top;
				this.OnIsScrolled(new ScrollEventArgs(this.ScrollBarOffsetY()));
			}
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg == WM_VSCROLL || m.Msg == WM_MOUSEWHEEL)
				this.PrüfeBildlauf();
		}

		protected override void OnContextMenuChanged(EventArgs e)
		{
			base.OnContextMenuChanged(e);
			if (this.ContextMenu != null)
				this.KontextmenüVerbinden(this.ContextMenu);
		}

		/// <summary>Escape while Menü is open on the list closes Menü alone (also a menu the mask shows on the list itself).</summary>
		internal void KontextmenüVerbinden(ContextMenu Menü)
		{
			Menü.Popup += (s, a) => { if (Menü.SourceControl == this) this.kontextmenü = Menü; };
			Menü.Collapse += (s, a) => { if (this.kontextmenü == Menü) this.kontextmenü = null; };
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Escape while the right-click menu is open closes the menu alone, as on .NET: Mono's menu loop hands the key to
			// the list, whose menu closes on it but passes it on to the mask (its Escape or Abbrechen closed the mask)
			if (this.kontextmenü != null && keyData == Keys.Escape)
			{
				MenüTaste.Invoke(this.kontextmenü, new object[] { msg, keyData });
				return true;
			}
			// a key without a code (Mono's Windows key, which the start's filter drops in the program's loops, see
			// ZephirTastenBelegung) reaches the list in the menu's own loop: the menu took it for its first item without
			// an underlined letter, the mask for an action without a key
			if (keyData == Keys.None)
				return true;
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>The key step of the menu (Menu.ProcessCmdKey, protected internal).</summary>
		private static readonly System.Reflection.MethodInfo MenüTaste = typeof(Menu).GetMethod("ProcessCmdKey",
			System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(Message).MakeByRefType(), typeof(Keys) }, null);

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			this.PrüfeBildlauf();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Mono's list takes the focus on a click only when its item control is not marked focused, which it still is
			// after a modal dialog closed (no control has the focus then); a list clicked by the user has the focus
			if (!this.ContainsFocus && this.CanFocus)
				this.Focus();
			base.OnMouseDown(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (!this.noAutoFocus && this.CanFocus && this.FindForm() == Form.ActiveForm && !this.ContainsFocus)
			{
				// never takes the focus from an input the user may be typing in
				Form f = this.FindForm();
				Control aktiv = f != null ? f.ActiveControl : null;
				while (aktiv is ContainerControl && ((ContainerControl)aktiv).ActiveControl != null)
					aktiv = ((ContainerControl)aktiv).ActiveControl;
				if (aktiv != null && !(aktiv is ListView) && !(aktiv is ButtonBase) && !(aktiv is TreeView))
					return;
				this.Focus();
			}
		}

		#endregion

		#region Ausgabe

		/// <summary>
		/// The shown columns and all items as tab-separated text (header line first).
		/// </summary>
		public string AlsText()
		{
			StringBuilder sb = new StringBuilder();
			int[] order = this.GetColumnOrder();
			List<int> spalten = new List<int>();
			foreach (int i in order)
				if (this.IsColumnVisible(this.Columns[i]))
					spalten.Add(i);
			for (int k = 0; k < spalten.Count; k++)
				sb.Append(k > 0 ? "\t" : "").Append(this.Columns[spalten[k]].Text);
			sb.AppendLine();
			foreach (ListViewItem item in this.Items)
			{
				for (int k = 0; k < spalten.Count; k++)
				{
					int i = spalten[k];
					sb.Append(k > 0 ? "\t" : "").Append(i < item.SubItems.Count ? (item.SubItems[i].Text ?? "").Replace('\t', ' ') : "");
				}
				sb.AppendLine();
			}
			return sb.ToString();
		}

		/// <summary>
		/// Writes the list into a file the user picks, as a table Excel opens (tab-separated, UTF-16).
		/// </summary>
		public void ExcelExport()
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "Excel (*.xls)|*.xls|Text (*.txt)|*.txt";
				dlg.FileName = (this.Name ?? "Liste") + ".xls";
				if (dlg.ShowDialog(this.FindForm()) != DialogResult.OK)
					return;
				File.WriteAllText(dlg.FileName, this.AlsText(), Encoding.Unicode);
			}
		}

		/// <summary>
		/// Prints the shown columns of the list, one line an item, with the column header on each page.
		/// </summary>
		public void ListenDruck()
		{
			if (!this.druckenErmöglichen)
				return;
			string[] zeilen = this.AlsText().Replace("\r", "").TrimEnd('\n').Split('\n');
			int nächste = 1;
			using (System.Drawing.Printing.PrintDocument doc = new System.Drawing.Printing.PrintDocument())
			using (Font font = new Font(this.Font.FontFamily, 8f))
			using (Font fett = new Font(this.Font.FontFamily, 8f, FontStyle.Bold))
			{
				doc.DocumentName = this.Name;
				doc.PrintPage += delegate(object sender, System.Drawing.Printing.PrintPageEventArgs e)
				{
					float y = e.MarginBounds.Top;
					float h = font.GetHeight(e.Graphics) + 2;
					this.DruckeZeile(e.Graphics, zeilen[0], fett, e.MarginBounds, y);
					y += h * 1.5f;
					while (nächste < zeilen.Length && y + h <= e.MarginBounds.Bottom)
					{
						this.DruckeZeile(e.Graphics, zeilen[nächste++], font, e.MarginBounds, y);
						y += h;
					}
					e.HasMorePages = nächste < zeilen.Length;
				};
				using (PrintDialog pd = new PrintDialog())
				{
					pd.Document = doc;
					if (pd.ShowDialog(this.FindForm()) == DialogResult.OK)
						doc.Print();
				}
			}
		}

		private void DruckeZeile(Graphics g, string Zeile, Font Font, Rectangle Rand, float Y)
		{
			string[] zellen = Zeile.Split('\t');
			float breite = Rand.Width / (float)Math.Max(1, zellen.Length);
			for (int i = 0; i < zellen.Length; i++)
				g.DrawString(zellen[i], Font, Brushes.Black, new RectangleF(Rand.Left + i * breite, Y, breite - 4, Font.GetHeight(g) + 2));
		}

		#endregion
	}
}
