/*
 * Shows an article's sales tiered prices in a list view, with columns for quantity, six price-list
 * values, calculation date and calculation-schema name. Setting Artikel loads the entries through
 * RabattCollection.VerkaufArtikelStaffelpreise into the inherited Rabatte, and UpdateItem fills a
 * row from the Rabatt stored in its Tag. One price-list column can be highlighted gold:
 * SetMarkiertePreisliste stores the index, the UpdateMarkierung overloads repaint all rows or a
 * single row, and Maskenladen repaints after the base load. Entries that have a price source get a
 * gold row as well.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Kalkulation;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Artikel.Rabatte.Ansichten
{
    /// <summary>
    /// Zusammenfassung für VerkaufArtikelStaffelpreiseControl.
    /// </summary>
    public class VerkaufArtikelStaffelpreiseControl : RabatteControl
    {
        // ---------------------------------------------------------------------
        // Member
        // ---------------------------------------------------------------------

        private WaWi.Artikel.Artikelstamm.Artikel	artikel;
		/// <summary>
		/// Schema lookup used only by UpdateItem, to turn a row's KalkulationsschemaID into a
		/// display name.
		/// </summary>
		private KalkulationsschemenCollection	kscol;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader chPL1;
		private System.Windows.Forms.ColumnHeader chPL2;
		private System.Windows.Forms.ColumnHeader chPL3;
		private System.Windows.Forms.ColumnHeader chPL4;
		private System.Windows.Forms.ColumnHeader chPL5;
		private System.Windows.Forms.ColumnHeader chPL6;
		private System.Windows.Forms.ColumnHeader chDateVon1;
		private System.Windows.Forms.ColumnHeader chKalkschema;
		/// <summary>
		/// Zero-based index of the highlighted price-list column, where 0 is PL1 at sub-item 1; -1
		/// means nothing is highlighted.
		/// </summary>
		private int							markiertePreisliste = -1;
		
        // ---------------------------------------------------------------------
        // Konstruktion
        // ---------------------------------------------------------------------

        public VerkaufArtikelStaffelpreiseControl() :
		base()
        {
			kscol = new KalkulationsschemenCollection();

			// Menge ist die erste Spalte.
			this.lvStaffelpreise.Columns.Clear();
			// Menge must be column 0 so that the PL columns added by InitializeComponent land at
			// indices 1 to 6, which UpdateItem and UpdateMarkierung address as i+1.
			this.lvStaffelpreise.Columns.Add(chMenge);
			// Bentiger Aufruf für den Windows Form-Designer.
			InitializeComponent();
            
			// Without a current user, the column types and price-list headings below are not set
			// up.
			if(User.Current == null)
				return;
						
			// Datenspaltentypen setzen.
			ZephirColumnTypes[]		zcts = new ZephirColumnTypes[ this.lvStaffelpreise.Columns.Count ];

			// Die ersten Spalten ist IntegerNullable
			zcts[ chMenge.Index ] = ZephirColumnTypes.IntegerNullable;
			zcts[ chDateVon1.Index ] = ZephirColumnTypes.DateTime;

			this.lvStaffelpreise.SetColumnTypes(zcts);

			if(User.Current != null)
			{
				// Laden der Preislisten.
				LagerEinrichtung.GetEinrichtung().Reload();
				
				LagerEinrichtung	le = LagerEinrichtung.GetEinrichtung();
			    
				// Nun die Ueberschriften der Preislistenspalten ... 
				for(int i=0; i < le.Preislisten.Length; i++)
				{	// Namen der Preislisten setzen.
					// Price list i goes to column i+1 because column 0 is Menge, so price list 0
					// renames the PL1 header.
					this.lvStaffelpreise.Columns[ i+1 ].Text	= le.Preislisten[i];
					// Datentyp ist will Gleitkommawert sein.
					zcts[i+1] = ZephirColumnTypes.DoubleNullable;
				}
			}
            
        }
        
        // ---------------------------------------------------------------------
        // Eigenschaften
        // ---------------------------------------------------------------------

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WaWi.Artikel.Artikelstamm.Artikel Artikel
        {	// FFF getter
            get
            {	// Property Artikel wird gelesen
                return this.artikel;
            }
            // FFF setter
            set
            {	// Property Artikel soll gesetzt werden
                this.artikel = value;

                // A null article clears the entries instead of loading them.
                if(value != null)
                    this.Rabatte = RabattCollection.VerkaufArtikelStaffelpreise(this.artikel);
                else
                    this.Rabatte = null;
            }
        }

        // ---------------------------------------------------------------------
        // Methoden
        // ---------------------------------------------------------------------

		protected override RabattDialogBase GetRabattDialog(Rabatt Rabatt)
		{	// Den VerkaufArtikelStaffelpreiseDialog erzeugen.
			// The dialog receives the current AnzeigeFilter along with the entry.
			return new VerkaufArtikelStaffelpreiseDialog(Rabatt, this.AnzeigeFilter);
		}

		protected override void Maskenladen()
		{
			base.Maskenladen();

			// The stored price-list highlight is applied again to the rows produced by the base
			// load.
			UpdateMarkierung();
		}

		/// <summary>
		/// Setzt/ermittelt die aktuell markierte Preisliste.
		/// </summary>
		/// <param name="Value">PL1 bis PL6</param>
		public void SetMarkiertePreisliste(int Value)
		{
			// Clamped to -1..5: 7 becomes 5 (PL6), -3 becomes -1 (no highlight), and 2 highlights
			// PL3 at sub-item 3.
			this.markiertePreisliste = Math.Max(-1, Math.Min(5, Value));
			this.UpdateMarkierung();
		}

        protected override void UpdateItem(ListViewItem LVI)
        {
            Rabatt rabatt = (Rabatt)LVI.Tag;
            // Wert formatieren
            LVI.SubItems[chMenge.Index].Text = Rabatt.MengeFormat(rabatt.Menge, rabatt.RabattTyp);
            LVI.SubItems[chDateVon1.Index].Text = rabatt.DateVon != null ? rabatt.DateVon.Date.ToShortDateString() : "";
            // An unknown schema ID gives null, which leaves the cell empty.
            Kalkulationsschema schema = kscol.GetByID(rabatt.KalkulationsschemaID);
            LVI.SubItems[chKalkschema.Index].Text = schema == null ? "" : schema.Bezeichnung;
            // Vorgabewerte...
            for (int i = 0; i < rabatt.Preisliste.Length; i++)
            {
                // Values fill sub-items 1 onward in the order of rabatt.Preisliste, using the
                // standard decimal places (false) and passing on the entry's sales and purchase
                // decimal counts.
                LVI.SubItems[i + 1].Text = Rabatt.WertFormat(
                    rabatt.Preisliste[i],
                    rabatt.RabattTyp,
                    false, // Nachkommastellenvorgabe auf "Standard"
                    rabatt.NKSVerkauf,
                    rabatt.NKSEinkauf);
            }
            // Ein Rabatt wird als Vorgabe erkannt, da PreisQuelle gesetzt ist.
            if ((rabatt.PreisQuelle != 0) && (rabatt.PreisQuelle != -1))
            {
                // PreisQuelle values 0 and -1 both count as having no price source; any other
                // value paints the row gold.
                ListViewItemBackColor(LVI, Color.Gold);
            }

			// Runs after the row colour is set, so the price-list highlight is applied last.
			UpdateMarkierung(LVI);
        }

		public void UpdateMarkierung()
		{
			if(this.lvStaffelpreise.EnableColorListView == true)
			{
				this.lvStaffelpreise.EnableColorListView = false;
			}

			foreach(ListViewItem LVI in this.lvStaffelpreise.Items)
			{
				// Rows with fewer than seven sub-items (Menge plus six PL) are skipped, so that
				// indices 1 to 6 stay in range.
				if(LVI.SubItems.Count > 6)
				{
					// Unmarked PL cells take the Menge cell's colour, so a reset matches the rest
					// of the row.
					Color	standardColor = LVI.SubItems[0].BackColor;

					for(int i=0; i < 6; i++)
					{
						// When markiertePreisliste is -1, no i matches, so all six cells are
						// reset.
						LVI.SubItems[i+1].BackColor = (this.markiertePreisliste == i) ? Color.Gold : standardColor;
					}
				}
			}
		}

		/// <summary>
		/// Single-row variant of the method above, called by UpdateItem for a row that was just
		/// refilled.
		/// </summary>
		public void UpdateMarkierung(ListViewItem LVI)
		{
			if(this.lvStaffelpreise.EnableColorListView == true)
			{
				this.lvStaffelpreise.EnableColorListView = false;
			}

			if(LVI.SubItems.Count > 6)
			{
				Color	standardColor = LVI.SubItems[0].BackColor;

				for(int i=0; i < 6; i++)
				{
					LVI.SubItems[i+1].BackColor = (this.markiertePreisliste == i) ? Color.Gold : standardColor;
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			// The base disposal runs in both cases, after the designer components are released
			// when disposing is true.
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.chPL1 = new System.Windows.Forms.ColumnHeader();
			this.chPL2 = new System.Windows.Forms.ColumnHeader();
			this.chPL3 = new System.Windows.Forms.ColumnHeader();
			this.chPL4 = new System.Windows.Forms.ColumnHeader();
			this.chPL5 = new System.Windows.Forms.ColumnHeader();
			this.chPL6 = new System.Windows.Forms.ColumnHeader();
			this.chDateVon1 = new System.Windows.Forms.ColumnHeader();
			this.chKalkschema = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvStaffelpreise
			// 
			this.lvStaffelpreise.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.chPL1,
																							  this.chPL2,
																							  this.chPL3,
																							  this.chPL4,
																							  this.chPL5,
																							  this.chPL6,
																							  this.chDateVon1,
																							  this.chKalkschema});
			this.lvStaffelpreise.Size = new System.Drawing.Size(536, 184);
			// 
			// chDateBis
			// 
			this.chDateBis.DisplayIndex = 13;
			// 
			// chDateVon
			// 
			this.chDateVon.DisplayIndex = 12;
			// 
			// chPreisRabatt
			// 
			this.chPreisRabatt.DisplayIndex = 5;
			// 
			// chLieferzeit
			// 
			this.chLieferzeit.DisplayIndex = 6;
			// 
			// chPreisPro
			// 
			this.chPreisPro.DisplayIndex = 4;
			// 
			// chPreisQuelle
			// 
			this.chPreisQuelle.DisplayIndex = 10;
			// 
			// chQuellBelegTyp
			// 
			this.chQuellBelegTyp.DisplayIndex = 11;
			// 
			// chPL1
			// 
			this.chPL1.Text = "PL1";
			this.chPL1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chPL1.Width = 75;
			// 
			// chPL2
			// 
			this.chPL2.Text = "PL2";
			this.chPL2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chPL2.Width = 75;
			// 
			// chPL3
			// 
			this.chPL3.Text = "PL3";
			this.chPL3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chPL3.Width = 75;
			// 
			// chPL4
			// 
			this.chPL4.Text = "PL4";
			this.chPL4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chPL4.Width = 75;
			// 
			// chPL5
			// 
			this.chPL5.Text = "PL5";
			this.chPL5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chPL5.Width = 75;
			// 
			// chPL6
			// 
			this.chPL6.Text = "PL6";
			this.chPL6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chPL6.Width = 75;
			// 
			// chDateVon1
			// 
			this.chDateVon1.Text = "kalkuliert am";
			// 
			// chKalkschema
			// 
			this.chKalkschema.Text = "Kalkulationsschema";
			this.chKalkschema.Width = 120;
			// 
			// VerkaufArtikelStaffelpreiseControl
			// 
			this.Name = "VerkaufArtikelStaffelpreiseControl";
			this.Size = new System.Drawing.Size(536, 184);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
