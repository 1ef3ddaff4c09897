/*
 * Shows the test instructions of one Prüfplan as rows, one row per Prüfanweisung, with UpdateLvi
 * filling each column from the instruction and keeping the instruction object itself in the row's
 * Tag. FillListView must run first: it remembers the plan and rebuilds every row from the plan's
 * Anweisungen, sorted by number. Dragging one row onto another changes the Nummer values of the
 * instruction objects behind the rows, then rebuilds the list from the remembered plan so the new
 * order shows. The constructor puts three own menu items ahead of the inherited context menu
 * entries and exposes them through properties; no click handlers are attached here.
 */
using WindowsControlLibrary;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;

namespace QMModul.OBRAVO
{
	[DesignerCategory( "Form" )]
	public class PrüfanweisungListView : ZephirListView
	{
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chPrüfmerkmal;
		private System.Windows.Forms.ColumnHeader chEinheit;
		private System.Windows.Forms.ColumnHeader chPrüfart;
		private System.Windows.Forms.ColumnHeader chPrüfumfang;
		private System.Windows.Forms.ColumnHeader chSollwert;
		private System.Windows.Forms.ColumnHeader chToleranzMin;
		private System.Windows.Forms.ColumnHeader chUGW;
		private System.Windows.Forms.ColumnHeader chOGW;
		private System.Windows.Forms.ColumnHeader chFrequenz;
		private System.Windows.Forms.ColumnHeader chPrüfmittel;
		private System.Windows.Forms.ColumnHeader chDokuArt;
		private System.Windows.Forms.ColumnHeader chToleranzMax;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private QMModul.OBRAVO.Prüfplan prüfplan;
		private MenuItem miNeu;
		private MenuItem miLöschen;
		private MenuItem miPrüfen;
		private ZephirColumnTypes[] typesprüf;
		private ColumnHeader chPrüfort;

		public PrüfanweisungListView()
		{
			InitializeComponent();
			// The array is sized after InitializeComponent has added all fourteen columns; only
			// four get an explicit type, the rest keep the enum's zero value.
			typesprüf = new ZephirColumnTypes[ Columns.Count ];
			typesprüf[ chNummer.Index ] = ZephirColumnTypes.Integer;
			typesprüf[ chPrüfmittel.Index ] = ZephirColumnTypes.Default;
			typesprüf[ chPrüfumfang.Index ] = ZephirColumnTypes.Decimal;
			typesprüf[ chPrüfart.Index ] = ZephirColumnTypes.Default;
			SetColumnTypes( typesprüf );
			// The inherited items are copied out before Clear so they can be re-added behind the
			// three new items, which therefore come first in the menu.
			MenuItem[] origMenus = new MenuItem[ ContextMenu.MenuItems.Count ];
			for( int i = 0; i < origMenus.Length; i++ )
				origMenus[ i ] = ContextMenu.MenuItems[ i ];
			ContextMenu.MenuItems.Clear();
			miNeu = new MenuItem( Sprachtools.Translate( "Neu\tF7" ) );
			miLöschen = new MenuItem( Sprachtools.Translate( "Löschen\tEntf" ) );
			miPrüfen = new MenuItem( Sprachtools.Translate( "Prüfen\tStrgP" ) );
			ContextMenu.MenuItems.Add( miNeu );
			ContextMenu.MenuItems.Add( miLöschen );
			ContextMenu.MenuItems.Add( miPrüfen );
			foreach( MenuItem mi in origMenus )
				ContextMenu.MenuItems.Add( mi );
		}

		public void FillListView( Prüfplan prüfplan )
		{
			// A null plan leaves both the rows and the remembered plan unchanged.
			if( prüfplan == null )
			{
				return;
			}
			this.prüfplan = prüfplan;
			this.Items.Clear();
			foreach( QMModul.OBRAVO.Prüfanweisung anw in prüfplan.Anweisungen )
			{
				this.AddAnweisung( anw );
			}
			// After this sort, row indices follow Nummer order, which OnDragDrop relies on when it
			// compares Index values to renumber.
			SortBy( this.chNummer, true );
		}

		/// <summary>
		/// The item must already hold one sub-item per column, as AddAnweisung guarantees.
		/// Attributive instructions show the text Sollwert and dashes in the tolerance and limit
		/// columns; variable ones format the numeric values with Format.NKSMinAnzeige.
		/// </summary>
		public void UpdateLvi( Prüfanweisung anw, ref ListViewItem lvi )
		{
			lvi.Tag = anw;
			lvi.SubItems[ chNummer.Index ].Text = anw.Nummer.ToString();
			lvi.SubItems[ chPrüfmerkmal.Index ].Text = anw.Merkmal;
			lvi.SubItems[ chPrüfumfang.Index ].Text = Format.NKSMinAnzeige( anw.SpUmfang );
			if( anw.Attributiv )
			{
				lvi.SubItems[ chPrüfart.Index ].Text = "attributiv";
				lvi.SubItems[ chSollwert.Index ].Text = anw.SollwertAttr;
				lvi.SubItems[ chToleranzMin.Index ].Text = "-";
				lvi.SubItems[ chToleranzMax.Index ].Text = "-";
				lvi.SubItems[ chUGW.Index ].Text = "-";
				lvi.SubItems[ chOGW.Index ].Text = "-";
			}
			else
			{
				lvi.SubItems[ chPrüfart.Index ].Text = "variabel";
				lvi.SubItems[ chSollwert.Index ].Text = Format.NKSMinAnzeige( anw.Sollwert );
				lvi.SubItems[ chToleranzMin.Index ].Text = Format.NKSMinAnzeige( anw.ToleranzMin );
				lvi.SubItems[ chToleranzMax.Index ].Text = Format.NKSMinAnzeige( anw.ToleranzMax );
				lvi.SubItems[ chUGW.Index ].Text = Format.NKSMinAnzeige( anw.UGW );
				lvi.SubItems[ chOGW.Index ].Text = Format.NKSMinAnzeige( anw.OGW );
			}
			lvi.SubItems[ chDokuArt.Index ].Text = System.Enum.GetName( typeof( PrüfDokuArt ), anw.DokuArt );
			lvi.SubItems[ chEinheit.Index ].Text = anw.Einheit;
			lvi.SubItems[ chFrequenz.Index ].Text = anw.Frequenz;
			if( anw.Prüfmittel != null )
				lvi.SubItems[ chPrüfmittel.Index ].Text = anw.Prüfmittel.Bezeichnung;
			else
				lvi.SubItems[ chPrüfmittel.Index ].Text = "";
			// When Prüfort is null this cell is not written, so it keeps its current text, which
			// for a row from AddAnweisung is the initial value.
			if( anw.Prüfort != null )
				lvi.SubItems[ chPrüfort.Index ].Text = anw.Prüfort.Bezeichnung;
		}

		private void AddAnweisung( Prüfanweisung prüfAnw )
		{
			// Built from an array with one entry per column, the item gets a sub-item for every
			// column, so UpdateLvi can index any of them.
			ListViewItem newItem = new ListViewItem( new string[ Columns.Count ] );
			UpdateLvi( prüfAnw, ref newItem );
			this.Items.Add( newItem );
		}

		protected override void OnItemDrag( ItemDragEventArgs e )
		{
			// The dragged ListViewItem itself travels under the custom format "ListViewItemData",
			// which OnDragDrop reads back.
			DoDragDrop( new DataObject( "ListViewItemData", e.Item ), DragDropEffects.Move );
		}

		protected override void OnDragEnter( DragEventArgs e )
		{
			e.Effect = DragDropEffects.Move;
		}

		protected override void OnDragDrop( DragEventArgs e )
		{
			ListViewItem itemMoved = (ListViewItem)e.Data.GetData( "ListViewItemData" );
			// Drop coordinates arrive in screen space and must be converted to client space for
			// GetItemAt.
			Point pt = PointToClient( new Point( e.X, e.Y ) );
			ListViewItem itemOver = this.GetItemAt( pt.X, pt.Y );
			try
			{
				BeginUpdate();
				int selIndex = 0;
				if( itemOver != null )
				{
					// Returning here still runs the finally block, so EndUpdate is never skipped.
					if( itemMoved == itemOver )
						// nichts ändern, wenn item auf sich selbst draggt und droppt
						return;
					Prüfanweisung anwMoved = (Prüfanweisung)itemMoved.Tag;
					Prüfanweisung anwOver = (Prüfanweisung)itemOver.Tag;
					// Example with numbers 1 to 5 in rows 0 to 4: dropping row 1 (Nr 2) on row 3
					// (Nr 4) gives it 4 and SchiebeItemRunter lowers rows 2 and 3 to 2 and 3;
					// dropping row 3 on row 1 gives it 2 and the loop raises rows 1 and 2 to 3 and
					// 4. This needs consecutive numbers matching the row order.
					anwMoved.Nummer = anwOver.Nummer;
					if( itemMoved.Index < itemOver.Index )
						SchiebeItemRunter( itemMoved.Index, itemOver.Index );
					else
						for( int i = itemOver.Index; i < itemMoved.Index; i++ )
							( (Prüfanweisung)this.Items[ i ].Tag ).Nummer++;
					selIndex = itemOver.Index;
				}
				else
				{
					( (Prüfanweisung)itemMoved.Tag ).Nummer = this.Items.Count;
					SchiebeItemRunter( itemMoved.Index, this.Items.Count - 1 );
					selIndex = this.Items.Count - 1;
				}
				// The rebuild reads the renumbered objects from the plan, since the Tags are the
				// plan's own instructions; after sorting, the moved instruction sits at selIndex.
				FillListView( prüfplan );
				this.Items[ selIndex ].Selected = true;
			}
			catch( System.Exception ex )
			{
				// Errors are only shown to the user and are not rethrown.
				MessageBox.Show( this, ex.Message );
			}
			finally
			{
				EndUpdate();
				Update();
			}
		}

		/// <summary>
		/// Lowers the numbers of rows srcIndex+1 through destIndex by one; the row at srcIndex is
		/// untouched, and nothing happens when destIndex is not above srcIndex.
		/// </summary>
		private void SchiebeItemRunter( int srcIndex, int destIndex )
		{
			for( int i = srcIndex + 1; i <= destIndex; i++ )
				( (Prüfanweisung)this.Items[ i ].Tag ).Nummer--;
		}

		public MenuItem MiNeu
		{
			get
			{
				return miNeu;
			}
		}

		public MenuItem MiLöschen
		{
			get
			{
				return miLöschen;
			}
		}

		public MenuItem MiPrüfen
		{
			get
			{
				return miPrüfen;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Column Index follows the AddRange order, not the field order, so for example Toleranz +
		/// is column 7, before UGW; AllowDrop lets the drag overrides receive drops.
		/// </summary>
		private void InitializeComponent()
		{
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chPrüfmerkmal = new System.Windows.Forms.ColumnHeader();
			this.chEinheit = new System.Windows.Forms.ColumnHeader();
			this.chPrüfart = new System.Windows.Forms.ColumnHeader();
			this.chPrüfumfang = new System.Windows.Forms.ColumnHeader();
			this.chSollwert = new System.Windows.Forms.ColumnHeader();
			this.chToleranzMin = new System.Windows.Forms.ColumnHeader();
			this.chUGW = new System.Windows.Forms.ColumnHeader();
			this.chOGW = new System.Windows.Forms.ColumnHeader();
			this.chFrequenz = new System.Windows.Forms.ColumnHeader();
			this.chPrüfmittel = new System.Windows.Forms.ColumnHeader();
			this.chDokuArt = new System.Windows.Forms.ColumnHeader();
			this.chToleranzMax = new System.Windows.Forms.ColumnHeader();
			this.chPrüfort = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr";
			// 
			// chPrüfmerkmal
			// 
			this.chPrüfmerkmal.Text = "Prüfmerkmal";
			// 
			// chEinheit
			// 
			this.chEinheit.Text = "Einheit";
			// 
			// chPrüfart
			// 
			this.chPrüfart.Text = "Prüfart";
			// 
			// chPrüfumfang
			// 
			this.chPrüfumfang.Text = "Prüfumfang %";
			// 
			// chSollwert
			// 
			this.chSollwert.Text = "Sollwert";
			// 
			// chToleranzMin
			// 
			this.chToleranzMin.Text = "Toleranz -";
			// 
			// chUGW
			// 
			this.chUGW.Text = "UGW";
			// 
			// chOGW
			// 
			this.chOGW.Text = "OGW";
			// 
			// chFrequenz
			// 
			this.chFrequenz.Text = "Frequenz";
			// 
			// chPrüfmittel
			// 
			this.chPrüfmittel.Text = "Prüfmittel";
			// 
			// chDokuArt
			// 
			this.chDokuArt.Text = "Dokumentationsart";
			// 
			// chToleranzMax
			// 
			this.chToleranzMax.Text = "Toleranz +";
			// 
			// chPrüfort
			// 
			this.chPrüfort.Text = "Prüfort";
			// 
			// PrüfanweisungListView
			// 
			this.AllowDrop = true;
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.chNummer,
        this.chPrüfmerkmal,
        this.chEinheit,
        this.chPrüfart,
        this.chPrüfumfang,
        this.chSollwert,
        this.chToleranzMin,
        this.chToleranzMax,
        this.chUGW,
        this.chOGW,
        this.chFrequenz,
        this.chPrüfmittel,
        this.chPrüfort,
        this.chDokuArt});
			this.MultiSelect = true;
			this.ResumeLayout(false);

		}

	}
}
