/*
 * User control that shows one surcharge value for each of six price lists in a grid, either as a
 * percentage or as a euro amount. Init must run first: it wires the editing handlers, loads the
 * values and the mode from a GlobalerWert, and builds a six-row table named "Zuschläge". Edits are
 * copied back into tmpWerte when focus leaves the grid. The indexer and IsProzent then expose the
 * result.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WaWi.Artikel.GlobaleOptionen;

namespace OptionswahlModul
{
	/// <summary>
	/// Zusammenfassung für OWZuschläge.
	/// </summary>
	public partial class OWZuschlägeControl : System.Windows.Forms.UserControl
	{
		DataRow lastRow;
		DataGridCell lastCell;

		private GlobalerWert globalerWert;
		/// <summary>
		/// Index i holds the value shown in grid row i, whose PL column is i+1.
		/// </summary>
		private decimal[] tmpWerte;

		public OWZuschlägeControl()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
		}
		public bool IsProzent
		{
			get
			{
				return isProzent;
			}
		}
		/// <summary>
		/// Needs Init to have run. Valid indexes run from 0 to length minus 1; for example, index 0
		/// returns the value of price list 1.
		/// </summary>
		public decimal this[int index]
		{
			get
			{
				if(index < 0 || index >= tmpWerte.GetLength(0) ) {
					throw new System.IndexOutOfRangeException(Sprachtools.Translate("Diese Preisliste gibt es nicht."));
				}
			   return tmpWerte[index];
			}
		}

		public void Init(GlobalerWert gw)
		{
			if(gw == null)
				throw new ArgumentNullException(Sprachtools.Translate("gw"), Sprachtools.Translate("Es muss ein \"Globaler Wert\" angegeben werden."));

			// A minus key typed into a Wert cell clears the cell instead, so negative values
			// cannot be typed.
			this.dgtbcWert.TextBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);

			this.dgtbcPL.ReadOnlyChanged += new EventHandler(dgtbc_ReadOnlyChanged);
			this.dgtbcWert.ReadOnlyChanged += new EventHandler(dgtbc_ReadOnlyChanged);

			// The handlers are attached just above, so this change already gives the PL edit box
			// the protected colour.
			dgtbcPL.ReadOnly = true;

			this.globalerWert = gw;
			this.isProzent = globalerWert.IsProzent;

			this.tmpWerte = gw.Preisliste;

			if (IsProzent)
			{
				rbProzent.Checked = true;
				dgtbcWert.HeaderText = "%";
			}
			else
			{
				rbPreis.Checked = !IsProzent;
				dgtbcWert.HeaderText = "€";
			}

			if(dgZuschläge.Table != null)
				dgZuschläge.Table.Clear();
			dgZuschläge.DataSource = null;
			dgZuschläge.FillGrid("Zuschläge");
			DataTable t = dgZuschläge.Table;

			t.Columns.Add("PL", typeof(string));
			t.Columns.Add("Wert", typeof(decimal));
			dgZuschläge.FillWidth();
			t.Rows.Clear();

			// Builds exactly six rows with PL 1 to 6, so tmpWerte needs at least six entries.
			for(int i=0; i!=6; ++i)
			{
				DataRow newRow = dgZuschläge.Table.NewRow();
				newRow["PL"] = i+1;
				newRow["Wert"] = tmpWerte[i];
				t.Rows.Add(newRow);
			}
			// With adding and deleting blocked, the grid keeps exactly six rows, so the row index
			// stays in step with the tmpWerte index.
			CurrencyManager cm = (CurrencyManager)this.dgZuschläge.BindingContext[dgZuschläge.DataSource, dgZuschläge.DataMember];

			((DataView)cm.List).AllowNew = false;
			((DataView)cm.List).AllowDelete = false;

			return;
		}

		void TextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar == '-')
			{
				TextBox tb = sender as TextBox;
				tb.Text = string.Empty;
				e.Handled = true;
			}
		}

		void dgtbc_ReadOnlyChanged(object sender, EventArgs e)
		{
			DataGridTextBoxColumn tmp = sender as DataGridTextBoxColumn;

			if(tmp.ReadOnly)
				tmp.TextBox.BackColor = ZephirColors.ProtectedBackColor;
			else
				tmp.TextBox.BackColor = ZephirColors.DefaultBackColor;
		}

		private void dgZuschläge_Enter(object sender, System.EventArgs e)
		{
			lastCell = dgZuschläge.CurrentCell;
			lastRow = dgZuschläge.CurrentRow;
		}

		private void dgZuschläge_Leave(object sender, System.EventArgs e)
		{
			// Commits a pending cell edit before the values are read.
			this.dgZuschläge.ValidateAndAcceptChanges();

			for(int i=0; i!= dgZuschläge.Table.Rows.Count; ++i)
			{
				try
				{
					// A cell holding DBNull fails the cast and is stored as 0.
					tmpWerte[i] = (decimal)dgZuschläge.Table.Rows[i]["Wert"];
				}
				catch (System.InvalidCastException)
				{
					tmpWerte[i] = 0.0M;
				}
			}
		}

		private void dgZuschläge_CurrentCellChanged(object sender, System.EventArgs e)
		{
			lastRow = dgZuschläge.CurrentRow;
			lastCell = dgZuschläge.CurrentCell;
		}

		private void rbProzent_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both radio handlers take their state from rbProzent alone, so either one gives the
			// same result; for example, choosing "in Euro" sets the header to € and isProzent to
			// false.
			this.dgtbcWert.HeaderText = rbProzent.Checked ? "%" : "€";
			this.isProzent = rbProzent.Checked;
			this.dgZuschläge.Update();
		}

		private void rbPreis_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dgtbcWert.HeaderText = rbProzent.Checked ? "%" : "€";
			this.isProzent = rbProzent.Checked;
			this.dgZuschläge.Update();
		}
	}
}
