/*
 * Shows the single stock objects of one document position (serial, batch and drawing-number
 * objects) in an editable list, one row per object, with the row's Tag holding the object. The
 * constructor sets a value type for each column and hides the unit-price column.
 * SpaltenEinUndAusblenden then gives the view a name built from the article's handling flags,
 * applies the column layout and removes the columns the article does not use. InsertItem and
 * InsertItemOptimiert add rows and fill them through UpdateListViewItem, which skips removed
 * columns by checking for an Index of -1. Before settings are saved, the removed columns are put
 * back, and setting a PositionsObjekteControl adds a paste menu entry that forwards to it.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;
using BelegeModul.Spezial;
using ArtikelModul;
using LagerModul;
using GeschäftspartnerModul;
using WindowsControlLibrary.Globalization;
using WaWi.Belege;
using WaWi.Belege.Serials;
using WindowsControlLibrary.SpecialControls;
using StücklistenModul;

namespace BelegeModul
{
    /// <summary>
    /// Zusammenfassung für ObjekteListView.
    /// </summary>
    [System.ComponentModel.DesignerCategory( "Form" )]
    public class ObjekteListView : EditableListView
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Hides the base event and is raised by both insert methods, after the row has been added
        /// and all of its cells filled.
        /// </summary>
        public new event ListViewEditEventHandler ItemAdded;
        /// <summary>
        /// Receives paste requests; the property setter keeps it in step with
        /// miInsertFromClipboard, so a non-null control means the menu entry exists.
        /// </summary>
        private PositionsObjekteControl ucPOC;
        /// <summary>
        /// Null while no PositionsObjekteControl is set; created and removed only by that
        /// property's setter.
        /// </summary>
        private MenuItem miInsertFromClipboard;
        private System.Windows.Forms.ColumnHeader chSerial;
        private System.Windows.Forms.ColumnHeader chCharge;
        private System.Windows.Forms.ColumnHeader chHersteller;
        private System.Windows.Forms.ColumnHeader chLieferant;
        private System.Windows.Forms.ColumnHeader chKBS;
        private System.Windows.Forms.ColumnHeader chEinkauf;
        private System.Windows.Forms.ColumnHeader chVerfall;
        private System.Windows.Forms.ColumnHeader chHerstellung;
        private System.Windows.Forms.ColumnHeader chEKP;
        private System.Windows.Forms.ColumnHeader chBemerkungen;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chZeichnungsnummer;
        private System.Windows.Forms.ColumnHeader chVersion;
        private System.Windows.Forms.ColumnHeader chEinzelpreis;
        private System.Windows.Forms.ColumnHeader chLager;
        private ZephirEinrichtung zephireinrichtung;
        /// <summary>
        /// Currency whose WKZ code is appended to the price cells; assigned only when a user is
        /// logged in.
        /// </summary>
        private WährungsModul.Währung währung;
        /// <summary>
        /// Holds one value type per column, indexed by each column's position right after
        /// InitializeComponent.
        /// </summary>
        private ZephirColumnTypes[] types;

        public ObjekteListView()
        {
            // Erforderlich für die Windows.Forms-Klassenstellung
            InitializeComponent();

            // Renames the inherited "new" entry of the context menu to the translated "add" text.
            NeuItem.Text = Sprachtools.Translate( "Hinzufügen" );
            // Saving user settings stays off until SpaltenEinUndAusblenden has given the view its
            // final Name and switches it back on.
            this.AutoSaveUserSettings = false;
            this.UserSettingsLoading += new EventHandler( ObjekteListView_UserSettingsLoading );

            // Without a current user, the constructor stops here, so no column types or currency
            // are set.
            if ( Benutzerverwaltung.User.Current == null )
                return;

            // The unit-price column starts hidden; UpdateListViewItem shows it once a row has a
            // purchase factor.
            this.HideColumn( this.chEinzelpreis, true );
            this.zephireinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
            this.währung = Benutzerverwaltung.User.Current.Mandant.Währung;

            // InitializeComponent has added fifteen columns at this point, so the Index values run
            // from 0 to 14 in AddRange order (Serial 0, Charge 1, Zeichnungsnummer 2, Version 3,
            // Menge 4, and so on).
            types = new ZephirColumnTypes[ Columns.Count ];
            types[ chBemerkungen.Index ] = ZephirColumnTypes.TEXT;
            types[ chCharge.Index ] = ZephirColumnTypes.TEXT;
            types[ chEinkauf.Index ] = ZephirColumnTypes.DATE;
            types[ chEinzelpreis.Index ] = ZephirColumnTypes.DECIMAL;
            types[ chEKP.Index ] = ZephirColumnTypes.DECIMAL;
            types[ chHersteller.Index ] = ZephirColumnTypes.TEXT;
            types[ chHerstellung.Index ] = ZephirColumnTypes.DATE;
            types[ chLager.Index ] = ZephirColumnTypes.TEXT;
            types[ chLieferant.Index ] = ZephirColumnTypes.TEXT;
            types[ chKBS.Index ] = ZephirColumnTypes.TEXT;
            types[ chMenge.Index ] = ZephirColumnTypes.DECIMAL;
            types[ chSerial.Index ] = ZephirColumnTypes.INTEGER;
            types[ chVerfall.Index ] = ZephirColumnTypes.DATE;
            types[ chVersion.Index ] = ZephirColumnTypes.TEXT;
            types[ chZeichnungsnummer.Index ] = ZephirColumnTypes.TEXT;

            SetColumnTypes( types );
        }

        /// <summary>
        /// Gibt die Textbox an der gewünschten Stelle aus. (Direkt am Edit Feld.
        /// </summary>
        /// <param name="c"></param>
        public void UpdateTextBoxLocation( Control c )
        {
            // With no selected row, the edit control is left where it is.
            if ( SelectedIndices.Count == 0 )
                return;

            // Adds up the widths of all columns shown to the left of the quantity column, in
            // display order, not in collection order.
            int columnscrollbar = 0;

            // colorder[i] is the collection index of the column shown at display position i.
            int[] colorder = GetColumnOrder();

            for ( int i = 0; i < Columns.Count; i++ )
            {
                // Example: with Serial (140) and Charge (140) shown before Menge, the sum is 280.
                // If Menge is absent, every column's width is added.
                if ( Columns[colorder[i]] == this.chMenge ) break;

                columnscrollbar += Columns[colorder[i]].Width;
            }

            // X is moved by the horizontal scroll offset so the control follows a scrolled view; Y
            // is taken from the selected row's bounds without a scroll offset, two pixels higher.
            c.Location =
                new
                    System.Drawing.Point(
                    columnscrollbar - ScrollBarOffsetX(),
                    //Mantis-17278: Verhalten ohne Scroll-Offset ist gewollt
                    ( (WindowsControlLibrary.BaseControls.ListViewControl.ListViewItemsBase)SelectedItems )[0].Bounds.Y - 2
                    );

            // Makes the edit control exactly as wide as the quantity cell it covers.
            c.Width = chMenge.Width;
        }

        /// <summary>
        /// Current position of the quantity column; it is -1 after SpaltenEinUndAusblenden has
        /// removed that column.
        /// </summary>
        public int SpaltenIndexMenge
        {
            get
            {
                return chMenge.Index;
            }
        }

        /// <summary>
        /// The setter is idempotent. Setting a second non-null control keeps the existing menu
        /// entry, and setting null removes the entry and its handler only if it exists.
        /// </summary>
        public PositionsObjekteControl PositionsObjekteControl
        {
            get { return ucPOC; }
            set
            {
                ucPOC = value;
                if ( ucPOC == null )
                {
                    if ( miInsertFromClipboard != null )
                    {
                        // Detaches the handler before the entry is dropped, so the removed
                        // MenuItem no longer calls back into this view.
                        miInsertFromClipboard.Click -= new EventHandler( miInsertFromClipboard_Click );
                        ContextMenu.MenuItems.Remove( miInsertFromClipboard );
                        miInsertFromClipboard = null;
                    }
                }
                else if ( miInsertFromClipboard == null )
                {
                    miInsertFromClipboard = new MenuItem( Sprachtools.Translate( "Einfügen" ), new EventHandler( miInsertFromClipboard_Click ) );
                    // Shift+Ins triggers the same Click handler, so the guard in
                    // miInsertFromClipboard_Click also covers the keyboard.
                    miInsertFromClipboard.Shortcut = Shortcut.ShiftIns;
                    ContextMenu.MenuItems.Add( miInsertFromClipboard );
                }
            }
        }

        /// <summary>
        /// Refreshes the paste entry on every mouse-up before the base handling. It is hidden when
        /// cut/copy/paste is not allowed; otherwise it is shown and enabled only while the
        /// clipboard holds text.
        /// </summary>
        protected override void OnMouseUp( MouseEventArgs e )
        {
            if ( miInsertFromClipboard != null )
            {
                if ( CanExecuteCommand( ControlCommand.CutCopyPaste ) )
                {
                    miInsertFromClipboard.Visible = true;
                    miInsertFromClipboard.Enabled = Clipboard.GetDataObject().GetDataPresent( DataFormats.Text );
                }
                else
                {
                    miInsertFromClipboard.Visible = false;
                }
            }
            base.OnMouseUp( e );
        }

        /// <summary>
        /// Checks Enabled again because the shortcut can fire while the entry is disabled; the
        /// actual insertion is done by the PositionsObjekteControl.
        /// </summary>
        private void miInsertFromClipboard_Click( object sender, EventArgs e )
        {
            if ( miInsertFromClipboard.Enabled && ucPOC != null )
            {
                ucPOC.InsertFromClipboard();
            }
        }


        #region UserSettings

        private void ObjekteListView_UserSettingsLoading( object sender, EventArgs e )
        {
        }

        /// <summary>
        /// Example: an article with serial and batch handling but no drawing numbers gives the name
        /// "SerialsChargenObjekteListView", so each combination of flags has its own layout. The
        /// saved layout is applied first, and only then are the unused columns removed.
        /// </summary>
        public void SpaltenEinUndAusblenden( IArtikelPosition pos )
        {
            string name = "";

            if ( pos.ZeichnungsnummerBehandlung != EnumArtikelBehandlung.NEIN )
                name += "Zeichnungsnummern";

            if ( pos.SerialBehandlung != EnumArtikelBehandlung.NEIN )
                name += "Serials";

            if ( pos.ChargenBehandlung != EnumArtikelBehandlung.NEIN )
                name += "Chargen";

            name += "ObjekteListView";

            this.Name = name;

            // Saving is switched on only here, after Name is final; the constructor kept it off.
            this.AutoSaveUserSettings = true;
            this.SetListViewColumns();

            if ( pos.ZeichnungsnummerBehandlung == EnumArtikelBehandlung.NEIN )
            {
                // Drawing number and version are removed together, since both depend on the
                // drawing-number handling.
                Columns.Remove( this.chZeichnungsnummer );
                Columns.Remove( this.chVersion );
            }
            if ( pos.SerialBehandlung == EnumArtikelBehandlung.NEIN )
            {
                Columns.Remove( this.chSerial );
            }
            if ( pos.ChargenBehandlung == EnumArtikelBehandlung.NEIN )
            {
                Columns.Remove( this.chCharge );
            }

            // The quantity column is shown only when PositionsToolkit reports that object
            // quantities apply to this position.
            if ( !PositionsToolkit.ObjektMengeAnzeigen( pos ) )
            {
                Columns.Remove( this.chMenge );
            }

            // Removing columns shifts the indices of the remaining columns, so the change of order
            // is announced.
            this.OnColumnOrderChanged();

            // Attached here rather than in the constructor, so the removed columns are put back
            // only for a view that this method has set up.
            this.BeforeSaveUserSettings += new EventHandler( ObjekteListView_BeforeSaveUserSettings );
        }

        public ListViewItem InsertItem( ILagerObjekt obj )
        {
            // The array of cells is sized to the current column count, so every Index that is not
            // -1 below addresses an existing cell.
            ListViewItem lvi = new ListViewItem( new string[this.Columns.Count] );
            lvi.Tag = obj;
            this.Items.Add( lvi );
            UpdateListViewItem( lvi, obj );

            if ( ItemAdded != null )
            {
                ListViewEditEventArgs e = new ListViewEditEventArgs( lvi );
                ItemAdded( this, e );
            }
            return lvi;
        }

        /// <summary>
        /// Same as InsertItem, except that the row is added through Items.AddOptimiert.
        /// </summary>
        public ListViewItem InsertItemOptimiert( ILagerObjekt obj )
        {
            ListViewItem lvi = new ListViewItem( new string[this.Columns.Count] );
            lvi.Tag = obj;
            this.Items.AddOptimiert( lvi );
            UpdateListViewItem( lvi, obj );

            if ( ItemAdded != null )
            {
                ListViewEditEventArgs e = new ListViewEditEventArgs( lvi );
                ItemAdded( this, e );
            }
            return lvi;
        }

        /// <summary>
        /// Serial, batch, drawing-number, version and quantity can be removed, so they are written
        /// only when their Index is not -1; the other columns are never removed here. The type
        /// checks run in a fixed order, and the final else covers any other ILagerObjekt.
        /// </summary>
        public void UpdateListViewItem( ListViewItem lvi, ILagerObjekt obj )
        {
            if ( chSerial.Index != -1 ) lvi.SubItems[chSerial.Index].Text = obj.Serial;
            if ( chCharge.Index != -1 ) lvi.SubItems[chCharge.Index].Text = obj.Charge;

            if ( chZeichnungsnummer.Index != -1 ) lvi.SubItems[chZeichnungsnummer.Index].Text = obj.Zeichnungsnummer;
            if ( chVersion.Index != -1 ) lvi.SubItems[chVersion.Index].Text = obj.Version;
            if ( chMenge.Index != -1 ) lvi.SubItems[chMenge.Index].Text = Fenvito.Format.NKSMinAnzeige( obj.Menge );

            lvi.SubItems[chBemerkungen.Index].Text = obj.Bemerkungen;
            // A null date leaves the cell empty; otherwise only the short date is shown.
            lvi.SubItems[chHerstellung.Index].Text = obj.HerstellungsDatum == null ? "" : obj.HerstellungsDatum.Date.ToShortDateString();
            lvi.SubItems[chEinkauf.Index].Text = obj.EinkaufsDatum == null ? "" : obj.EinkaufsDatum.Date.ToShortDateString();
            lvi.SubItems[chVerfall.Index].Text = obj.VerfallsDatum == null ? "" : obj.VerfallsDatum.Date.ToShortDateString();
            // Default purchase-price text, the amount followed directly by the currency code. The
            // LagerEinzelobjekt branch replaces it when a purchase factor exists.
            lvi.SubItems[chEKP.Index].Text = Fenvito.Format.Währung( obj.EKP ) + währung.WKZ;

            if ( obj is LagerEinzelobjekt )
            {
                LagerEinzelobjekt loj = obj as LagerEinzelobjekt;
                lvi.SubItems[chHersteller.Index].Text = loj.HerstellerBezeichnung;
                lvi.SubItems[chLieferant.Index].Text = loj.LieferantenBezeichnung;
                lvi.SubItems[chKBS.Index].Text = loj.IstKBS ? "●" : "";

                // A width of 0 means the unit-price column is still hidden; the first stock object
                // with EKFaktorID > 0 makes it visible.
                if ( chEinzelpreis.Width == 0 )
                {
                    if ( loj.EKFaktorID > 0 )
                        ShowColumn( chEinzelpreis );
                }

                if ( loj.Einkauffaktor != null )
                {
                    // The price is shown per purchase unit, for example "12,00 EUR/10 Stk".
                    lvi.SubItems[chEKP.Index].Text = Fenvito.Format.Währung( loj.EKP ) + " " + währung.WKZ + "/" + Fenvito.Format.NKSMinAnzeige( loj.Einkauffaktor.EKMenge ) + " " + loj.Einkauffaktor.EKEinheit;
                    // Unit price = EKP / (EKMenge × factor); for example, 12 / (10 × 1.2) = 1.
                    decimal einzelpreis = loj.EKP / ( loj.Einkauffaktor.EKMenge * loj.Einkauffaktor.FaktorEkZuVkZurBerechnung );
                    lvi.SubItems[chEinzelpreis.Index].Text = Fenvito.Format.Währung( einzelpreis ) + " " + währung.WKZ;
                }
                lvi.SubItems[chLager.Index].Text = loj.GetLager();
            }
            else if ( obj is PositionsEinzelObjekt )
            {
                PositionsEinzelObjekt pos = obj as PositionsEinzelObjekt;
                lvi.SubItems[chHersteller.Index].Text = pos.HerstellerBezeichnung;
                lvi.SubItems[chLieferant.Index].Text = pos.LieferantenBezeichnung;
                // The KBS marker is set when the supplier ID also belongs to a customer.
                lvi.SubItems[chKBS.Index].Text = Geschäftspartner.IstKunde( pos.LieferantID ) ? "●" : "";
                lvi.SubItems[chLager.Index].Text = pos.Lagerplatz == null ? "" : pos.Lagerplatz.FullName;
            }
            else if ( obj is FolgePositionsObjekt )
            {
                FolgePositionsObjekt folgepos = obj as FolgePositionsObjekt;
                // These objects carry only IDs, so the company names are looked up from the
                // business partners.
                lvi.SubItems[chHersteller.Index].Text = Geschäftspartner.FirmenBezeichnung( folgepos.HerstellerID );
                lvi.SubItems[chLieferant.Index].Text = Geschäftspartner.FirmenBezeichnung( folgepos.LieferantID );
                lvi.SubItems[chKBS.Index].Text = Geschäftspartner.IstKunde( folgepos.LieferantID ) ? "●" : "";
                lvi.SubItems[chLager.Index].Text = folgepos.Lagerplatz == null ? "" : folgepos.Lagerplatz.FullName;
            }
            else if ( obj is SingleObject )
            {
                // Single objects have no manufacturer or supplier data, so those cells are cleared
                // and only the storage place is shown.
                SingleObject singleobj = obj as SingleObject;
                lvi.SubItems[chHersteller.Index].Text = "";
                lvi.SubItems[chLieferant.Index].Text = "";
                lvi.SubItems[chKBS.Index].Text = "";
                lvi.SubItems[chLager.Index].Text = singleobj.Lagerplatz == null ? "" : singleobj.Lagerplatz.FullName;
            }
            else
            {
                lvi.SubItems[chHersteller.Index].Text = Geschäftspartner.FirmenBezeichnung( obj.HerstellerID );
                lvi.SubItems[chLieferant.Index].Text = Geschäftspartner.FirmenBezeichnung( obj.LieferantID );
                lvi.SubItems[chKBS.Index].Text = "";
                lvi.SubItems[chLager.Index].Text = "";
            }
        }

        /// <summary>
        /// Puts each removed column back at its place from InitializeComponent before the layout is
        /// saved. The inserts run from position 0 to 4, so each column lands after those already
        /// restored, and the saved layout again contains them.
        /// </summary>
        private void ObjekteListView_BeforeSaveUserSettings( object sender, EventArgs e )
        {
            if ( chSerial.Index == -1 ) this.Columns.Insert( 0, chSerial );
            if ( chCharge.Index == -1 ) this.Columns.Insert( 1, chCharge );
            if ( chZeichnungsnummer.Index == -1 ) this.Columns.Insert( 2, chZeichnungsnummer );
            if ( chVersion.Index == -1 ) this.Columns.Insert( 3, chVersion );
            if ( chMenge.Index == -1 ) this.Columns.Insert( 4, chMenge );
        }

        #endregion


        /// <summary>
        /// Bereinigen der verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer's component container only on an explicit Dispose, not during
            // finalization.
            if ( disposing )
            {
                if ( components != null )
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
            this.chSerial = new System.Windows.Forms.ColumnHeader();
            this.chCharge = new System.Windows.Forms.ColumnHeader();
            this.chHersteller = new System.Windows.Forms.ColumnHeader();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.chKBS = new System.Windows.Forms.ColumnHeader();
            this.chEinkauf = new System.Windows.Forms.ColumnHeader();
            this.chVerfall = new System.Windows.Forms.ColumnHeader();
            this.chHerstellung = new System.Windows.Forms.ColumnHeader();
            this.chEKP = new System.Windows.Forms.ColumnHeader();
            this.chBemerkungen = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chVersion = new System.Windows.Forms.ColumnHeader();
            this.chEinzelpreis = new System.Windows.Forms.ColumnHeader();
            this.chLager = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // chSerial
            // 
            this.chSerial.Text = "Seriennr.";
            this.chSerial.Width = 140;
            // 
            // chCharge
            // 
            this.chCharge.Text = "Chargennr.";
            this.chCharge.Width = 140;
            // 
            // chHersteller
            // 
            this.chHersteller.Text = "Hersteller";
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Lieferant";
            // 
            // chKBS
            // 
            this.chKBS.Text = "KBS";
            this.chKBS.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chKBS.Width = 36;
            // 
            // chEinkauf
            // 
            this.chEinkauf.Text = "Einkauf";
            // 
            // chVerfall
            // 
            this.chVerfall.Text = "Verfall";
            // 
            // chHerstellung
            // 
            this.chHerstellung.Text = "Herstellung";
            // 
            // chEKP
            // 
            this.chEKP.Text = "EK-Preis";
            this.chEKP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBemerkungen.Text = "Bemerkungen";
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungsnr.";
            this.chZeichnungsnummer.Width = 140;
            // 
            // chVersion
            // 
            this.chVersion.Text = "Version";
            // 
            // chEinzelpreis
            // 
            this.chEinzelpreis.Text = "Einzelpreis";
            this.chEinzelpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chLager
            // 
            this.chLager.Text = "Lager";

            this.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] 
                                                  {
                                                  this.chSerial,
												  this.chCharge,
												  this.chZeichnungsnummer,
												  this.chVersion,
												  this.chMenge,
                                                  this.chHersteller,
                                                  this.chLieferant,
                                                  this.chKBS,
                                                  this.chEinkauf,
                                                  this.chVerfall,
                                                  this.chHerstellung, 
                                                  this.chEKP, 
                                                  this.chEinzelpreis,
                                                  this.chLager,
                                                  this.chBemerkungen} );
            this.ResumeLayout( false );
        }
        #endregion
    }
}
