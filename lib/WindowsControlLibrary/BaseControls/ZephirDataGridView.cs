using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The data grid view of the program's masks: read-only (no adding or deleting of rows) while Protected.
	/// </summary>
	public class ZephirDataGridView : DataGridView, IProtectableControl
	{
		private bool isProtected = false;
		private bool readOnlyVorher, hinzufügenVorher, löschenVorher;

		public ZephirDataGridView()
		{
		}

		/// <summary>
		/// Sortiert die Zeilen neu: nach der zuletzt sortierten Spalte in ihrer Richtung, sonst nach der ersten
		/// Spalte aufsteigend (ungebunden, über SortCompare).
		/// </summary>
		public void SortBy()
		{
			DataGridViewColumn spalte = this.SortedColumn ?? (this.Columns.Count > 0 ? this.Columns[0] : null);
			if (spalte == null || this.DataSource != null)
				return;
			this.Sort(spalte, this.SortOrder == SortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected; }
			set
			{
				if (value == this.isProtected)
					return;
				this.isProtected = value;
				if (value)
				{
					this.readOnlyVorher = this.ReadOnly;
					this.hinzufügenVorher = this.AllowUserToAddRows;
					this.löschenVorher = this.AllowUserToDeleteRows;
					this.EndEdit();
					this.ReadOnly = true;
					this.AllowUserToAddRows = false;
					this.AllowUserToDeleteRows = false;
				}
				else
				{
					this.ReadOnly = this.readOnlyVorher;
					this.AllowUserToAddRows = this.hinzufügenVorher;
					this.AllowUserToDeleteRows = this.löschenVorher;
				}
			}
		}
	}
}
