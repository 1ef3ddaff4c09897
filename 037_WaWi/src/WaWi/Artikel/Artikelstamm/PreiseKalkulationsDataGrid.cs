/*
 * Shows an article's six selling price lists as rows and keeps each row's price, margin, markup,
 * gross profit and USD value consistent: when one of them is edited, the others are recomputed by
 * the matching Ertragswerte method from the form's EP value divided by the factor and the form's
 * purchase and sale quantities. Füllen must run first to build the columns and hook the grid
 * events. Laden then fills the rows for an article and subscribes to the form's purchase price
 * fields. CurrentRowWasChanged remembers the last cell and recomputes its row once the user leaves
 * it or presses Return. Every batch recompute switches Ertragswerte.CacheDollarKurs on and resets
 * it on both normal and failing exit.
 */
#region Using Directives

using WindowsControlLibrary;
using System;
using System.Data;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;

using WindowsControlLibrary.Misc;

using WindowsControlLibrary.Globalization;
#endregion

namespace WaWi.Artikel.Artikelstamm
{
	public class PreiseKalkulationsDataGrid : WindowsControlLibrary.BaseControls.ZephirDataGrid
    {
		#region Properties

		#region Localvariables

		WindowsControlLibrary.Mandanten.Mandant mandantInfo;
		/// <summary>
		/// Row and cell the user was in before the current one; CurrentRowWasChanged recomputes
		/// this row, choosing by this cell's column, because the edit has to be finished before the
		/// new values can be read.
		/// </summary>
		DataRow lastRow;
		DataGridCell lastCell;

		BasisArtikel basisartikel;

		ArtikelFormular artikelFormular;

		bool showBrutto;

		decimal ekmenge;
		/// <summary>
		/// Recomputed at the start of every UpdateRowVon method, so its value only ever reflects
		/// the form state read by the last update.
		/// </summary>
		decimal epProVkmenge;
		/// <summary>
		/// Divisor for the EP value, set by FaktorLesen; it is 1 whenever the form's factor box
		/// shows 0.
		/// </summary>
		decimal faktor;
		decimal vkmenge;

		IContainer components;

        #endregion
        
        #endregion

        #region Constructors

        public PreiseKalkulationsDataGrid()
		{
            InitializeComponent();
            var currentUser = WindowsControlLibrary.Benutzerverwaltung.User.Current;
        }

		#endregion

		#region Datahandling

		#region Save

		#endregion
	
		#region Load

        /// <summary>
        /// Hidden from the designer and property grid because setting it recomputes the rows, which
        /// needs a loaded article and form.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public bool ShowBrutto
		{
            get
            {
                return showBrutto;
            }
            set
            {
                // Every row is recomputed from its stored price, so the other columns follow the
                // new display mode while the prices stay as they are.
                showBrutto = value;
                try
                {
                    Ertragswerte.CacheDollarKurs = true;
                    foreach ( DataRow dr in Table.Rows )
                    {
                        UpdateRowVonPreis( dr );
                    }
                    Ertragswerte.CacheDollarKurs = false;
                }
                catch ( Exception ex )
                {
                    Ertragswerte.CacheDollarKurs = false;
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Does nothing unless an article is loaded; because basisartikel is reset to null, a
        /// second call in a row is a no-op.
        /// </summary>
        public void Clear()
        {
            if ( basisartikel != null )
            {
                showBrutto = false;

                basisartikel = null;

                Table.Rows.Clear();

                // The bound DataView is locked against adding and deleting rows, so the grid keeps
                // exactly the rows that Laden created.
                var cm = (CurrencyManager)BindingContext[DataSource, DataMember];
                ((DataView)cm.List).AllowNew    = false;
                ((DataView)cm.List).AllowDelete = false;
            }
        }

		/// <summary>
		/// Replaces the form reference and recomputes every row of the form's dgVerkaufspreise
		/// table from its price; each UpdateRowVonPreis call rereads the quantities from the form,
		/// so a new purchase quantity takes effect here.
		/// </summary>
		public void EKMenge_Neu( ArtikelFormular ArtikelFormular)
		{
            artikelFormular = ArtikelFormular;
            var t = artikelFormular.dgVerkaufspreise.Table;
            try
            {
                Ertragswerte.CacheDollarKurs = true;
                foreach (DataRow dr in t.Rows)
                {
                    UpdateRowVonPreis(dr);
                }
                Ertragswerte.CacheDollarKurs = false;
            }
            catch (Exception ex)
            {
                Ertragswerte.CacheDollarKurs = false;
                throw ex;
            }
		}
   
		public void FaktorLesen()
		{
            // A factor box showing 0 would make GetEkpProVkMenge divide by zero, so the factor
            // falls back to 1; otherwise it comes from the selected variant's base article, not
            // from the box value itself.
            if (artikelFormular.tbFaktor.Value == 0)
            {
                this.faktor = 1;
                return;
            }

			this.faktor = artikelFormular.GewählteVariante.BasisArtikel.FaktorEkZuLagerZurBerechnung;
		}

		/// <summary>
		/// Must run exactly once before Laden: adding a column whose name already exists throws
		/// DuplicateNameException, and the event handlers would otherwise be attached again.
		/// </summary>
		public void Füllen()
		{
			FillGrid( "Verkaufspreise" );
            
            DataTable dTable = Table;
            dTable.Columns.Add( new DataColumn( "PL",     typeof(string)  ) );
            dTable.Columns.Add( new DataColumn( "Bezeichnung",     typeof(string)  ) );
            dTable.Columns.Add( new DataColumn( "Preis",        typeof(decimal) ) );
            dTable.Columns.Add( new DataColumn( "Marge",        typeof(decimal) ) );
            dTable.Columns.Add( new DataColumn( "Aufschlag",    typeof(decimal) ) );
            dTable.Columns.Add( new DataColumn( "Rohertrag",    typeof(decimal) ) );
            dTable.Columns.Add( new DataColumn( "USD",          typeof(decimal) ) );

            FillWidth();

            var cm = (CurrencyManager)BindingContext[DataSource, DataMember];
            ((DataView)cm.List).AllowNew    = false;
            ((DataView)cm.List).AllowDelete = false;
            
            // CurrentCellChanged drives all recomputing after a cell edit; Enter seeds lastCell
            // and lastRow so the first change has a previous cell to work on.
            CurrentCellChanged += new EventHandler( CurrentRowWasChanged );
            Enter += new EventHandler( WasEntered );
		}

        /// <summary>
        /// For articles priced gross, the computed net price gets the VK tax rate added and is
        /// rounded; for net articles it is returned unchanged. So the Preis column holds gross
        /// values for gross articles.
        /// </summary>
        decimal GetBruttoVK( decimal BasisVK )
        {
            if ( basisartikel.BruttoNetto == WindowsControlLibrary.Belege.BruttoNetto.Brutto )
            {
                return FMath.Round( FMath.NettoSteuernAufschlagen( BasisVK, basisartikel.SteuerschlüsselVK.Steuersatz ) );
            }
            return BasisVK;
        }

        /// <summary>
        /// Example: an EP value of 12 with a factor of 4 gives 3; with the factor box at 0 the
        /// result is 12.
        /// </summary>
        decimal GetEkpProVkMenge()
        {
            return artikelFormular.tbEP.Value / faktor;
        }

        #region Laden

        public void Laden( BasisArtikel Basisartikel, WindowsControlLibrary.Mandanten.Mandant MandantInfo,
								  ArtikelFormular ArtikelFormular )
		{
            showBrutto = false;

            mandantInfo  = MandantInfo;
            basisartikel = Basisartikel;
            artikelFormular = ArtikelFormular;

            ekmenge = artikelFormular.Ekmenge;
            vkmenge = artikelFormular.Vkmenge;

			// Each handler is removed before it is added, so calling Laden again for another
			// article does not make the number of subscriptions grow; tbEK is wired twice in both
			// directions.
			artikelFormular.tbEK.Validated       -= new EventHandler( Einkaufspreisgeändert );
			artikelFormular.tbEK.Validated       -= new EventHandler( Einkaufspreisgeändert );
			artikelFormular.tbZuschlag.Validated -= new EventHandler( Einkaufspreisgeändert );
			artikelFormular.tbFaktor.Validated   -= new EventHandler( Einkaufspreisgeändert );
			artikelFormular.tbEK.Validated       += new EventHandler( Einkaufspreisgeändert );
			artikelFormular.tbEK.Validated       += new EventHandler( Einkaufspreisgeändert );
			artikelFormular.tbZuschlag.Validated += new EventHandler( Einkaufspreisgeändert );
			artikelFormular.tbFaktor.Validated   += new EventHandler( Einkaufspreisgeändert );

			var dTable = Table;
            dTable.Rows.Clear();
            try
            {
                // Storage settings are reloaded first, so the price list names read below are
                // current.
                WaWi.Artikel.Lagerverwaltung.LagerEinrichtung.GetEinrichtung().Reload();
                Ertragswerte.CacheDollarKurs = true;

                // One row per price list; Preislisten and PreisListe must each have at least six
                // entries, or the index throws.
                const int COUNT = 6;
                for ( var i = 0; i < COUNT; i++ )
                {
                    var dr = dTable.NewRow();
                    // PL is the 1-based list number, although the column is typed string.
                    dr["PL"] = (i + 1);
                    dr["Bezeichnung"] = WaWi.Artikel.Lagerverwaltung.LagerEinrichtung.GetEinrichtung().Preislisten[i];
                    dr["Preis"] = basisartikel.DefaultVariante.PreisListe[i];

                    // The derived columns are filled before the row is added, so the table never
                    // shows a row holding only a price.
                    UpdateRowVonPreis(dr);
                    dTable.Rows.Add(dr);
                }
                Ertragswerte.CacheDollarKurs = false;
            }
            catch (Exception ex)
            {
                Ertragswerte.CacheDollarKurs = false;
                throw ex;
            }
        }

        #endregion

        #region UpdateRows
        // Um die Zeilen der Preistabelle zu aktualisieren
        // Muss eine der 5 möglichen Spalten bekannt sein

        public void UpdateRowVonAufschlag(DataRow Row)
        {
            FaktorLesen();
            epProVkmenge = GetEkpProVkMenge();

            ekmenge = artikelFormular.Ekmenge;
            vkmenge = artikelFormular.Vkmenge;

            // An empty Aufschlag cell counts as 0; text that is not a number throws
            // FormatException, which CurrentRowWasChanged turns into a message.
            var aufschlag = !Row.IsNull("Aufschlag") ? decimal.Parse(Row["Aufschlag"].ToString()) : 0;
            var e = Ertragswerte.VonAufschlag(epProVkmenge, aufschlag, ekmenge, vkmenge);

            //Geändert um mit dem Preis der Anfrage vergleichen zu können
            //Es lässt sich sonst nicht ermitteln welche Marge damit erreicht wird.

            var netto = GetBruttoVK(e.VK);
            // Writing Preis marks the row as modified; CurrentRowWasChanged clears that state with
            // AcceptChanges afterwards.
            Row["Preis"] = netto;

            Row["Marge"] = e.Marge;
            Row["USD"] = e.USD;
            Row["Rohertrag"] = e.Rohertrag;
        }

        public void UpdateRowVonMarge(DataRow Row)
        {
            FaktorLesen();
            epProVkmenge = GetEkpProVkMenge();
            ekmenge = artikelFormular.Ekmenge;
            vkmenge = artikelFormular.Vkmenge;

            var marge = !Row.IsNull("Marge") ? decimal.Parse(Row["Marge"].ToString()) : 0;
            // Margins of 100 or more are replaced by 99.99 and written back into the cell, so
            // VonMarge never receives them. Example: entering 120 leaves 99.99 in the cell after a
            // notification.
            if (marge >= 100)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Marge kann nicht größer oder gleich 100 sein."));
                marge = 99.99m;
                Row["Marge"] = marge;
            }

            var e = Ertragswerte.VonMarge(epProVkmenge, marge, ekmenge, vkmenge);
            //Marge ist sowohl in Netto als auch in Brutto gleich.

            //Geändert um mit dem Preis der Anfrage vergleichen zu können
            //Es lässt sich sonst nicht ermitteln welche Marge damit erreicht wird.
            var netto = GetBruttoVK(e.VK);
            Row["Preis"] = netto;

            Row["Rohertrag"] = e.Rohertrag;
            Row["USD"] = e.USD;
            Row["Aufschlag"] = e.Aufschlag;
        }

        /// <summary>
        /// Unlike the other update methods, Preis is not checked for null: an empty price becomes
        /// an empty string and decimal.Parse throws FormatException. The price itself is never
        /// rewritten here; only the four derived columns are.
        /// </summary>
        public void UpdateRowVonPreis(DataRow Row)
        {
            FaktorLesen();
            epProVkmenge = GetEkpProVkMenge();

            vkmenge = artikelFormular.Vkmenge;
            ekmenge = artikelFormular.Ekmenge;

            // Hier mut der Wert aus der DB genutzt werden. Der Value des Controlls kann das Produkt aus Zuschlag und Basiseinkaufspreis enthalten.

            // Hackfix um Fehler beim berechnen des Einkaufspreises zu korrigieren.
            var ep = basisartikel.DefaultVariante.GetVK(decimal.Parse(Row["Preis"].ToString()),  WindowsControlLibrary.Belege.BruttoNetto.Netto);

            // The price converted by GetVK with Netto is passed to VonPreis, not the raw cell
            // value.
            var e = Ertragswerte.VonPreis(epProVkmenge, ep, ekmenge, vkmenge);

            Row["Marge"] = e.Marge;
            Row["Rohertrag"] = e.Rohertrag;
            Row["USD"] = e.USD;
            Row["Aufschlag"] = e.Aufschlag;
        }

        public void UpdateRowVonRohertrag(DataRow Row)
        {
            FaktorLesen();
            epProVkmenge = GetEkpProVkMenge();
            ekmenge = artikelFormular.Ekmenge;
            vkmenge = artikelFormular.Vkmenge;

            // An empty Rohertrag cell counts as 0.
            var rohertrag = !Row.IsNull("Rohertrag") ? decimal.Parse(Row["Rohertrag"].ToString()) : 0;
            var e = Ertragswerte.VonRohertrag(epProVkmenge, rohertrag, ekmenge, vkmenge);

            //Geändert um mit dem Preis der Anfrage vergleichen zu können
            //Es lässt sich sonst nicht ermitteln welche Marge damit erreicht wird.

            var netto = GetBruttoVK(e.VK);
            Row["Preis"] = netto;

            Row["Marge"] = e.Marge;
            Row["USD"] = e.USD;
            Row["Aufschlag"] = e.Aufschlag;
        }

        public void UpdateRowVonUSD(DataRow Row)
        {
            FaktorLesen();
            epProVkmenge = GetEkpProVkMenge();
            ekmenge = artikelFormular.Ekmenge;
            vkmenge = artikelFormular.Vkmenge;

            // An empty USD cell counts as 0.
            var usd = !Row.IsNull("USD") ? decimal.Parse(Row["USD"].ToString()) : 0;
            var e = Ertragswerte.VonUSD(epProVkmenge, usd, ekmenge, vkmenge);

            //Geändert um mit dem Preis der Anfrage vergleichen zu können
            //Es lässt sich sonst nicht ermitteln welche Marge damit erreicht wird.

            var netto = GetBruttoVK(e.VK);
            Row["Preis"] = netto;

            Row["Marge"] = e.Marge;
            Row["Rohertrag"] = e.Rohertrag;
            Row["Aufschlag"] = e.Aufschlag;
        }

        #endregion

        /// <summary>
        /// Does the same as EKMenge_Neu; the fresh sale quantity is picked up because
        /// UpdateRowVonPreis rereads it from the form.
        /// </summary>
        public void VKMenge_Neu( ArtikelFormular ArtikelFormular)
		{
            artikelFormular = ArtikelFormular;
            var t = artikelFormular.dgVerkaufspreise.Table;
            try
            {
                Ertragswerte.CacheDollarKurs = true;
                foreach (DataRow dr in t.Rows)
                {
                    UpdateRowVonPreis(dr);
                }
                Ertragswerte.CacheDollarKurs = false;
            }
            catch (Exception ex)
            {
                Ertragswerte.CacheDollarKurs = false;
                throw ex;
            }
        }

		#endregion

		#endregion

		#region Eventhandling

		void CurrentRowWasChanged( object sender, EventArgs e )
		{
			var hasChanges = false;
			// Only acts if some row was edited since the last AcceptChanges; moving between cells
			// without editing leaves every row Unchanged and skips the recompute.
			foreach ( DataRow dr in Table.Rows )
				if ( dr.RowState != DataRowState.Unchanged )
				{
					hasChanges = true;
					break;
				}

			if ( hasChanges )
			{
				try
				{
					Ertragswerte.CacheDollarKurs = true;
					// The case labels follow the order in which Füllen adds the columns, counting
					// PL as 0. Column 0 or 1, or a lastCell never set by WasEntered, only writes a
					// trace line.
					switch ( lastCell.ColumnNumber )
					{
					case 2: //Preis	
						UpdateRowVonPreis( lastRow );
						break;
					case 3: //Marge
						UpdateRowVonMarge( lastRow );
						break;
					case 4: //Aufschlag
						UpdateRowVonAufschlag( lastRow );
						break;
					case 5: //Rohertrag
						UpdateRowVonRohertrag( lastRow );
						break;
					case 6: //USD
						UpdateRowVonUSD( lastRow );
						break;
					default:
						Trace.WriteLine("error unknown column");
						break;
					}
				}
				catch ( FormatException ee )
				{
					Ertragswerte.CacheDollarKurs = false;
                    Trace.WriteLine(ee.Message);
					WindowsControlLibrary.Misc.ZephirEvents.Notification( Sprachtools.Translate( "Geben Sie einen gültigen Wert ein" ) );
                    // On bad input the user is sent back to the cell they left, so the invalid
                    // value can be corrected there.
                    UnSelect(base.CurrentCell.RowNumber);
                    this.CurrentCell = lastCell;
				}
				catch ( Exception ex )
				{
					Ertragswerte.CacheDollarKurs = false;
					throw ex;
				}
				Ertragswerte.CacheDollarKurs = false;
				// Resets all row states, including the changes made by the recompute itself, so
				// the next cell change only reacts to new user edits.
				Table.AcceptChanges();
			}

			// Saved after the recompute; this cell becomes the one judged at the next change.
			lastRow = CurrentRow;
			lastCell = CurrentCell;
		}

		void Einkaufspreisgeändert( object sender, EventArgs e )
		{
			// Only reacts if the article is marked as modified; prices stay fixed and the margins
			// and the other values follow the new purchase price.
			if ( basisartikel.Modified )
			{
				try
				{
					Ertragswerte.CacheDollarKurs = true;
					foreach ( DataRow dr in Table.Rows )
					{
						UpdateRowVonPreis( dr );
					}
					Ertragswerte.CacheDollarKurs = false;
				}
				catch ( Exception ex )
				{
					Ertragswerte.CacheDollarKurs = false;
					throw ex;
				}
			}
		}
        

		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			if ( keyData == Keys.Return )
			{
				// Return finishes the edit and recomputes right away, without the user leaving the
				// cell; returning true stops the grid from handling the key as well.
				ValidateAndAcceptChanges();
				CurrentRowWasChanged( null, null );
                return true;
			}

            return base.ProcessCmdKey( ref msg, keyData );
		}

		void WasEntered( object sender, EventArgs e )
		{
			// Sets the starting point when focus enters the grid, so the first edit is checked
			// against the right cell.
			lastCell = CurrentCell;
			lastRow = CurrentRow;
        }
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
        {
            // Only managed components are released, and only when called from Dispose rather than
            // from the finalizer.
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		#endregion

    }
}
