/*
 * A dialog for editing the entries behind a DynEditableComboBox. The constructor stores the combo
 * first, because its table, column, id and where settings build the query. Each row becomes a list
 * item whose Tag holds the parsed integer id, and items whose text equals the combo's current text
 * start out selected. The delete override uses those Tag ids to delete rows from the same table,
 * one statement per selected item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using DatabaseLibrary.Base;

namespace CustomizingModul.Controls
{

  public class DynEditableComboBoxEdit 
    : ComboContentEdit
  {

    public DynEditableComboBox decob;
    private IContainer components;


    public DynEditableComboBoxEdit( DynEditableComboBox Decob )
    {

      this.decob = Decob;

      this.ecob = this.decob;

      this.InitializeComponent();

      IList sqllist;
      // Without secondIdCol the list carries AbfrageID, otherwise secondIdCol, and deletion then
      // matches by secondIdCol.
      if( this.decob.secondIdCol == null )
      {
        sqllist = User.Current.Datenbankverbindung.getmore( "select " + this.decob.Abfragespalte + ", " +
        this.decob.AbfrageID + " from " + this.decob.Tabelle + " " + this.decob.Where );
      }
      else
      {
        sqllist = User.Current.Datenbankverbindung.getmore( "select " + this.decob.Abfragespalte + ", " +
        this.decob.secondIdCol + " from " + this.decob.Tabelle + " " + this.decob.Where );
      }
      this.listView.Items.Clear();
      foreach( IList sqlline in sqllist )
      {
        ListViewItem lvi = new ListViewItem( sqlline[0].ToString() );
        // int.Parse throws if the id column does not hold integral text: "42" gives 42, while
        // "4.2" or an empty value fails.
        lvi.Tag = int.Parse( sqlline[1].ToString() );
        this.listView.Items.Add( lvi );
        // The comparison is exact and case-sensitive. If several rows share the combo's text, all
        // of them get selected.
        if( lvi.Text == this.decob.Text )
        {
          lvi.Selected = true;
        }
      }
      this.Text = Sprachtools.Translate( "{0} bearbeiten", this.decob.Description );

      this.CenterToScreen();
    }


    protected override void buLöschen_Click( object sender, EventArgs e )
    {
      if( this.listView.SelectedItems.Count == 0 )
        return;
      if( MessageBox.Show( this, Sprachtools.Translate( "Eintrag wirklich löschen?" ),
                           Sprachtools.Translate("Bestätigen"),
                           MessageBoxButtons.OKCancel )
          == DialogResult.OK )
      {
        foreach( ListViewItem lvi in this.listView.SelectedItems )
        {
          try
          {
            // Items without a Tag are only removed from the list, and no delete statement runs for
            // them.
            if( lvi.Tag != null )
            {
              int id = (int)lvi.Tag;
              User.Current.Datenbankverbindung.nonquery( "delete from " + this.decob.Tabelle + " where " +
                ( ( this.decob.secondIdCol == null ) ? this.decob.AbfrageID : this.decob.secondIdCol ) +
                "=" + id );
            }
            // Removal follows the delete, so when a constraint exception is raised the item stays
            // visible.
            this.listView.Items.Remove( lvi );
          }
          catch( ZephirConstraintException )
          {
            ZephirEvents.Notification( Sprachtools.Translate( "Der Eintrag kann nicht gelöscht werden da er bereits verwendet wird." ) );
          }
        }
      }
    }

    #region Vom Designer erzeugter Code
    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && ( this.components != null ) )
      {
        this.components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DynEditableComboBoxEdit ) );

      this.SuspendLayout();

      this.buOK.Location = new Point( 263, 264 );

      this.listView.Size = new System.Drawing.Size( 357, 221 );
      ( (ColumnHeader)this.columnHeader1 ).Width = 288;

      this.imageList1.ImageStream = ( (ImageListStreamer)( resources.GetObject( "imageList1.ImageStream" ) ) );
      this.imageList1.Images.SetKeyName( 0, "" );
      this.imageList1.Images.SetKeyName( 1, "" );
      this.imageList1.Images.SetKeyName( 2, "" );
      this.imageList1.Images.SetKeyName( 3, "" );
      this.imageList1.Images.SetKeyName( 4, "" );

      this.ClientSize = new System.Drawing.Size( 357, 293 );
      this.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ( (byte)( 0 ) ) );
      this.MinimumSize = new System.Drawing.Size( 248, 144 );
      this.Name = "DynEditableComboBoxEdit";
      this.Text = "DynEditableComboBoxEdit";
      this.ResumeLayout( false );
    }
    #endregion

  }
}
