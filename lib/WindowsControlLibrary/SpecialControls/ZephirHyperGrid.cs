using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Eine Zeile eines ZephirHyperGrid wurde über die Eingabefelder geändert (UpdateItem) oder
	/// bekommt sie gleich angezeigt (ShowEditControls).
	/// </summary>
	public delegate void UpdateItemEventHandler(ListViewItem lvi);

	/// <summary>
	/// Liste, deren Zellen direkt bearbeitet werden: jede Spalte kann ein Eingabefeld haben
	/// (SetColumnControl), das über der Zelle der ausgewählten Zeile erscheint; Änderungen im Feld
	/// gehen sofort in die Zelle und werden mit UpdateItem gemeldet.
	/// </summary>
	public partial class ZephirHyperGrid : EditableListView
	{
		/// <summary>
		/// Die Auswahl der Zeile über ihre Nummer.
		/// </summary>
		public class Zeilenauswahl
		{
			private readonly ZephirHyperGrid grid;

			internal Zeilenauswahl(ZephirHyperGrid grid)
			{
				this.grid = grid;
			}

			/// <summary>
			/// Die Nummer der ausgewählten Zeile (-1: keine); Setzen wählt sie aus.
			/// </summary>
			public int SelectedIndex
			{
				get { return grid.SelectedIndices.Count > 0 ? grid.SelectedIndices[0] : -1; }
				set
				{
					grid.SelectedIndices.Clear();
					if (value >= 0 && value < grid.Items.Count)
					{
						grid.Items[value].Selected = true;
						grid.Items[value].Focused = true;
						grid.Items[value].EnsureVisible();
					}
				}
			}
		}

		/// <summary>
		/// Ein Wert wurde über ein Eingabefeld in die Zeile geschrieben.
		/// </summary>
		public event UpdateItemEventHandler UpdateItem;

		/// <summary>
		/// Die Eingabefelder werden für die Zeile gefüllt und gezeigt.
		/// </summary>
		public event UpdateItemEventHandler ShowEditControls;

		/// <summary>
		/// Eine neue Zeile soll eingefügt werden (Neu-Zeile, Einfg).
		/// </summary>
		public event ListViewEditEventHandler ItemEinfügen;

		/// <summary>
		/// Eine Zeile wurde kopiert (Strg+C); Item ist die Kopie (KopierteItem).
		/// </summary>
		public event ListViewEditEventHandler ItemKopieren;

		private readonly Dictionary<ColumnHeader, Control> editoren = new Dictionary<ColumnHeader, Control>();
		private readonly Zeilenauswahl listBoxAuswahl;
		private DrawItemEventHandler drawListViewItem;
		private ListViewItem kopierteItem;
		private ListViewItem bearbeitet;
		private bool füllen;

		public ZephirHyperGrid()
		{
			listBoxAuswahl = new Zeilenauswahl(this);
			FullRowSelect = true;
			MultiSelect = false;
			HideSelection = false;
		}

		/// <summary>
		/// Die Zeilenauswahl über die Nummer der Zeile.
		/// </summary>
		[Browsable(false)]
		public Zeilenauswahl listBox
		{
			get { return listBoxAuswahl; }
		}

		/// <summary>
		/// Die zuletzt kopierte Zeile (Strg+C).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ListViewItem KopierteItem
		{
			get { return kopierteItem; }
			set { kopierteItem = value; }
		}

		/// <summary>
		/// Ob die Neu-Zeile gezeigt wird.
		/// </summary>
		[DefaultValue(true)]
		public bool ShowNeuItem
		{
			get { return AllowNew; }
			set { AllowNew = value; }
		}

		/// <summary>
		/// Zeichnet die Zeilen selbst (die Liste zeichnet dann nur noch die Zellen ohne Empfänger).
		/// </summary>
		public event DrawItemEventHandler DrawListViewItem
		{
			add
			{
				drawListViewItem += value;
				OwnerDraw = drawListViewItem != null;
			}
			remove
			{
				drawListViewItem -= value;
				OwnerDraw = drawListViewItem != null;
			}
		}

		/// <summary>
		/// Bearbeitet die Spalte mit dem Feld (TextBox, DateTimePicker, CheckBox, ComboBox, …).
		/// </summary>
		public void SetColumnControl(ColumnHeader spalte, Control feld)
		{
			if (spalte == null || feld == null)
				return;
			editoren[spalte] = feld;
			feld.Visible = false;
			if (feld is CheckBox)
				((CheckBox)feld).CheckedChanged += Feld_Geändert;
			else if (feld is DateTimePicker)
				((DateTimePicker)feld).ValueChanged += Feld_Geändert;
			else if (feld is ComboBox)
				((ComboBox)feld).SelectedIndexChanged += Feld_Geändert;
			feld.TextChanged += Feld_Geändert;
			feld.KeyDown += Feld_KeyDown;
		}

		#region Eingabefelder

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			FelderZeigen();
		}

		protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
		{
			base.OnColumnWidthChanged(e);
			FelderZeigen();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			FelderZeigen();
		}

		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			base.OnInvalidated(e);
			// Mono meldet keinen Auswahlwechsel, wenn die Zeilen geleert werden (Items.Clear): die Felder
			// folgen dann den neu geladenen Zeilen, statt in die entfernte Zeile zu schreiben.
			if (bearbeitet != null && bearbeitet.ListView != this)
				FelderZeigen();
		}

		private void FelderZeigen()
		{
			ListViewItem lvi = SelectedItems.Count > 0 ? SelectedItems[0] : null;
			bool zeigen = lvi != null && lvi != NeuItem && !Protected && Parent != null;
			bearbeitet = zeigen ? lvi : null;
			if (!zeigen)
			{
				foreach (Control feld in editoren.Values)
					feld.Visible = false;
				return;
			}
			füllen = true;
			try
			{
				if (ShowEditControls != null)
					ShowEditControls(lvi);
				foreach (KeyValuePair<ColumnHeader, Control> ed in editoren)
				{
					int spalte = ed.Key.Index;
					if (spalte < 0 || spalte >= lvi.SubItems.Count)
						continue;
					Rectangle zelle = lvi.SubItems[spalte].Bounds;
					if (spalte == 0 && Columns.Count > 1)
						zelle.Width = Columns[0].Width;
					Control feld = ed.Value;
					if (feld.Parent != Parent)
					{
						if (feld.Parent != null)
							feld.Parent.Controls.Remove(feld);
						Parent.Controls.Add(feld);
					}
					Point ort = Parent.PointToClient(PointToScreen(zelle.Location));
					feld.SetBounds(ort.X, ort.Y, zelle.Width, Math.Max(zelle.Height, feld.Height));
					WertInFeld(feld, lvi.SubItems[spalte].Text);
					feld.Visible = zelle.Bottom > 0 && zelle.Top < ClientSize.Height;
					feld.BringToFront();
				}
			}
			finally
			{
				füllen = false;
			}
		}

		private static void WertInFeld(Control feld, string text)
		{
			if (feld is CheckBox)
			{
				string t = (text ?? "").Trim().ToLowerInvariant();
				((CheckBox)feld).Checked = t == "x" || t == "1" || t == "ja" || t == "true" || t == Texte.T("ja").ToLowerInvariant();
			}
			else if (feld is DateTimePicker)
			{
				DateTime wert;
				if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out wert))
				{
					DateTimePicker dtp = (DateTimePicker)feld;
					if (wert < dtp.MinDate)
						wert = dtp.MinDate;
					if (wert > dtp.MaxDate)
						wert = dtp.MaxDate;
					dtp.Value = wert;
				}
			}
			else
				feld.Text = text ?? "";
		}

		private static string WertAusFeld(Control feld)
		{
			if (feld is CheckBox)
				return ((CheckBox)feld).Checked.ToString();
			if (feld is DateTimePicker)
			{
				DateTimePicker dtp = (DateTimePicker)feld;
				if (dtp.Format == DateTimePickerFormat.Time)
					return dtp.Value.ToString("t", CultureInfo.CurrentCulture);
				if (dtp.Format == DateTimePickerFormat.Custom && !string.IsNullOrEmpty(dtp.CustomFormat))
					return dtp.Value.ToString(dtp.CustomFormat, CultureInfo.CurrentCulture);
				return dtp.Value.ToString("d", CultureInfo.CurrentCulture);
			}
			return feld.Text;
		}

		private void Feld_Geändert(object sender, EventArgs e)
		{
			if (füllen || bearbeitet == null)
				return;
			Control feld = (Control)sender;
			foreach (KeyValuePair<ColumnHeader, Control> ed in editoren)
			{
				if (ed.Value != feld)
					continue;
				int spalte = ed.Key.Index;
				if (spalte < 0 || spalte >= bearbeitet.SubItems.Count)
					return;
				string neu = WertAusFeld(feld);
				if (bearbeitet.SubItems[spalte].Text == neu)
					return;
				bearbeitet.SubItems[spalte].Text = neu;
				if (UpdateItem != null)
					UpdateItem(bearbeitet);
				return;
			}
		}

		private void Feld_KeyDown(object sender, KeyEventArgs e)
		{
			// Pfeil hoch/runter im Feld wechselt die Zeile.
			if (e.Modifiers != Keys.None || (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down) || sender is ComboBox)
				return;
			int index = listBoxAuswahl.SelectedIndex + (e.KeyCode == Keys.Down ? 1 : -1);
			if (index >= 0 && index < Items.Count && Items[index] != NeuItem)
			{
				listBoxAuswahl.SelectedIndex = index;
				((Control)sender).Focus();
				e.Handled = true;
			}
		}

		#endregion

		protected override void OnItemHinzufügen(ListViewEditEventArgs e)
		{
			base.OnItemHinzufügen(e);
			if (ItemEinfügen != null)
				ItemEinfügen(this, e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.C && SelectedItems.Count > 0 && SelectedItems[0] != NeuItem)
			{
				kopierteItem = (ListViewItem)SelectedItems[0].Clone();
				if (ItemKopieren != null)
					ItemKopieren(this, new ListViewEditEventArgs(kopierteItem));
				e.Handled = true;
				return;
			}
			base.OnKeyDown(e);
		}

		protected override void OnDrawItem(DrawListViewItemEventArgs e)
		{
			if (drawListViewItem == null)
			{
				e.DrawDefault = true;
				base.OnDrawItem(e);
				return;
			}
			DrawItemState zustand = (e.State & ListViewItemStates.Selected) != 0 ? DrawItemState.Selected : DrawItemState.Default;
			drawListViewItem(this, new DrawItemEventArgs(e.Graphics, Font, e.Bounds, e.ItemIndex, zustand, ForeColor, BackColor));
		}

		protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
			e.DrawDefault = drawListViewItem == null;
			base.OnDrawSubItem(e);
		}

		protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
			base.OnDrawColumnHeader(e);
		}
	}
}
