using System;
using System.ComponentModel;
using System.Data;

namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// A combo box filled from a query of the client's database (Fill): the first column of Query is the
	/// value (SelectedValue), the second the text shown. With Nulldatensatzzulassen an empty entry (value
	/// DBNull) comes first. SelectedIndexChanged2 is raised after a change of the choice once the box is
	/// filled (not while filling). Fill is in ZephirDBComboBox.Fill.cs.
	/// </summary>
	public partial class ZephirDBComboBox : ZephirComboBox
	{
		private string query = "";
		private bool nulldatensatzzulassen = true;
		private SprachModus sprachModus = SprachModus.Nein;
		private bool füllt = false;

		public event EventHandler SelectedIndexChanged2;

		public ZephirDBComboBox()
		{
		}

		/// <summary>
		/// The SELECT whose first column is the value and second the text shown.
		/// </summary>
		[DefaultValue("")]
		public string Query
		{
			get { return this.query; }
			set { this.query = value ?? ""; }
		}

		[DefaultValue(true)]
		public bool Nulldatensatzzulassen
		{
			get { return this.nulldatensatzzulassen; }
			set { this.nulldatensatzzulassen = value; }
		}

		[DefaultValue(SprachModus.Nein)]
		public SprachModus SprachModus
		{
			get { return this.sprachModus; }
			set { this.sprachModus = value; }
		}

		private bool sortiert;

		/// <summary>
		/// The rows are shown sorted by their text. A bound combo box can't sort its items itself (its values would
		/// no longer match the rows), so the table is sorted before it is bound.
		/// </summary>
		[DefaultValue(false)]
		public new bool Sorted
		{
			get { return this.sortiert; }
			set { this.sortiert = value; }
		}

		/// <summary>
		/// Shows the rows of a table (first column value, second text), keeping the chosen value where it is
		/// still there.
		/// </summary>
		protected void Anzeigen(DataTable Tabelle)
		{
			object gewählt = this.SelectedValue;
			this.füllt = true;
			try
			{
				if (this.sortiert && Tabelle.Columns.Count > 1)
					Tabelle = new DataView(Tabelle, "", Tabelle.Columns[1].ColumnName, DataViewRowState.CurrentRows).ToTable();
				if (this.nulldatensatzzulassen)
				{
					DataRow leer = Tabelle.NewRow();
					Tabelle.Rows.InsertAt(leer, 0);
				}
				this.DataSource = null;
				this.ValueMember = Tabelle.Columns[0].ColumnName;
				this.DisplayMember = Tabelle.Columns.Count > 1 ? Tabelle.Columns[1].ColumnName : Tabelle.Columns[0].ColumnName;
				this.DataSource = Tabelle;
				if (gewählt != null && gewählt != DBNull.Value)
					this.SelectedValue = gewählt;
				else
					this.SelectedIndex = Tabelle.Rows.Count > 0 ? 0 : -1;
			}
			finally
			{
				this.füllt = false;
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (!this.füllt && this.SelectedIndexChanged2 != null)
				this.SelectedIndexChanged2(this, e);
		}
	}
}
