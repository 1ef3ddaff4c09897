/*
 * Keeps a grid of six price-list rows for one article, where the columns Preis, Marge, Aufschlag,
 * Rohertrag and USD are always recomputed from whichever one the user edited, through the matching
 * Ertragswerte.Von* function. Every computation reads the purchase price per sales unit (tbEP
 * divided by faktor) and the purchase and sales quantities from the ArtikelFormular. Füllen must
 * run before Laden, because Füllen creates the columns that Laden's rows fill and hooks the cell
 * events. Each batch or single recalculation sets Ertragswerte.CacheDollarKurs to true and resets
 * it to false on success and in the catch blocks.
 */
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;

namespace ArtikelModul
{
	/// <summary>
	/// Summary description for PreiseKalkulationsDataGrid.
	/// </summary>
	public class PreiseKalkulationsDataGrid : ZephirDataGrid
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private WindowsControlLibrary.Mandanten.Mandant mandantInfo;
		/// <summary>
		/// The row and cell the user was on before the current cell moved; the edit is read from
		/// this row and column, not from the new current cell.
		/// </summary>
		private DataRow lastRow;
		private DataGridCell lastCell;
		private BasisArtikel basisartikel;

		private ArtikelFormular artikelFormular;

		private bool showBrutto;

    /// <summary>
    /// faktor, ekmenge, vkmenge and epProVkmenge are reread from the form at the start of every
    /// UpdateRowVon* call, so they only hold the inputs of the last computation.
    /// </summary>
    private decimal faktor;
		private decimal ekmenge;
		private decimal vkmenge;
		private decimal epProVkmenge;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// PreiseKalkulationsDataGrid
			// 
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

    public PreiseKalkulationsDataGrid()
		{
			InitializeComponent();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool ShowBrutto
		{
		  get { return showBrutto; }
		  set
		  {
		    // The setter recomputes every row from its price, keeping Preis and refreshing the
		    // derived columns.
		    showBrutto = value;
		    try
		    {
		      Ertragswerte.CacheDollarKurs = true;
          foreach (DataRow row in Table.Rows)
          {
            UpdateRowVonPreis(row);
          }
          Ertragswerte.CacheDollarKurs = false;
		    }
		    catch (Exception ex)
		    {
          Ertragswerte.CacheDollarKurs = false;
          throw ex;
		    }
		    
		  }
		}

		/// <summary>
		/// If the faktor box shows 0, faktor becomes 1 so the division in GetEkpProVkMenge stays
		/// defined; otherwise the divisor comes from the selected variant's base article.
		/// </summary>
		public void FaktorLesen()
		{
      //Wenn Faktor auf 0 ist, dann darf er natürlich nicht mit Decimal w0 geteilt werden
			if (artikelFormular.tbFaktor.Value == 0)
		    faktor = 1;
      else
			  faktor = artikelFormular.GewählteVariante.BasisArtikel.FaktorEkZuVKZurBerechnung;
		}

		private decimal GetEkpProVkMenge()
		{
			// Example: tbEP 12 with faktor 4 gives 3 per sales unit.
			decimal retVal = (artikelFormular.tbEP.Value/faktor);
			return retVal;
		}

		/// <summary>
		/// Preis is the input here and is never overwritten. A DBNull or unparsable price makes
		/// decimal.Parse throw a FormatException, which CurrentRowWasChanged catches.
		/// </summary>
		public void UpdateRowVonPreis(DataRow row)
		{
			FaktorLesen();

			epProVkmenge = GetEkpProVkMenge();
			vkmenge = this.artikelFormular.Vkmenge;
			ekmenge = this.artikelFormular.Ekmenge;

			// Der Einheitspreis in der Liste ist gross, aber der Ker rechnet nur mit netto
			decimal netto = basisartikel.DefaultVariante.GetVK(decimal.Parse(row["Preis"].ToString()), BruttoNetto.Netto);

			// The grid price is converted to net first, because the computation expects a net
			// sales price.
			Ertragswerte val = Ertragswerte.VonPreis(epProVkmenge, netto, ekmenge, vkmenge);
			row["Marge"] = val.Marge;
			row["Rohertrag"] = val.Rohertrag;
			row["USD"] = val.USD;
			row["Aufschlag"] = val.Aufschlag;
		}

		/// <param name="basisVK">Der Ker gibt immer netto aus</param>
		private decimal GetBruttoVK(decimal basisVK)
		{
			if (basisartikel.BruttoNetto == BruttoNetto.Brutto)
			{
				return FMath.Round(FMath.NettoSteuernAufschlagen(basisVK, basisartikel.SteuerschlüsselVK.Steuersatz));
			}
			return basisVK;
		}

		public void UpdateRowVonMarge(DataRow row)
		{
			FaktorLesen();

			epProVkmenge = GetEkpProVkMenge();
			ekmenge = this.artikelFormular.Ekmenge;
			vkmenge = this.artikelFormular.Vkmenge;
			// An empty Marge cell counts as 0.
			decimal marge = !row.IsNull("Marge") ? decimal.Parse(row["Marge"].ToString()) : 0;

			// A margin of 100% or more is clamped to 99.99 and written back before computing, so
			// 100 or 150 both end up as 99.99.
			if (marge >= 100)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Marge kann nicht größer oder gleich 100 sein."));
				row["Marge"] = marge = 99.99m;
			}

			Ertragswerte val = Ertragswerte.VonMarge(epProVkmenge, marge, ekmenge, vkmenge);
			decimal brutto = GetBruttoVK(val.VK);
			row["Preis"] = brutto;
			row["Rohertrag"] = val.Rohertrag;
			row["USD"] = val.USD;
			row["Aufschlag"] = val.Aufschlag;
		}

		public void UpdateRowVonRohertrag(DataRow row)
		{
			FaktorLesen();

			epProVkmenge = GetEkpProVkMenge();
			ekmenge = this.artikelFormular.Ekmenge;
			vkmenge = this.artikelFormular.Vkmenge;
			// The Rohertrag path has no clamp; an empty cell counts as 0.
			decimal rohertrag = !row.IsNull("Rohertrag") ? decimal.Parse(row["Rohertrag"].ToString()) : 0;
			Ertragswerte val = Ertragswerte.VonRohertrag(epProVkmenge, rohertrag, ekmenge, vkmenge);
			decimal brutto = GetBruttoVK(val.VK);
			row["Preis"] = brutto;
			row["Marge"] = val.Marge;
			row["USD"] = val.USD;
			row["Aufschlag"] = val.Aufschlag;
		}

		public void UpdateRowVonUSD(DataRow row)
		{
			FaktorLesen();

			epProVkmenge = GetEkpProVkMenge();
			ekmenge = this.artikelFormular.Ekmenge;
			vkmenge = this.artikelFormular.Vkmenge;
			// An empty USD cell counts as 0, and the other columns are derived from it like in
			// UpdateRowVonRohertrag.
			decimal usd = !row.IsNull("USD") ? decimal.Parse(row["USD"].ToString()) : 0;
			Ertragswerte val = Ertragswerte.VonUSD(epProVkmenge, usd, ekmenge, vkmenge);
			decimal brutto = GetBruttoVK(val.VK);
			row["Preis"] = brutto;
			row["Marge"] = val.Marge;
			row["Rohertrag"] = val.Rohertrag;
			row["Aufschlag"] = val.Aufschlag;
		}

		public void UpdateRowVonAufschlag(DataRow row)
		{
			FaktorLesen();

			epProVkmenge = GetEkpProVkMenge();
			ekmenge = this.artikelFormular.Ekmenge;
			vkmenge = this.artikelFormular.Vkmenge;
			// An empty Aufschlag cell counts as 0. Note that the column order differs from the
			// field order: Aufschlag is column 4, before Rohertrag.
			decimal aufschlag = !row.IsNull("Aufschlag") ? decimal.Parse(row["Aufschlag"].ToString()) : 0;
			Ertragswerte val = Ertragswerte.VonAufschlag(epProVkmenge, aufschlag, ekmenge, vkmenge);
			decimal brutto = GetBruttoVK(val.VK);
			row["Preis"] = brutto;
			row["Marge"] = val.Marge;
			row["USD"] = val.USD;
			row["Rohertrag"] = val.Rohertrag;
		}

		public void Füllen()
		{
			FillGrid("Verkaufspreise");

			DataTable tab = Table;
			// The order of these columns fixes the indexes that CurrentRowWasChanged dispatches
			// on: Preis 2, Marge 3, Aufschlag 4, Rohertrag 5, USD 6.
			tab.Columns.Add(new DataColumn("PL", typeof(string)));
			tab.Columns.Add(new DataColumn("Bezeichnung", typeof(string)));
			tab.Columns.Add(new DataColumn("Preis", typeof(decimal)));
			tab.Columns.Add(new DataColumn("Marge", typeof(decimal)));
			tab.Columns.Add(new DataColumn("Aufschlag", typeof(decimal)));
			tab.Columns.Add(new DataColumn("Rohertrag", typeof(decimal)));
			tab.Columns.Add(new DataColumn("USD", typeof(decimal)));

			FillWidth();

			// New and deleted rows are blocked, so the grid keeps exactly the rows Laden builds.
			CurrencyManager manager = (CurrencyManager) this.BindingContext[this.DataSource, this.DataMember];

			((DataView) manager.List).AllowNew = false;
			((DataView) manager.List).AllowDelete = false;

			CurrentCellChanged += new EventHandler(CurrentRowWasChanged);
			Enter += new EventHandler(WasEntered);
        }

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
		{
			// Return commits the pending edit and recomputes right away instead of moving the
			// cell. Returning true stops the base grid from handling the key.
			if (keyData == Keys.Return)
			{
				ValidateAndAcceptChanges();
				CurrentRowWasChanged(null, null);
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void WasEntered(object sender, EventArgs e)
		{
			// Seeds lastCell and lastRow, so the first cell change after focus knows which column
			// was edited.
			lastCell = CurrentCell;
			lastRow = CurrentRow;
		}

		private void CurrentRowWasChanged(object sender, EventArgs e)
		{
			// Any row that is not Unchanged means an edit (or freshly added rows) since the last
			// AcceptChanges.
			bool havechanged = false;
			foreach (DataRow row in Table.Rows)
			{
				if (row.RowState != DataRowState.Unchanged)
				{
					havechanged = true;
					break;
				}
			}

			if (havechanged)
			{
				try
				{
					Ertragswerte.CacheDollarKurs = true;

					// The column of the previous cell picks the source value. Columns 0 and 1 (PL,
					// Bezeichnung) fall through to the log line.
					if (lastCell.ColumnNumber == 2)
						UpdateRowVonPreis(lastRow);
					else if (lastCell.ColumnNumber == 3)
						UpdateRowVonMarge(lastRow);
					else if (lastCell.ColumnNumber == 4)
						UpdateRowVonAufschlag(lastRow);
					else if (lastCell.ColumnNumber == 5)
						UpdateRowVonRohertrag(lastRow);
					else if (lastCell.ColumnNumber == 6)
						UpdateRowVonUSD(lastRow);
					else
						Console.WriteLine("error unknown column");

				}
				catch (FormatException ex)
				{
					Ertragswerte.CacheDollarKurs = false;

					// After this branch, execution still reaches the flag reset and AcceptChanges
					// below.
					Console.WriteLine(ex);
					ZephirEvents.Notification(Sprachtools.Translate("Geben Sie einen gültigen Wert ein"));
					UnSelect(CurrentCell.RowNumber);
					CurrentCell = lastCell;
				}
				catch (Exception ex)
				{
					Ertragswerte.CacheDollarKurs = false;
					throw ex;
				}

				Ertragswerte.CacheDollarKurs = false;
				// Marks every row Unchanged, including the values just recomputed, so only new
				// edits trigger the next recompute.
				Table.AcceptChanges();
			}

			// Recorded after the recompute so the next change is judged by the cell being left
			// now.
			lastRow = CurrentRow;
			lastCell = CurrentCell;
		}

		private void Einkaufspreisgeändert(object sender, EventArgs e)
		{
			// Only when the article is marked modified are all rows recomputed from their prices.
			if (this.basisartikel.Modified)
			{
				try
				{
					Ertragswerte.CacheDollarKurs = true;
          foreach (DataRow row in Table.Rows)
          {
            UpdateRowVonPreis(row);
          }
          Ertragswerte.CacheDollarKurs = false;
				}
				catch (Exception ex)
				{
          Ertragswerte.CacheDollarKurs = false;
          throw ex;
				}
			}
		}

		public void Laden(BasisArtikel basisartikel, WindowsControlLibrary.Mandanten.Mandant mandantInfo, ArtikelFormular artikelFormular)
		{
			// Set on the field rather than through the property, so loading does not trigger a
			// recompute.
			showBrutto = false;

			this.mandantInfo = mandantInfo;
			this.basisartikel = basisartikel;
			this.artikelFormular = artikelFormular;

			this.ekmenge = artikelFormular.Ekmenge;
			this.vkmenge = artikelFormular.Vkmenge;

			//Wenn Änderung im Mengenfeld, mit Einkaufspreisgeändert-Methode CDgrVerkaufspreise mitnehmen
			artikelFormular.tbEK.Validated -= Einkaufspreisgeändert;
			// Each handler is removed before it is added, so repeated Laden calls do not stack
			// extra subscriptions beyond what these += lines add.
			artikelFormular.tbEK.Validated -= Einkaufspreisgeändert;
			artikelFormular.tbZuschlag.Validated -= Einkaufspreisgeändert;
			artikelFormular.tbFaktor.Validated -= Einkaufspreisgeändert;
			artikelFormular.tbEK.Validated += Einkaufspreisgeändert;
			artikelFormular.tbEK.Validated += Einkaufspreisgeändert;
			artikelFormular.tbZuschlag.Validated += Einkaufspreisgeändert;
			artikelFormular.tbFaktor.Validated += Einkaufspreisgeändert;

			DataTable tab = Table;
			tab.Rows.Clear();

			try
			{
				// The warehouse settings are reloaded so the price-list names read below are
				// current.
				LagerModul.LagerEinrichtung.GetEinrichtung().Reload();
				Ertragswerte.CacheDollarKurs = true;

				// There are six price lists, indexes 0 to 5, shown 1-based in PL: i = 0 gives PL
				// "1".
				for (int i = 0; i < 6; i++)
				{
					DataRow row = tab.NewRow();
					row["PL"] = i + 1;
					row["Bezeichnung"] = LagerModul.LagerEinrichtung.GetEinrichtung().Preislisten[i];
					row["Preis"] = basisartikel.DefaultVariante.PreisListe[i];

					// Rows are added without AcceptChanges and stay Added, so the first cell
					// change afterwards counts as a change in CurrentRowWasChanged.
					UpdateRowVonPreis(row);
					tab.Rows.Add(row);
				}
				Ertragswerte.CacheDollarKurs = false;
			}
			catch (Exception ex)
			{
				Ertragswerte.CacheDollarKurs = false;
				throw ex;
			}
		}

		public void Clear()
		{
			// The UpdateRowVon* methods dereference basisartikel, so after Clear they need a new
			// Laden.
			if (basisartikel != null)
			{
				showBrutto = false;
				basisartikel = null;
				Table.Rows.Clear();
				CurrencyManager manager = (CurrencyManager) this.BindingContext[this.DataSource, this.DataMember];
				((DataView) manager.List).AllowNew = false;
				((DataView) manager.List).AllowDelete = false;
			}
		}

		public void EKMenge_Neu(ArtikelFormular artikelFormular)
		{
			this.artikelFormular = artikelFormular;
				
			// Recomputes the rows of the form's dgVerkaufspreise table. UpdateRowVonPreis rereads
			// Ekmenge from the form, so the new quantity takes effect there.
			DataTable tab = artikelFormular.dgVerkaufspreise.Table;
			
			try
			{
				Ertragswerte.CacheDollarKurs = true;
				foreach (DataRow row in tab.Rows)
				{
					UpdateRowVonPreis(row);
				}
				Ertragswerte.CacheDollarKurs = false;
			}
			catch (Exception ex)
			{
				Ertragswerte.CacheDollarKurs = false;

				throw ex;
			}
}

		public void VKMenge_Neu(ArtikelFormular artikelFormular)
		{
			// Same as EKMenge_Neu, with the new sales quantity picked up by UpdateRowVonPreis.
			this.artikelFormular = artikelFormular;
				
			DataTable tab = artikelFormular.dgVerkaufspreise.Table;

			try
			{
				Ertragswerte.CacheDollarKurs = true;
				foreach (DataRow row in tab.Rows)
				{
					UpdateRowVonPreis(row);
				}
				Ertragswerte.CacheDollarKurs = false;
			}
			catch (Exception ex)
			{
				Ertragswerte.CacheDollarKurs = false;

				throw ex;
			}
		}
  }
}
