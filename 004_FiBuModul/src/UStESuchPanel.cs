/*
 * Fills the year combo from the distinct positive Jahr values in ustpositionen, then rebuilds the
 * list view whenever the year changes or a search is started. The list shows one bold row per
 * UstPosition, followed by its detail rows in UStZeile, UStSpalte order. Rows are filtered by
 * eTyp: eTyp>0 when Typ is Jährliche, otherwise eTyp=0. The queries use dbConn, which is set
 * through DataBase or the User setter; until then a search does nothing. A timer tick stops the
 * timer and runs one search.
 */
using DatabaseLibrary;
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Dal;

namespace FiBuModul
{
	public partial class UStESuchPanel : SuchPanel
	{
		private static readonly Font boldFont = new Font( "Arial", 12, FontStyle.Bold, GraphicsUnit.Pixel );

		public UStESuchPanel()
		{
			this.InitializeComponent();

			if( User.Current == null ) return;

			#region YEAR COMBO

			UstpositionenTable ust = Tables.Ustpositionen;
			SelectQuery select = new SelectQuery();
			select.Distinct();
			select.Select( ust.Jahr );
			select.From( ust );
			select.Where( ust.Jahr > 0 );
			select.OrderBy( ust.Jahr, DatabaseLibrary.Dal.SortOrder.Ascending );
			// Years are appended after the designer's "Alle" entry, so "Alle" always stays at
			// index 0.
			using (var Reader = User.Current.Datenbankverbindung.getResultReaderEx( select.QueryString ))
				while( Reader.Read() )
					this.zcbYear.Items.Add( Reader.GetString( 0 ) );

			// Selects the last, highest year, or "Alle" if there are no years. This raises
			// SelectedIndexChanged, which starts a search; the search returns at once while dbConn
			// is null.
			this.zcbYear.SelectedIndex = this.zcbYear.Items.Count - 1;

			#endregion
		}

		public int DisplayMax
		{
			get { return this.displayMax; }
			set { this.displayMax = value; }
		}

		public DB_Connection DataBase
		{
			set { this.dbConn = value; }
		}

		public FenvitoListView UStDetailliertListView
		{
			get { return this.lvUSTDetailliertListView; }
		}

		public UStVoranmeldungArt Typ
		{
			get { return this.typ; }
			set { this.typ = value; }
		}

		public override void SuchfeldFokussieren()
		{
		}

		public override void SucheBeginnen()
		{
			this.SucheBeginnen_USt( this.typ );
		}

		public override void Listenwechsel()
		{
			this.lvUSTDetailliertListView.Focus();
			this.lvUSTDetailliertListView.Select();

			// Only an existing first row is selected, so an empty list is left unselected.
			if( this.lvUSTDetailliertListView.Items.Count > 0 )
				this.lvUSTDetailliertListView.Items[0].Selected = true;
		}

		public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get { return this.lvUSTDetailliertListView; }
		}

		public override User User
		{
			set
			{
				this.user = value;

				if( value != null )
					this.dbConn = this.user.Datenbankverbindung;
			}
		}

		private void SucheBeginnen_USt( UStVoranmeldungArt art )
		{
			if( this.dbConn == null ) return;

			this.lvUSTDetailliertListView.Items.Clear();

			int jahr;
			// For "Alle" the parse fails and jahr stays 0, but jahr is only read when index 0 is
			// not selected.
			int.TryParse( zcbYear.Text, out jahr );

			IList ust = null;
			Font font = boldFont;
			ust = this.dbConn.getmore( "SELECT UstPosition,aBezeichnung FROM ustpositionen" + 
				string.Format( " WHERE eTyp{0}0",
					art == UStVoranmeldungArt.Jährliche ? '>' : '=' ) +
				" AND UStSpalte>0 AND Options BETWEEN -1 AND 0" +
				( ( zcbYear.SelectedIndex == 0 ) ? "" : " AND Jahr=" + jahr ) +
				" GROUP BY UstPosition" );
			foreach( IList mem in ust )
			{
				ListViewItem lvi = new ListViewItem( mem[0].ToString() );
				lvi.SubItems.Add( mem[1].ToString() );
				lvi.Font = font;
				this.lvUSTDetailliertListView.Items.Add( lvi );

				// With "Alle" the detail query still filters with Jahr>=0, while the group query
				// adds no Jahr condition at all.
				string query = string.Format( " WHERE eTyp{0}0 AND UstPosition={1} AND Jahr{2}",
					( art == UStVoranmeldungArt.Jährliche ) ? '>' : '=',
					mem[0],
					( zcbYear.SelectedIndex == 0 ) ? ">=0" : ( "=" + jahr ) );
				IList list = this.dbConn.getmore( "SELECT UStID,aDetailliert,UStZeile,UStSpalte,Kennzahl FROM ustpositionen" + query +
							" AND UStSpalte>0 AND Options BETWEEN -1 AND 0" +
							" ORDER BY UStZeile,UStSpalte" );
				foreach( IList item in list )
				{
					lvi = new ListViewItem();
					// Detail rows leave the USt-ID column empty and indent their text under
					// USt-Posten.
					lvi.SubItems.Add( "     " + item[1].ToString() );
					lvi.SubItems.Add( item[2].ToString() );
					lvi.SubItems.Add( item[3].ToString() );
					lvi.SubItems.Add( item[4].ToString() );
					// Tag holds the UStID as an int; a value that isn't numeric makes int.Parse
					// throw.
					lvi.Tag = int.Parse( item[0].ToString() );
					this.lvUSTDetailliertListView.Items.Add( lvi );
				}
			}
		}

		private void suchVerzögerungsTimer_Tick( object sender, EventArgs e )
		{
			this.suchVerzögerungsTimer.Stop();
			this.SucheBeginnen();
		}

		private void zcbYear_SelectedIndexChanged( object sender, System.EventArgs e )
		{
			this.SucheBeginnen();
		}
	}
}
