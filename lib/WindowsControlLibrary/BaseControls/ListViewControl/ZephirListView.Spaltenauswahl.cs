using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls.ListViewControl
{
	/// <summary>
	/// Was Listen mit eigener Spaltenauswahl (ListViewColumnEditor) brauchen: die Spaltenbreiten merken,
	/// Reihenfolge und Sichtbarkeit setzen, den Index der Zeile unter einem Punkt finden.
	/// </summary>
	public partial class ZephirListView
	{
		/// <summary>Die Breiten der Spalten (nach Spaltenindex), von GetColumnWidths gefüllt; verborgene mit ihrer gemerkten Breite.</summary>
		protected int[] columnWidths = new int[0];

		private bool spaltenGeändert;

		/// <summary>Wird gesetzt, wenn der Benutzer die Spalten geändert hat: die Einstellung wird dann gespeichert.</summary>
		protected bool bColumnWasChanged
		{
			get { return this.spaltenGeändert; }
			set
			{
				this.spaltenGeändert = value;
				if (value)
					this.SaveListViewColumns();
			}
		}

		/// <summary>Liest die aktuellen Spaltenbreiten nach columnWidths.</summary>
		protected void GetColumnWidths()
		{
			this.columnWidths = new int[this.Columns.Count];
			foreach (ColumnHeader ch in this.Columns)
			{
				int breite;
				this.columnWidths[ch.Index] = this.versteckteBreiten.TryGetValue(ch, out breite) ? breite : ch.Width;
			}
		}

		/// <summary>
		/// Setzt Breiten, Reihenfolge (Spaltenindizes in Anzeigereihenfolge) und Sichtbarkeit (nach Spaltenindex) der Spalten.
		/// </summary>
		public void SetColumnOrder(int[] Breiten, int[] Reihenfolge, bool[] Sichtbar)
		{
			this.BeginUpdate();
			try
			{
				for (int pos = 0; Reihenfolge != null && pos < Reihenfolge.Length; pos++)
					if (Reihenfolge[pos] >= 0 && Reihenfolge[pos] < this.Columns.Count)
						this.Columns[Reihenfolge[pos]].DisplayIndex = pos;
				foreach (ColumnHeader ch in this.Columns)
				{
					bool sichtbar = Sichtbar == null || ch.Index >= Sichtbar.Length || Sichtbar[ch.Index];
					if (sichtbar)
					{
						this.ShowColumn(ch);
						if (Breiten != null && ch.Index < Breiten.Length && Breiten[ch.Index] > 0)
							ch.Width = Breiten[ch.Index];
					}
					else
						this.HideColumn(ch);
				}
			}
			finally
			{
				this.EndUpdate();
			}
			this.LetzteSpalteAnpassen();
		}

		/// <summary>Der Index der Zeile unter dem Punkt (Client-Koordinaten), -1 wenn dort keine steht.</summary>
		protected int GetItemIndexAt(Point Punkt)
		{
			ListViewItem item = this.GetItemAt(Punkt.X, Punkt.Y);
			return item != null ? item.Index : -1;
		}
	}
}
