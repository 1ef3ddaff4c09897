/*
 * Shows the options of one BasisArtikel as top-level rows, each with its option values as child
 * rows, and lets the user add, edit and delete them through the edit events inherited from
 * EditableTreeListView. Load must be called first, because it stores the article that the add and
 * edit dialogs receive and fills the rows. NewTLVI builds a gray option row and hands it to
 * UpdateTLVI, which rebuilds that row's value children. Each delete calls Delete on the domain
 * object before removing the row, so a delete that throws leaves the tree as it was.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using Fenvito;
using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.TreeListView;

namespace ArtikelModul
{
	[DesignerCategory("Form")]
	public class EditableOptionsTreeListView
		: EditableTreeListView
	{
		#region Designer
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader chNummer;
		private System.Windows.Forms.ColumnHeader chKürzel;
		private System.Windows.Forms.ColumnHeader chPL1;
		private System.Windows.Forms.ColumnHeader chPL2;
		private System.Windows.Forms.ColumnHeader chPL3;
		private System.Windows.Forms.ColumnHeader chPL4;
		private System.Windows.Forms.ColumnHeader chPL5;
		private System.Windows.Forms.ColumnHeader chPL6;
		private System.Windows.Forms.ColumnHeader chObjekt;
		private System.Windows.Forms.ImageList imageList1;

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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( EditableOptionsTreeListView ) );
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chKürzel = new System.Windows.Forms.ColumnHeader();
			this.chPL1 = new System.Windows.Forms.ColumnHeader();
			this.chPL2 = new System.Windows.Forms.ColumnHeader();
			this.chPL3 = new System.Windows.Forms.ColumnHeader();
			this.chPL4 = new System.Windows.Forms.ColumnHeader();
			this.chPL5 = new System.Windows.Forms.ColumnHeader();
			this.chPL6 = new System.Windows.Forms.ColumnHeader();
			this.chObjekt = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList( ( System.ComponentModel.IContainer )this.components );
			this.SuspendLayout();
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr";
			this.chNummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chNummer.Width = 30;
			// 
			// chKürzel
			// 
			this.chKürzel.Text = "Kürzel";
			this.chKürzel.Width = 50;
			// 
			// chPL1
			// 
			this.chPL1.Text = "PL 1";
			// 
			// chPL2
			// 
			this.chPL2.Text = "PL 2";
			// 
			// chPL3
			// 
			this.chPL3.Text = "PL 3";
			// 
			// chPL4
			// 
			this.chPL4.Text = "PL 4";
			// 
			// chPL5
			// 
			this.chPL5.Text = "PL 5";
			// 
			// chPL6
			// 
			this.chPL6.Text = "PL 6";
			// 
			// chObjekt
			// 
			this.chObjekt.Text = "Option/Wert";
			this.chObjekt.Width = 180;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ( ( System.Windows.Forms.ImageListStreamer )( resources.GetObject( "imageList1.ImageStream" ) ) );
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName( 0, "" );
			this.imageList1.Images.SetKeyName( 1, "" );
			// 
			// EditableOptionsTreeListView
			// 
			this.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.chObjekt,
            this.chNummer,
            this.chKürzel,
            this.chPL1,
            this.chPL2,
            this.chPL3,
            this.chPL4,
            this.chPL5,
            this.chPL6} );
			this.NeuItemActivated = true;
			this.UseXPHighlightStyle = false;
			this.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler( this.EditableOptionsTreeListView_ItemLöschen );
			this.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler( this.EditableOptionsTreeListView_ItemHinzufügen );
			this.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler( this.EditableOptionsTreeListView_ItemBearbeiten );
			this.ResumeLayout( false );

		}
		#endregion

		/// <summary>
		/// Set only by Load and passed to every ArtikelOptionDialog; it stays null until Load has
		/// run.
		/// </summary>
		private BasisArtikel basisartikel;

		public EditableOptionsTreeListView()
		{
			// The "new" row uses image 0, while option rows built by NewTLVI use image 1.
			this.InitializeComponent();

			( ( ListViewItem )this.NeuItem ).ImageIndex = 0;
		}

		public void Load( BasisArtikel ba )
		{
			if( ba == null )
				throw new System.ArgumentNullException( "ba".Translate(),"Es muss ein Basisartikel angegeben werden.".Translate() );

			this.basisartikel = ba;

			this.Empty();

			if( ba.Optionen.Count == 0 )
				return;

			// Rows are gathered first and added in a single AddRange between BeginUpdate and
			// EndUpdate, so the control is redrawn once rather than once per option.
			TreeListViewItemCollection tlvis = new TreeListViewItemCollection();

			foreach( ArtikelOption2 ao in ba.Optionen.Values )
			{
				tlvis.Add( NewTLVI( ao ) );
			}


			this.BeginUpdate();
			this.Items.AddRange( tlvis );
			this.EndUpdate();
		}

		private TreeListViewItem NewTLVI( ArtikelOption2 ao )
		{
			// Sizing the array to the column count ensures that every SubItems index written here
			// and in UpdateTLVI exists.
			TreeListViewItem tlvi = new TreeListViewItem( new string[ this.Columns.Count ] );

			tlvi.SubItems[ this.chObjekt.Index ].Text = ao.Bezeichnung;
			tlvi.Tag = ao;
			tlvi.ImageIndex = 1;
			tlvi.BackColor = Color.LightGray;

			this.UpdateTLVI( tlvi );

			return tlvi;
		}

		private void UpdateTLVI( TreeListViewItem tlvi )
		{
			var einricht = ZephirEinrichtung.GetEinrichtung();

			// Children are cleared first, so calling this again after an edit replaces the value
			// rows instead of appending duplicates.
			tlvi.Items.Clear();

			ArtikelOption2 ao = ( ArtikelOption2 )tlvi.Tag;

			if( ao.OptionsWerte.Count == 0 )
				return;

			TreeListViewItem ntlvi;
			string pf;

			foreach( ArtikelOptionsWert2 aow in ao.OptionsWerte )
			{
				ntlvi = new TreeListViewItem( new string[ this.Columns.Count ] );

				ntlvi.Tag = aow;

				ntlvi.SubItems[ this.chObjekt.Index ].Text = aow.Bezeichnung;
				ntlvi.SubItems[ this.chNummer.Index ].Text = aow.Nummer;
				ntlvi.SubItems[ this.chKürzel.Index ].Text = aow.AddOn;

				// One suffix applies to all six price cells of a value: with IsProzent true and an
				// entry shown as "5", the cell reads "5 %".
				pf = aow.IsProzent ? " %" : " €";

				// Entries 0 to 5 of Preisliste map to columns PL 1 to PL 6, so each value needs at
				// least six price-list entries.
				ntlvi.SubItems[ this.chPL1.Index ].Text = "{0}{1}".Translate( aow.Preisliste[ 0 ].NKSMinAnzeige(),pf );
				ntlvi.SubItems[ this.chPL2.Index ].Text = "{0}{1}".Translate( aow.Preisliste[ 1 ].NKSMinAnzeige(),pf );
				ntlvi.SubItems[ this.chPL3.Index ].Text = "{0}{1}".Translate( aow.Preisliste[ 2 ].NKSMinAnzeige(),pf );
				ntlvi.SubItems[ this.chPL4.Index ].Text = "{0}{1}".Translate( aow.Preisliste[ 3 ].NKSMinAnzeige(),pf );
				ntlvi.SubItems[ this.chPL5.Index ].Text = "{0}{1}".Translate( aow.Preisliste[ 4 ].NKSMinAnzeige(),pf );
				ntlvi.SubItems[ this.chPL6.Index ].Text = "{0}{1}".Translate( aow.Preisliste[ 5 ].NKSMinAnzeige(),pf );

				tlvi.Items.Add( ntlvi );
			}
		}

		private void EditableOptionsTreeListView_ItemBearbeiten( object sender,ListViewEditEventArgs e )
		{
			TreeListViewItem tlvi;

			// A value row is mapped to its parent option, so the dialog always edits the whole
			// option and all of its value rows are rebuilt afterwards.
			if( e.Item.Tag is ArtikelOption2 )
				tlvi = ( TreeListViewItem )e.Item;
			else
				tlvi = ( ( TreeListViewItem )e.Item ).Parent;

			using( ArtikelOptionDialog aod = new ArtikelOptionDialog( User.Current,this.basisartikel,( ArtikelOption2 )tlvi.Tag ) )
			{
				if( aod.ShowDialog() == DialogResult.OK )
					this.UpdateTLVI( tlvi );
			}
		}

		private void EditableOptionsTreeListView_ItemHinzufügen( object sender,ListViewEditEventArgs e )
		{
			using( ArtikelOptionDialog aod = new ArtikelOptionDialog( User.Current,this.basisartikel ) )
			{
				// A newly created option is appended as a top-level row, together with its value
				// children.
				if( aod.ShowDialog() == DialogResult.OK )
					this.Items.Add( this.NewTLVI( aod.ArtikelOption ) );
			}
		}

		private void EditableOptionsTreeListView_ItemLöschen( object sender,ListViewEditEventArgs e )
		{
			if( e.Item.Tag is ArtikelOption2 )
			{
				DialogResult dr = MessageBox.Show( "Möchten Sie diese Artikeloption mit den dazugehörigen Werten wirklich löschen?".Translate(),"Frage".Translate(),MessageBoxButtons.YesNo,MessageBoxIcon.Question );

				if( dr == DialogResult.Yes )
				{
					try
					{
						ArtikelOption2 ao = ( ArtikelOption2 )e.Item.Tag;

						ao.Delete();

						TreeListViewItem tlvi = ( TreeListViewItem )e.Item;

						// The child rows are cleared before the option row itself is removed.
						tlvi.Items.Clear();
						tlvi.Remove();
					}
					catch( ZephirConstraintException )
					{
						MessageBox.Show( "Die Artikeloption oder eine ihrer Werte kann nicht gelöscht werden da sie noch verwendet wird.".Translate(),"Fehler".Translate(),MessageBoxButtons.OK,MessageBoxIcon.Error );
					}
				}
			}
			else if( e.Item.Tag is ArtikelOptionsWert2 )
			{
				DialogResult dr = MessageBox.Show( "Möchten Sie diese Artikeloptionswert wirklich löschen?".Translate(),"Frage".Translate(),MessageBoxButtons.YesNo,MessageBoxIcon.Question );

				if( dr == DialogResult.Yes )
				{
					ArtikelOptionsWert2 aow = ( ArtikelOptionsWert2 )e.Item.Tag;

					try
					{
						aow.Delete();

						e.Item.Remove();
					}
					catch( System.InvalidOperationException ioex )
					{
						DialogResult dr2 = MessageBox.Show( "{0}\n\n Möchten Sie die Artikeloption des Artikelwertes löschen?".Translate( ioex.Message ),"Frage".Translate(),MessageBoxButtons.YesNo,MessageBoxIcon.Question );

						if( dr2 == DialogResult.Yes )
						{
							try
							{
								aow.Option.Delete();

								// The parent option row is removed together with all its value
								// rows, including the one that was selected.
								TreeListViewItem tlvi = ( ( TreeListViewItem )e.Item ).Parent;

								tlvi.Items.Clear();
								tlvi.Remove();
							}
							catch( ZephirConstraintException )
							{
								MessageBox.Show( "Die Artikeloption oder eine ihrer Werte kann nicht gelöscht werden da sie noch verwendet wird.".Translate(),"Fehler".Translate(),MessageBoxButtons.OK,MessageBoxIcon.Error );
							}
						}
					}
					catch( ZephirConstraintException )
					{
						MessageBox.Show( "Die Artikeloption oder eine ihrer Werte kann nicht gelöscht werden da sie noch verwendet wird.".Translate(),"Fehler".Translate(),MessageBoxButtons.OK,MessageBoxIcon.Error );
					}
				}
			}
		}
	}
}
