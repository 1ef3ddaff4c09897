/*
 * Shows a list of an article's sales graduated prices, one row per Rabatt, with a quantity column,
 * six price-list columns, a calculation date and a calculation-schema name. Assigning Artikel
 * loads the matching RabattCollection into the inherited Rabatte property. UpdateItem fills a row
 * from the Rabatt stored in its Tag. SetMarkiertePreisliste and the UpdateMarkierung overloads
 * paint one chosen price-list column gold in every row.
 */
using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Rabatte
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using DatabaseLibrary;
	using WindowsControlLibrary;

	using Stammdaten;
	using WindowsControlLibrary.Benutzerverwaltung;
	using ArtikelModul.Kalkulation;

	public class VerkaufArtikelStaffelpreiseControl : ArtikelModul.Rabatte.RabatteControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader chPL1;
		private System.Windows.Forms.ColumnHeader chPL2;
		private System.Windows.Forms.ColumnHeader chPL3;
		private System.Windows.Forms.ColumnHeader chPL4;
		private System.Windows.Forms.ColumnHeader chPL5;
		private System.Windows.Forms.ColumnHeader chPL6;
        private System.Windows.Forms.ColumnHeader chDateVon1;
        private System.Windows.Forms.ColumnHeader chKalkschema;

		Artikel artikel;
		int markiertePreisliste = -1;
        KalkulationsschemenCollection kscol;

		/// <summary>
		/// chMenge is added before InitializeComponent appends the other columns, so Menge is
		/// column 0, PL1 to PL6 are columns 1 to 6, the date is column 7 and the schema is column
		/// 8.
		/// </summary>
		public VerkaufArtikelStaffelpreiseControl()
		{
			kscol = new KalkulationsschemenCollection();
			lvStaffelpreise.Columns.Clear();
			lvStaffelpreise.Columns.Add( this.chMenge );
			InitializeComponent();

			ZephirColumnTypes[] zct = new ZephirColumnTypes[lvStaffelpreise.Columns.Count];
			zct[this.chMenge.Index] = ZephirColumnTypes.Decimal1;
            zct[this.chDateVon1.Index] = ZephirColumnTypes.Date;
			lvStaffelpreise.SetColumnTypes( zct );

			// Without a current user, the headers keep their placeholder texts PL1 to PL6.
			if( User.Current != null )
			{
				LagerModul.LagerEinrichtung.GetEinrichtung().Reload();
				LagerModul.LagerEinrichtung le = LagerModul.LagerEinrichtung.GetEinrichtung();
				for( int i = 0; i < le.Preislisten.Length; i++ )
				{
					// Column i+1 is the header for price list i, because column 0 holds the
					// quantity.
					lvStaffelpreise.Columns[i+1].Text = le.Preislisten[i];
					zct[i+1] = ZephirColumnTypes.CurrencyNeg;
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Artikel Artikel
		{
			get
			{
				return artikel;
			}
			set
			{
				artikel = value;
				if( value != null )
					this.Rabatte = RabattCollection.VerkaufArtikelStaffelpreise( artikel );
				else
					this.Rabatte = null;
			}
		}
		protected override void UpdateItem(ListViewItem lvi)
		{
			Rabatt r = (Rabatt)lvi.Tag;

			lvi.SubItems[chMenge.Index].Text = Rabatt.MengeFormat( r.Menge, r.RabattTyp );
            lvi.SubItems[chDateVon1.Index].Text = r.DateVon == null
                ? "" : r.DateVon.Date.ToShortDateString();

            // An unknown schema ID leaves the cell empty.
            Kalkulationsschema ks = kscol.GetByID(r.KalkulationsschemaID);
            lvi.SubItems[chKalkschema.Index].Text = 
                (ks == null) ? "" : ks.Bezeichnung;

			// Price-list value i goes into subitem i+1, matching the header layout set in the
			// constructor.
			for( int i = 0; i < r.Preisliste.Length; i++ )
			{
				lvi.SubItems[i+1].Text = Rabatt.WertFormat( r.Preisliste[i], r.RabattTyp );
			}														   

			// A PreisQuelle of 0 or -1 leaves the row's colour unchanged. Any other value tints
			// the whole row gold.
			if( r.PreisQuelle != 0 && r.PreisQuelle != -1 )
			{
				ListViewItemBackColor( lvi, Color.Gold );
			}
			// Marking runs after the tint, and unmarked cells copy subitem 0's colour, so a tinted
			// row stays tinted.
			UpdateMarkierung(lvi);
		}
		public void SetMarkiertePreisliste( int value )
		{
			// The value is clamped to -1..5. For example, 9 becomes 5 and -3 becomes -1. With -1,
			// no column matches, so nothing is marked.
			this.markiertePreisliste = Math.Max( -1, Math.Min( 5, value ) );
			UpdateMarkierung();
		}
		public void UpdateMarkierung()
		{
			foreach( ListViewItem lvi in lvStaffelpreise.Items )
			{
				// Rows with fewer than seven subitems are skipped, because subitems 1 to 6 must
				// exist.
				if( lvi.SubItems.Count > 6 )
				{
					Color normal = lvi.SubItems[0].BackColor ;
					for( int i = 0; i < 6; i++ )
					{
						lvi.SubItems[i+1].BackColor = this.markiertePreisliste == i ? Color.Gold : normal;
					}
				}
			}
		}

		public void UpdateMarkierung( ListViewItem lvi )
		{
			if( lvi.SubItems.Count > 6 )
			{
				Color normal = lvi.SubItems[0].BackColor ;
				for( int i = 0; i < 6; i++ )
				{
					lvi.SubItems[i+1].BackColor = this.markiertePreisliste == i ? Color.Gold : normal;
				}
			}
		}
		protected override void Maskenladen()
		{
			// The base reload can rebuild the rows, so the marking is applied again afterwards.
			base.Maskenladen();
			UpdateMarkierung();
		}
		protected override RabattDialogBase GetRabattDialog(Rabatt rabatt)
		{
			return new VerkaufArtikelStaffelpreiseDialog(rabatt, AnzeigeFilter);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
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
