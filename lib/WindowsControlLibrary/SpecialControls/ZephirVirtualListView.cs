using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Füllt die Zeile lvi aus dem Datensatz dr der Abfrage einer ZephirVirtualListView.
	/// </summary>
	public delegate void QueryItemHandler(ListViewItem lvi, DataRecordEx dr);

	/// <summary>
	/// Liste für große Suchergebnisse: Init führt die Abfrage aus und füllt die Liste, QueryItem füllt
	/// jede Zeile aus ihrem Datensatz. Die Zeilen sind gewöhnliche Items (kein virtueller Modus), da die
	/// Aufrufer die Liste auch mit Items.Clear/Add/Remove füllen; VirtualListSize nennt die Zeilen der Abfrage. Sortiert
	/// wird über die Abfrage (SetSortingColumn, SekundärSortierung) oder mit einem Klick auf den
	/// Spaltenkopf nach dem angezeigten Text.
	/// </summary>
	public class ZephirVirtualListView : FenvitoListView
	{
		/// <summary>
		/// Zugriff auf die Zeilen über ihre Nummer (die Zeile wird bei Bedarf gebaut).
		/// </summary>
		public class VirtualItems
		{
			private readonly ZephirVirtualListView liste;

			internal VirtualItems(ZephirVirtualListView liste)
			{
				this.liste = liste;
			}

			public ListViewItem this[int index]
			{
				get { return liste.Sichtbar(index); }
			}

			public int Count
			{
				get { return liste.ItemCount; }
			}
		}

		/// <summary>
		/// Füllt eine Zeile aus ihrem Datensatz.
		/// </summary>
		public event QueryItemHandler QueryItem;

		/// <summary>
		/// Nach dem Laden der gespeicherten Spalteneinstellungen.
		/// </summary>
		public event EventHandler UserSettingsLoaded;

		private readonly VirtualItems items2;
		private readonly Dictionary<int, ListViewItem> cache = new Dictionary<int, ListViewItem>();
		// die Abfragezeile jeder Zeile der Liste (die Liste ordnet ihre Zeilen mit Sorting selbst um)
		private readonly Dictionary<ListViewItem, object[]> abfragezeilen = new Dictionary<ListViewItem, object[]>();
		private readonly Dictionary<int, Dictionary<string, string>> mappings = new Dictionary<int, Dictionary<string, string>>();
		private DB_Connection db;
		private string sql;
		private string schlüssel;
		private int maxAnzahl;
		private string[] namen = new string[0];
		private Type[] typen = new Type[0];
		private List<object[]> zeilen = new List<object[]>();
		private Dictionary<object[], int> abfrageReihenfolge = new Dictionary<object[], int>();
		private int results;
		private string sortSpalte;
		private bool sortAufsteigend = true;
		private string sekundärSortierung;
		private bool zweiteSortierungZulassen;
		private bool sortierungNachZahlen;
		private bool[] sortable;
		private int klickSpalte = -1;
		private object[] platzhalter;
		private bool klickAufsteigend = true;
		private bool stumm;

		public ZephirVirtualListView()
		{
			items2 = new VirtualItems(this);
			// Sortiert wird über die Abfrage oder nach dem Text (OnColumnClick), nicht durch ZephirListView.
			AllowSorting = false;
		}

		#region Abfrage

		/// <summary>
		/// Führt die Abfrage aus und zeigt ihre Zeilen. schlüssel: die Spalte, deren Wert jede Zeile
		/// als Tag bekommt; maxAnzahl: höchstens so viele Zeilen (0: alle).
		/// </summary>
		public void Init(DB_Connection db, string sql, string schlüssel, int maxAnzahl)
		{
			this.db = db;
			this.sql = sql;
			this.schlüssel = schlüssel;
			this.maxAnzahl = maxAnzahl;
			Neuladen();
		}

		public void Init(DB_Connection db, string sql, string schlüssel)
		{
			Init(db, sql, schlüssel, 0);
		}

		/// <summary>
		/// Die Abfrage; Setzen führt sie neu aus.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SQL
		{
			get { return sql; }
			set
			{
				sql = value;
				if (db != null)
					Neuladen();
			}
		}

		/// <summary>
		/// Die Anzahl der gefundenen Zeilen (auch über maxAnzahl hinaus), mit der Platzhalterzeile eines neuen
		/// Datensatzes (InsertNewItem) und ohne die mit DeleteItem herausgenommenen.
		/// </summary>
		[Browsable(false)]
		public int Results
		{
			get { return results; }
		}

		/// <summary>
		/// Die Anzahl der angezeigten Zeilen.
		/// </summary>
		[Browsable(false)]
		public int ItemCount
		{
			get { return Items.Count; }
		}

		[Browsable(false)]
		public VirtualItems Items2
		{
			get { return items2; }
		}

		/// <summary>
		/// Die ausgewählten Zeilen (über ihre Nummern).
		/// </summary>
		[Browsable(false)]
		public new List<ListViewItem> SelectedItems
		{
			get
			{
				List<ListViewItem> liste = new List<ListViewItem>();
				foreach (int i in SelectedIndices)
					liste.Add(Sichtbar(i));
				return liste;
			}
		}

		/// <summary>
		/// Führt die Abfrage erneut aus; die Auswahl bleibt auf derselben Nummer, soweit es sie gibt.
		/// </summary>
		public void Neuladen()
		{
			if (db == null || string.IsNullOrEmpty(sql))
				return;
			List<object[]> neu = new List<object[]>();
			using (IDataReaderEx dr = db.getResultReaderEx(sql + OrderBy()))
			{
				int n = dr.FieldCount;
				namen = new string[n];
				typen = new Type[n];
				for (int i = 0; i < n; i++)
				{
					namen[i] = dr.GetName(i);
					typen[i] = dr.GetFieldType(i) ?? typeof(object);
				}
				while (dr.Read())
				{
					object[] werte = new object[n];
					dr.GetValues(werte);
					neu.Add(werte);
				}
			}
			results = neu.Count;
			if (maxAnzahl > 0 && neu.Count > maxAnzahl)
				neu.RemoveRange(maxAnzahl, neu.Count - maxAnzahl);
			abfrageReihenfolge = new Dictionary<object[], int>();
			for (int i = 0; i < neu.Count; i++)
				abfrageReihenfolge[neu[i]] = i;
			Anzeigen(neu);
		}

		/// <summary>
		/// Bei einer neuen Suche bleibt die oberste sichtbare Zeile stehen, soweit es sie noch gibt.
		/// </summary>
		public bool ScrollpositionBeiNeuerSucheMerken { get; set; }

		private void Anzeigen(List<object[]> neu)
		{
			int oben = (ScrollpositionBeiNeuerSucheMerken && IsHandleCreated && Items.Count > 0 && TopItem != null) ? TopItem.Index : -1;
			zeilen = neu;
			cache.Clear();
			SelectedIndices.Clear();
			ListViewItem[] neueZeilen = new ListViewItem[zeilen.Count];
			abfragezeilen.Clear();
			for (int i = 0; i < zeilen.Count; i++)
				abfragezeilen[neueZeilen[i] = Bauen(i)] = zeilen[i];
			BeginUpdate();
			Items.Clear();
			Items.AddRange(neueZeilen);
			EndUpdate();
			VirtualListSize = zeilen.Count;
			if (oben >= 0 && zeilen.Count > 0)
				EnsureVisible(Math.Min(oben, zeilen.Count - 1));
			Invalidate();
		}

		private string OrderBy()
		{
			List<string> teile = new List<string>();
			if (!string.IsNullOrEmpty(sortSpalte))
				teile.Add(sortSpalte.Trim() + (sortAufsteigend ? " ASC" : " DESC"));
			if (!string.IsNullOrEmpty(sekundärSortierung))
				teile.Add(sekundärSortierung.Trim());
			if (teile.Count == 0)
				return "";
			return " ORDER BY " + string.Join(", ", teile.ToArray());
		}

		/// <summary>
		/// Leert die Liste.
		/// </summary>
		public override void Empty()
		{
			results = 0;
			Anzeigen(new List<object[]>());
		}

		#endregion

		#region Zeilen

		/// <summary>
		/// Die Zeile der Liste (sie kennt dann ihre Nummer, Index).
		/// </summary>
		internal ListViewItem Sichtbar(int index)
		{
			if (index >= 0 && index < Items.Count)
				return Items[index];
			return Zeile(index);
		}

		internal ListViewItem Zeile(int index)
		{
			ListViewItem lvi;
			if (cache.TryGetValue(index, out lvi))
				return lvi;
			lvi = Bauen(index);
			if (cache.Count > 2000)
				cache.Clear();
			cache[index] = lvi;
			return lvi;
		}

		private ListViewItem Bauen(int index)
		{
			ListViewItem lvi = new ListViewItem("");
			for (int i = 1; i < Math.Max(1, Columns.Count); i++)
				lvi.SubItems.Add("");
			if (index < 0 || index >= zeilen.Count)
				return lvi;
			object[] werte = zeilen[index];
			int schlüsselIndex = SpaltenIndex(schlüssel);
			if (schlüsselIndex >= 0 && !(werte[schlüsselIndex] is DBNull) && werte[schlüsselIndex] != null)
			{
				object wert = werte[schlüsselIndex];
				try
				{
					lvi.Tag = Convert.ToInt32(wert, CultureInfo.InvariantCulture);
				}
				catch (Exception)
				{
					lvi.Tag = wert;
				}
			}
			if (QueryItem != null && werte != platzhalter)
			{
				DataReaderEx datensatz = new DataReaderEx(namen, typen, new object[][] { werte });
				datensatz.Read();
				QueryItem(lvi, datensatz);
			}
			else if (werte != platzhalter)
			{
				// ohne QueryItem zeigen die Spalten die der Abfrage in ihrer Reihenfolge
				for (int i = 0; i < lvi.SubItems.Count && i < werte.Length; i++)
					lvi.SubItems[i].Text = Convert.ToString(werte[i]);
			}
			foreach (KeyValuePair<int, Dictionary<string, string>> m in mappings)
			{
				if (m.Key < 0 || m.Key >= lvi.SubItems.Count)
					continue;
				string text;
				if (m.Value.TryGetValue(lvi.SubItems[m.Key].Text.Trim(), out text))
					lvi.SubItems[m.Key].Text = text;
			}
			return lvi;
		}

		private int SpaltenIndex(string name)
		{
			if (string.IsNullOrEmpty(name))
				return -1;
			string gesucht = name.Trim();
			int punkt = gesucht.LastIndexOf('.');
			for (int i = 0; i < namen.Length; i++)
				if (string.Equals(namen[i], gesucht, StringComparison.OrdinalIgnoreCase)
					|| (punkt >= 0 && string.Equals(namen[i], gesucht.Substring(punkt + 1), StringComparison.OrdinalIgnoreCase)))
					return i;
			return -1;
		}

		protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
		{
			e.Item = Zeile(e.ItemIndex);
			base.OnRetrieveVirtualItem(e);
		}

		protected override void OnSearchForVirtualItem(SearchForVirtualItemEventArgs e)
		{
			// Tippen springt zur ersten Zeile, deren erste Spalte so beginnt.
			for (int i = Math.Max(0, e.StartIndex); i < VirtualListSize; i++)
			{
				if (Zeile(i).Text.StartsWith(e.Text ?? "", StringComparison.CurrentCultureIgnoreCase))
				{
					e.Index = i;
					break;
				}
			}
			base.OnSearchForVirtualItem(e);
		}

		/// <summary>
		/// Nach dem Anlegen eines Datensatzes: führt die Abfrage neu aus und wählt seine Zeile; liefert
		/// die Abfrage ihn (noch) nicht, steht eine leere Platzhalterzeile mit seiner ID am Ende.
		/// </summary>
		public ListViewItem InsertNewItem(int id)
		{
			Neuladen();
			ListViewItem lvi = FindByTag(id);
			if (lvi == null)
			{
				object[] werte = new object[namen.Length];
				if (SpaltenIndex(schlüssel) >= 0)
					werte[SpaltenIndex(schlüssel)] = id;
				platzhalter = werte;
				zeilen.Add(werte);
				VirtualListSize = zeilen.Count;
				lvi = Items.Add(Bauen(zeilen.Count - 1));
				lvi.Tag = id;
				abfragezeilen[lvi] = werte;
				results++;
			}
			SetFocusSelection(lvi.Index, true);
			return lvi;
		}

		/// <summary>
		/// Nimmt die Zeile mit dem Tag aus der Liste (z.B. die Platzhalterzeile eines verworfenen
		/// Datensatzes); false, wenn keine ihn hat.
		/// </summary>
		public override bool DeleteItem(object Tag)
		{
			ListViewItem lvi = Tag as ListViewItem ?? FindByTag(Tag);
			if (lvi == null)
				return false;
			object[] zeile;
			if (abfragezeilen.TryGetValue(lvi, out zeile) && zeilen.Remove(zeile))
				results--;
			cache.Clear();
			VirtualListSize = zeilen.Count;
			// Wie beim Kürzen der Liste im virtuellen Modus meldet das Herausnehmen keine neue Auswahl.
			stumm = true;
			try
			{
				Items.Remove(lvi);
			}
			finally
			{
				stumm = false;
			}
			return true;
		}

		/// <summary>
		/// Druckt alle Zeilen der Liste.
		/// </summary>
		public void ListenDruck()
		{
			new ListenDrucker(this, Sichtbar, Items.Count, Text).Drucken();
		}

		/// <summary>
		/// Wählt nur die Zeile mit der Nummer aus und setzt den Fokus darauf.
		/// </summary>
		public void SetFocusSelection(int index, bool sichtbarMachen)
		{
			SetSelection(index, sichtbarMachen);
			if (index >= 0 && index < Items.Count)
				Sichtbar(index).Focused = true;
		}

		/// <summary>
		/// Wählt nur die Zeile aus und setzt den Fokus darauf.
		/// </summary>
		public void SetFocusSelection(ListViewItem zeile, bool sichtbarMachen)
		{
			SetFocusSelection(zeile.Index, sichtbarMachen);
		}

		/// <summary>
		/// Wählt nur die Zeile mit der Nummer aus.
		/// </summary>
		public void SetSelection(int index, bool sichtbarMachen)
		{
			if (index < 0 || index >= Items.Count)
				return;
			SelectedIndices.Clear();
			SelectedIndices.Add(index);
			if (sichtbarMachen)
				EnsureVisible(index);
		}

		public void SelectItem(int index, bool sichtbarMachen)
		{
			SetFocusSelection(index, sichtbarMachen);
		}

		#endregion

		#region Anzeige von Werten

		/// <summary>
		/// Zeigt in der Spalte statt der Werte die Texte (gleiche Stelle in beiden Feldern).
		/// </summary>
		public void MappingerstellenAllgemein(int spalte, int[] werte, string[] texte)
		{
			Dictionary<string, string> m = new Dictionary<string, string>();
			for (int i = 0; i < werte.Length && i < texte.Length; i++)
				m[werte[i].ToString(CultureInfo.InvariantCulture)] = texte[i];
			mappings[spalte] = m;
			cache.Clear();
		}

		/// <summary>
		/// Zeigt in der Spalte statt der ID den Namen des Aufzählungswerts (ID und ToString).
		/// </summary>
		public void MappingerstellenEnumwrapper(int spalte, IEnumerable werte)
		{
			Dictionary<string, string> m = new Dictionary<string, string>();
			foreach (object w in werte)
			{
				if (w == null)
					continue;
				PropertyInfo id = w.GetType().GetProperty("ID");
				object schlüsselwert = id != null ? id.GetValue(w, null) : Convert.ToInt32(w, CultureInfo.InvariantCulture);
				m[Convert.ToString(schlüsselwert, CultureInfo.InvariantCulture)] = w.ToString();
			}
			mappings[spalte] = m;
			cache.Clear();
		}

		public void MappingerstellenBelegtypen(int spalte, IEnumerable werte)
		{
			MappingerstellenEnumwrapper(spalte, werte);
		}

		#endregion

		#region Sortierung

		/// <summary>
		/// Sortiert die Abfrage nach der Spalte (Spaltenname der Abfrage) und lädt neu.
		/// </summary>
		public void SetSortingColumn(string spalte, bool aufsteigend)
		{
			sortSpalte = spalte;
			sortAufsteigend = aufsteigend;
			klickSpalte = -1;
			if (db != null)
				Neuladen();
		}

		/// <summary>
		/// Sortiert nach dem angezeigten Text der Spalte.
		/// </summary>
		public void SetSortingColumn(int spalte, bool aufsteigend)
		{
			NachTextSortieren(spalte, aufsteigend);
		}

		/// <summary>
		/// Setzt die Sortierung auf die der Abfrage zurück.
		/// </summary>
		public void InitSortingColumn()
		{
			sortSpalte = null;
			klickSpalte = -1;
			if (db != null)
				Neuladen();
		}

		/// <summary>
		/// Zusätzliche Sortierung der Abfrage (SQL, z.B. "aNummer DESC").
		/// </summary>
		[DefaultValue(null)]
		public string SekundärSortierung
		{
			get { return sekundärSortierung; }
			set { sekundärSortierung = value; }
		}

		/// <summary>
		/// Beim Sortieren per Klick bleibt die vorige Sortierung als zweite erhalten.
		/// </summary>
		[DefaultValue(false)]
		public bool ZweiteSortierungZulassen
		{
			get { return zweiteSortierungZulassen; }
			set { zweiteSortierungZulassen = value; }
		}

		/// <summary>
		/// Spalten per Klick als Zahlen sortieren.
		/// </summary>
		[DefaultValue(false)]
		public bool SortierungNachZahlen
		{
			get { return sortierungNachZahlen; }
			set { sortierungNachZahlen = value; }
		}

		/// <summary>
		/// Welche Spalten per Klick sortiert werden (null: alle).
		/// </summary>
		[DefaultValue(null)]
		public bool[] Sortable
		{
			get { return sortable; }
			set { sortable = value; }
		}

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			AllowSorting = false;
			base.OnColumnClick(e);
			if (sortable != null && (e.Column >= sortable.Length || !sortable[e.Column]))
				return;
			bool aufsteigend = klickSpalte != e.Column || !klickAufsteigend;
			NachTextSortieren(e.Column, aufsteigend);
		}

		private void NachTextSortieren(int spalte, bool aufsteigend)
		{
			if (zeilen.Count == 0)
				return;
			List<KeyValuePair<string, object[]>> schlüssel = new List<KeyValuePair<string, object[]>>();
			for (int i = 0; i < zeilen.Count; i++)
			{
				ListViewItem lvi = Zeile(i);
				string text = spalte < lvi.SubItems.Count ? lvi.SubItems[spalte].Text : "";
				schlüssel.Add(new KeyValuePair<string, object[]>(text, zeilen[i]));
			}
			List<int> reihenfolge = new List<int>();
			for (int i = 0; i < schlüssel.Count; i++)
				reihenfolge.Add(i);
			// Bei gleichem Text entscheidet mit ZweiteSortierungZulassen die vorige Sortierung,
			// sonst die Reihenfolge der Abfrage.
			reihenfolge.Sort((a, b) =>
			{
				int c = Vergleichen(schlüssel[a].Key, schlüssel[b].Key);
				if (!aufsteigend)
					c = -c;
				if (c != 0)
					return c;
				if (zweiteSortierungZulassen)
					return a.CompareTo(b);
				return Abfrageposition(schlüssel[a].Value).CompareTo(Abfrageposition(schlüssel[b].Value));
			});
			List<object[]> neu = new List<object[]>();
			foreach (int i in reihenfolge)
				neu.Add(schlüssel[i].Value);
			klickSpalte = spalte;
			klickAufsteigend = aufsteigend;
			Anzeigen(neu);
		}

		private int Abfrageposition(object[] zeile)
		{
			int i;
			return abfrageReihenfolge.TryGetValue(zeile, out i) ? i : int.MaxValue;
		}

		private int Vergleichen(string a, string b)
		{
			decimal da, db2;
			bool za = decimal.TryParse(a, NumberStyles.Number, CultureInfo.CurrentCulture, out da);
			bool zb = decimal.TryParse(b, NumberStyles.Number, CultureInfo.CurrentCulture, out db2);
			if (za && zb)
				return da.CompareTo(db2);
			if (sortierungNachZahlen && za != zb)
				return za ? -1 : 1;
			DateTime ta, tb;
			if (!sortierungNachZahlen && DateTime.TryParse(a, CultureInfo.CurrentCulture, DateTimeStyles.None, out ta) && DateTime.TryParse(b, CultureInfo.CurrentCulture, DateTimeStyles.None, out tb))
				return ta.CompareTo(tb);
			return string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
		}

		#endregion

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if (!stumm)
				base.OnSelectedIndexChanged(e);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (UserSettingsLoaded != null)
				UserSettingsLoaded(this, EventArgs.Empty);
		}
	}
}
