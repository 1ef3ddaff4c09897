using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The data grid of the program's masks, over one DataTable (Table): FillGrid shows the table under a
	/// mapping name, FillWidth spreads the columns over the width, CurrentRow is the row of the current cell.
	/// Read-only while Protected; edits of the table are reported through ContentChanged.
	/// </summary>
	public class ZephirDataGrid : DataGrid, IProtectableControl, IContentchangeableControl, IValidatableControl
	{
		private DataTable table = null;
		private bool isProtected = false;

		/// <summary>The text colour, readable where a designer gave the background colour (as ZephirTextBox.ForeColor).</summary>
		public override System.Drawing.Color ForeColor
		{
			get { return ZephirTextBox.Schriftfarbe(base.ForeColor, BackColor); }
			set { base.ForeColor = value; }
		}

		public event EventHandler ContentChanged;

		public ZephirDataGrid()
		{
		}

		/// <summary>
		/// The table the grid shows.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(null)]
		public DataTable Table
		{
			get { return this.table; }
			set
			{
				if (this.table != null)
				{
					this.table.ColumnChanged -= this.Table_Changed;
					this.table.RowDeleted -= this.Table_Changed;
					this.table.TableNewRow -= this.Table_NewRow;
				}
				this.table = value;
				if (this.table != null)
				{
					this.table.ColumnChanged += this.Table_Changed;
					this.table.RowDeleted += this.Table_Changed;
					this.table.TableNewRow += this.Table_NewRow;
				}
			}
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return this.isProtected; }
			set
			{
				this.isProtected = value;
				this.ReadOnly = value;
			}
		}

		/// <summary>
		/// The row of the current cell, or null.
		/// </summary>
		[Browsable(false)]
		public DataRow CurrentRow
		{
			get
			{
				if (this.table == null || this.BindingContext == null)
					return null;
				CurrencyManager cm = this.DataSource != null ? this.BindingContext[this.DataSource, this.DataMember] as CurrencyManager : null;
				if (cm != null && cm.Position >= 0 && cm.Position < cm.Count)
				{
					DataRowView drv = cm.Current as DataRowView;
					if (drv != null)
						return drv.Row;
				}
				int index = this.CurrentRowIndex;
				if (index >= 0 && index < this.table.DefaultView.Count)
					return this.table.DefaultView[index].Row;
				return null;
			}
		}

		/// <summary>
		/// Shows a fresh, empty Table named after the mapping name (the name the table styles refer to); the
		/// callers add its columns and rows.
		/// </summary>
		public void FillGrid(string MappingName)
		{
			this.Table = new DataTable(MappingName ?? "");
			this.SetDataBinding(this.table, "");
			foreach (DataGridTableStyle ts in this.TableStyles)
				if (string.IsNullOrEmpty(ts.MappingName))
					ts.MappingName = this.table.TableName;
		}

		/// <summary>
		/// Widens the columns of the shown table style in proportion so they fill the grid's width.
		/// </summary>
		public void FillWidth()
		{
			DataGridTableStyle ts = null;
			foreach (DataGridTableStyle s in this.TableStyles)
				if (this.table != null && s.MappingName == this.table.TableName)
					ts = s;
			if (ts == null || ts.GridColumnStyles.Count == 0)
				return;
			int summe = 0;
			foreach (DataGridColumnStyle cs in ts.GridColumnStyles)
				summe += Math.Max(cs.Width, 1);
			int verfügbar = this.ClientSize.Width - (ts.RowHeadersVisible ? ts.RowHeaderWidth : 0)
				- (this.VertScrollBar.Visible ? this.VertScrollBar.Width : 0) - 4;
			if (verfügbar <= 0 || summe <= 0)
				return;
			foreach (DataGridColumnStyle cs in ts.GridColumnStyles)
				cs.Width = Math.Max(cs.Width, 1) * verfügbar / summe;
		}

		/// <summary>
		/// Ends the edit of the current cell and takes it into the table; false when the value was refused.
		/// </summary>
		public bool ValidateAndAcceptChanges()
		{
			// a grid without data has no edit to take
			if (this.DataSource == null)
				return true;
			try
			{
				// Mono's EndEdit takes the cell through its column (the column null throws); a grid without a style
				// of its table (its own columns) has no column edit to end
				DataGridCell cell = this.CurrentCell;
				DataGridTableStyle stil = this.table != null ? this.TableStyles[this.table.TableName] : null;
				if (stil != null && cell.ColumnNumber < stil.GridColumnStyles.Count)
					this.EndEdit(stil.GridColumnStyles[cell.ColumnNumber], cell.RowNumber, false);
				if (this.BindingContext != null && this.DataSource != null)
					this.BindingContext[this.DataSource, this.DataMember].EndCurrentEdit();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private void Table_Changed(object sender, EventArgs e)
		{
			if (this.ContentChanged != null)
				this.ContentChanged(this, EventArgs.Empty);
		}

		private void Table_NewRow(object sender, DataTableNewRowEventArgs e)
		{
			this.Table_Changed(sender, e);
		}
	}
}
