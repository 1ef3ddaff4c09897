/*
 * Shows the manufacturing cost tiers of an article in a single docked list view, one row per cost
 * entry that the article's base article returns. The constructor must run after
 * InitializeComponent, because it sets the column types and the initial sort from each header's
 * position. Laden clears the list and refills it from a given article. Each row keeps its cost
 * object in Tag, so callers that reach rows through Items or CheckedItems can get back to the
 * underlying entry. CheckBoxes passes straight through to the list view.
 */
using WindowsControlLibrary.Misc;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using FormularModul;

using CrystalDecisions;

using DatabaseLibrary;
using Fenvito;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using Fertigungskosten = WaWi.Artikel.Artikelstamm.Fertigungskosten;
namespace ArtikelModul.Kalkulation
{
	public class FertigungspreiseControl : WindowsControlLibrary.Base.ZephirUserControl
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvFertigungspreise;
		private System.Windows.Forms.ColumnHeader chAbMenge;
		private System.Windows.Forms.ColumnHeader chHerstellungskosten;
		private System.Windows.Forms.ColumnHeader chHerstellungskostenMaterialSt;
		private System.Windows.Forms.ColumnHeader chHerstellungskostenLohnSt;
		private System.Windows.Forms.ColumnHeader chHerstellungskostenMaschineSt;
		private System.Windows.Forms.ColumnHeader chHerstellungskostenFLSt;
		private System.Windows.Forms.ColumnHeader chSelbstkostenpreis;
		private System.Windows.Forms.ColumnHeader chKalkuliert;
		private System.Windows.Forms.ColumnHeader chKalkulation;
		/// <summary>
		/// Passes through to the list view, so CheckedItems only holds rows once this is switched
		/// on.
		/// </summary>
		[DefaultValue( false )]
		public bool CheckBoxes
		{
			get
			{
				return lvFertigungspreise.CheckBoxes;
			}
			set
			{
				lvFertigungspreise.CheckBoxes = value;
			}
		}
		public ListView.CheckedListViewItemCollection CheckedItems
		{
			get
			{
				return lvFertigungspreise.CheckedItems;
			}
		}
		public WindowsControlLibrary.BaseControls.ListViewControl.ListViewItemsBase Items
		{
			get
			{
				return this.lvFertigungspreise.Items;
			}
		}

		public FertigungspreiseControl()
		{
			this.InitializeComponent();

			// The array has one slot per column and is filled by each header's Index, so the types
			// stay aligned with the columns even if their order changes. Any slot left unset keeps
			// the enum's default value.
			ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[ lvFertigungspreise.Columns.Count ];
			columnTypes[ chAbMenge.Index ] = ZephirColumnTypes.Accounting;
			columnTypes[ chSelbstkostenpreis.Index ] = ZephirColumnTypes.Accounting;
			columnTypes[ chHerstellungskosten.Index ] = ZephirColumnTypes.Accounting;
			columnTypes[ chHerstellungskostenMaterialSt.Index ] = ZephirColumnTypes.Accounting;
			columnTypes[ chHerstellungskostenLohnSt.Index ] = ZephirColumnTypes.Accounting;
			columnTypes[ chHerstellungskostenMaschineSt.Index ] = ZephirColumnTypes.Accounting;
			columnTypes[ chHerstellungskostenFLSt.Index ] = ZephirColumnTypes.Accounting;
			columnTypes[ chKalkuliert.Index ] = ZephirColumnTypes.Date;
			columnTypes[ chKalkulation.Index ] = ZephirColumnTypes.String;
			lvFertigungspreise.SetColumnTypes( columnTypes );
			// The list starts sorted by the from-quantity column.
			lvFertigungspreise.SortBy( this.chAbMenge.Index, true );
		}

		public void Laden( Artikel artikel, string lastKalk )
		{
			ListViewItem item;

			// Clearing first means that calling Laden again replaces the rows instead of adding to
			// them.
			lvFertigungspreise.Empty();

			foreach( Fertigungskosten kosten in artikel.BasisArtikel.GetKostenHerstellung() )
			{
				// Passing an array as long as the column count creates one subitem per column.
				// This is what makes every SubItems[header.Index] assignment below valid.
				item = new ListViewItem( new string[lvFertigungspreise.Columns.Count] );
				// The quantity is shown together with the match code of the base article's PPS
				// unit.
				item.SubItems[ this.chAbMenge.Index ].Text = Sprachtools.Translate( "{0} {1}", Format.Menge( kosten.MengeAb ), artikel.BasisArtikel.PPSEinheit.MatchCode );
				item.SubItems[ this.chSelbstkostenpreis.Index ].Text = Sprachtools.Translate( "{0} €", Format.NKSMinAnzeige( kosten.Selbstkostenpreis ) );
				item.SubItems[ this.chHerstellungskosten.Index ].Text = Sprachtools.Translate( "{0} €", Format.NKSMinAnzeige( kosten.KostenHerstellungStück ) );
				item.SubItems[ this.chHerstellungskostenMaterialSt.Index ].Text = Sprachtools.Translate( "{0} €", Format.NKSMinAnzeige( kosten.KostenMaterialStück ) );
				item.SubItems[ this.chHerstellungskostenLohnSt.Index ].Text = Sprachtools.Translate( "{0} €", Format.NKSMinAnzeige( kosten.KostenLohnStück ) );
				item.SubItems[ this.chHerstellungskostenMaschineSt.Index ].Text = Sprachtools.Translate( "{0} €", Format.NKSMinAnzeige( kosten.KostenMaschineStück ) );
				item.SubItems[ this.chHerstellungskostenFLSt.Index ].Text = Sprachtools.Translate( "{0} €", Format.NKSMinAnzeige( kosten.KostenFremdLeistungStück ) );
				// DateTime.MinValue marks an entry with no transfer date. Such rows show the
				// caller's lastKalk text instead of a date.
				item.SubItems[ this.chKalkuliert.Index ].Text = kosten.Überführt == DateTime.MinValue ? lastKalk : kosten.Überführt.ToShortDateString();
				item.SubItems[ this.chKalkulation.Index ].Text = kosten.KalkBezeichnung;
				// Callers read the Fertigungskosten back from Tag on selected or checked rows.
				item.Tag = kosten;
				this.lvFertigungspreise.Items.Add( item );
			}
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are disposed only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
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
			this.lvFertigungspreise = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chAbMenge = new System.Windows.Forms.ColumnHeader();
			this.chSelbstkostenpreis = new System.Windows.Forms.ColumnHeader();
			this.chHerstellungskosten = new System.Windows.Forms.ColumnHeader();
			this.chHerstellungskostenMaterialSt = new System.Windows.Forms.ColumnHeader();
			this.chHerstellungskostenLohnSt = new System.Windows.Forms.ColumnHeader();
			this.chHerstellungskostenMaschineSt = new System.Windows.Forms.ColumnHeader();
			this.chHerstellungskostenFLSt = new System.Windows.Forms.ColumnHeader();
			this.chKalkuliert = new System.Windows.Forms.ColumnHeader();
			this.chKalkulation = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvFertigungspreise
			// 
			this.lvFertigungspreise.AllowColumnReorder = true;
			this.lvFertigungspreise.BackColor = System.Drawing.SystemColors.Window;
			this.lvFertigungspreise.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
																								   this.chAbMenge,
																								   this.chSelbstkostenpreis,
																								   this.chHerstellungskosten,
																								   this.chHerstellungskostenMaterialSt,
																								   this.chHerstellungskostenLohnSt,
																								   this.chHerstellungskostenMaschineSt,
																								   this.chHerstellungskostenFLSt,
																								   this.chKalkuliert,
																								   this.chKalkulation} );
			this.lvFertigungspreise.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvFertigungspreise.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvFertigungspreise.FullRowSelect = true;
			this.lvFertigungspreise.GridLines = true;
			this.lvFertigungspreise.HideSelection = false;
			this.lvFertigungspreise.Location = new System.Drawing.Point( 0, 0 );
			this.lvFertigungspreise.MultiSelect = true;
			this.lvFertigungspreise.Name = "lvFertigungspreise";
			this.lvFertigungspreise.Protected = false;
			this.lvFertigungspreise.Size = new System.Drawing.Size( 632, 288 );
			this.lvFertigungspreise.TabIndex = 1;
			this.lvFertigungspreise.UseCompatibleStateImageBehavior = false;
			this.lvFertigungspreise.View = System.Windows.Forms.View.Details;
			// 
			// chAbMenge
			// 
			this.chAbMenge.Text = "Ab Menge";
			this.chAbMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chAbMenge.Width = 67;
			// 
			// chSelbstkostenpreis
			// 
			this.chSelbstkostenpreis.Text = "Selbstkostenpreis";
			this.chSelbstkostenpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSelbstkostenpreis.Width = 100;
			// 
			// chHerstellungskosten
			// 
			this.chHerstellungskosten.Text = "Stückkosten";
			this.chHerstellungskosten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chHerstellungskosten.Width = 80;
			// 
			// chHerstellungskostenMaterialSt
			// 
			this.chHerstellungskostenMaterialSt.Text = "Materialstückkosten";
			this.chHerstellungskostenMaterialSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chHerstellungskostenMaterialSt.Width = 122;
			// 
			// chHerstellungskostenLohnSt
			// 
			this.chHerstellungskostenLohnSt.Text = "Lohnstückkosten";
			this.chHerstellungskostenLohnSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chHerstellungskostenLohnSt.Width = 108;
			// 
			// chHerstellungskostenMaschineSt
			// 
			this.chHerstellungskostenMaschineSt.Text = "Maschinenstückkosten";
			this.chHerstellungskostenMaschineSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chHerstellungskostenMaschineSt.Width = 140;
			// 
			// chHerstellungskostenFLSt
			// 
			this.chHerstellungskostenFLSt.Text = "Fremdleistungsstückkosten";
			this.chHerstellungskostenFLSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chHerstellungskostenFLSt.Width = 158;
			// 
			// chKalkuliert
			// 
			this.chKalkuliert.Text = "kalkuliert am";
			// 
			// chKalkulation
			// 
			this.chKalkulation.Text = "Bez. Kalkulation";
			this.chKalkulation.Width = 150;
			// 
			// FertigungspreiseControl
			// 
			this.Controls.Add( this.lvFertigungspreise );
			this.Name = "FertigungspreiseControl";
			this.Size = new System.Drawing.Size( 632, 288 );
			this.ResumeLayout( false );
		}
		#endregion
	}
}
