/*
 * Builds a window whose lower assignment control is filled either with every container object or
 * with a given list of carriers, under an article and quantity group box and a storage-object
 * list. Both constructors run Init, which builds the controls, sets up the base form and loads
 * that control. The key bound to clearing a field reloads the full set at any time. The form edits
 * no single record, so the inherited new, edit and delete hooks do nothing, and the toolbar and
 * the OK, cancel and extend buttons are hidden.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using CallaTia;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using System.Drawing;
using WaWi.Artikel;
using WaWi.Artikel.Artikelstamm;

namespace WaWi.Artikel.Gebindeverwaltung
{
    /// <summary>
    /// Dialog built on ZephirBaseForm2 with the Kalkulation licence type and the code "CA" passed
    /// to the base constructor.
    /// </summary>
    public class GebindeManagementFormular : ZephirBaseForm2
    {
        #region FELDER **********************************************************
        private System.ComponentModel.IContainer components;
        private GroupBox gbArtikel;
        private ArtikelPicker ucArtikelPicker;
        private TextBox tbMenge;
        private GroupBox gbPositionsobjekte;
        private ZephirLabel laArtikel;
        private ZephirLabel laMenge;
        private EinheitenPicker ucMengenPicker;
        private GebindeauswahlControl ctrlGebindeAuswahl;
        /// <summary>
        /// Bottom control that fills the remaining client area; Init and the clear-field key both
        /// reload it.
        /// </summary>
        private GebindeObjekteZuordnungsControl ucGebindeObjekteZuordnung;
        /// <summary>
        /// Splitter between the storage-object box and the assignment control, with at least 50
        /// pixels kept on each side.
        /// </summary>
        private ZephirSplitter splitterDetails;
        #endregion

        #region KONSTRUKTOREN ***************************************************
        /// <summary>
        /// Initialisierung des Formulars
        /// </summary>
        /// <param name="user">Der angemeldete Benutzer</param>
        public GebindeManagementFormular( User user )
            : base( LizenzTyp.Kalkulation, "CA" )
        {
            // If there is neither a current user nor a passed one, the constructor returns before
            // Init, so no child controls are created or loaded.
            if ( User.Current == null && user == null )
                return;

            this.user = user;

            // A null list makes Init load all container objects.
            this.Init(null);
        }
        #endregion

        #region KONSTRUKTOREN ***************************************************
        /// <summary>
        /// Initialisierung des Formulars
        /// </summary>
        /// <param name="user">Der angemeldete Benutzer</param>
        /// <param name="collection">Gebindeträger die bereits der Position zugeordnet sind</param>
        public GebindeManagementFormular( User user, List< Gebindeträger > collection )
            : base( LizenzTyp.Kalkulation, "CA" )
        {
            if ( User.Current == null && user == null )
                return;

            this.user = user;

            this.Init( collection );
        }
        #endregion
        #region Dispose ********************************************************
        /// <summary> 
        /// Bereinigen aller verwendeten Ressourcen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region PROPERTYS*******************************************************
        protected override IDatensatz Datensatz
        {
            get { return null; }
        }
        #endregion

        #region METHODEN ********************************************************
        /// <summary>
        /// InitializeComponent must run first, because the steps that follow use toolStripBase and
        /// ucGebindeObjekteZuordnung, which the designer code sets up.
        /// </summary>
        private void Init( List< Gebindeträger > collection )
        {
            InitializeComponent();
            InitZephirBaseClass( null, null, false );
            toolStripBase.Visible = false;

            // The connection comes from User.Current, not from the user passed to the constructor.
            dbConn = User.Current.Datenbankverbindung;

            // A null list loads every container object, while a given list loads only those
            // carriers, for example the ones already assigned to a position.
            if ( collection == null )
            {
                ucGebindeObjekteZuordnung.InitAlleGebindeobjekte();
            }
            else
            {
                ucGebindeObjekteZuordnung.InitGebindeobjekte( collection );
            }
        }

        protected override void Bearbeiten()
        {
            //not used
        }

        protected override void Löschen()
        {
            //not used
        }

        protected override void Neu()
        {
            //not used
        }

        /// <summary>
        /// Always answers true without checking anything, since the form holds no record of its
        /// own.
        /// </summary>
        protected override bool Speicherabfrage()
        {
            return true;
        }
        #endregion

        #region EventHandler*****************************************************
        protected override void OnToolstripItemClick( ToolStripItemClickedEventArgs e )
        {
            base.OnToolstripItemClick( e );
        }

        /// <summary>
        /// Setzt bei der Taste zum Löschen des Feldinhalts die Zuordnung
        /// wieder auf alle Gebindeobjekte zurück.
        /// </summary>
        /// <param name="msg">Windows message</param>
        /// <param name="keyData">Keys data</param>
        /// <returns>True, wenn die Taste verarbeitet wurde</returns>
        protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
        {
            // Resets the assignment to all container objects and returns true, so the base form
            // does not process the key as well.
            if ( keyData == ZephirTastenBelegung.GetKey( ZephirKeyActions.FeldInhaltLöschen ) )
            {
                ucGebindeObjekteZuordnung.InitAlleGebindeobjekte();
                return true;
            }

            // Standard-Verarbeitung
            return base.ProcessCmdKey( ref msg, keyData );
        }
        #endregion

        #region Vom Windows Form-Designer generierter Code **********************
        /// <summary>
        /// Controls docked to the top are laid out from the highest child index down, so the
        /// SetChildIndex calls stack the article box, the storage-object box and the splitter from
        /// top to bottom, and the Fill control takes the space that remains.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( GebindeManagementFormular ) );
            this.gbArtikel = new GroupBox();
            this.laMenge = new ZephirLabel();
            this.laArtikel = new ZephirLabel();
            this.ucMengenPicker = new EinheitenPicker();
            this.ucArtikelPicker = new ArtikelPicker();
            this.tbMenge = new TextBox();
            this.gbPositionsobjekte = new GroupBox();
            this.ctrlGebindeAuswahl = new GebindeauswahlControl();
            this.splitterDetails = new ZephirSplitter();
            this.ucGebindeObjekteZuordnung = new GebindeObjekteZuordnungsControl();
            this.gbArtikel.SuspendLayout();
            this.gbPositionsobjekte.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new Point( 691, 661 );
            this.buAbbrechen.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ( (ImageListStreamer)( resources.GetObject( "imageList.ImageStream" ) ) );
            this.imageList.Images.SetKeyName( 0, "" );
            this.imageList.Images.SetKeyName( 1, "" );
            this.imageList.Images.SetKeyName( 2, "" );
            this.imageList.Images.SetKeyName( 3, "" );
            this.imageList.Images.SetKeyName( 4, "" );
            this.imageList.Images.SetKeyName( 5, "" );
            this.imageList.Images.SetKeyName( 6, "" );
            this.imageList.Images.SetKeyName( 7, "" );
            this.imageList.Images.SetKeyName( 8, "" );
            this.imageList.Images.SetKeyName( 9, "" );
            this.imageList.Images.SetKeyName( 10, "" );
            this.imageList.Images.SetKeyName( 11, "" );
            this.imageList.Images.SetKeyName( 12, "" );
            this.imageList.Images.SetKeyName( 13, "" );
            this.imageList.Images.SetKeyName( 14, "" );
            this.imageList.Images.SetKeyName( 15, "" );
            this.imageList.Images.SetKeyName( 16, "" );
            this.imageList.Images.SetKeyName( 17, "" );
            this.imageList.Images.SetKeyName( 18, "" );
            this.imageList.Images.SetKeyName( 19, "" );
            this.imageList.Images.SetKeyName( 20, "" );
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new Point( 771, 661 );
            this.buErweitern.Visible = false;
            // 
            // buOK
            // 
            this.buOK.Location = new Point( 597, 661 );
            this.buOK.Visible = false;
            // 
            // gbArtikel
            // 
            this.gbArtikel.Controls.Add( this.laMenge );
            this.gbArtikel.Controls.Add( this.laArtikel );
            this.gbArtikel.Controls.Add( this.ucMengenPicker );
            this.gbArtikel.Controls.Add( this.ucArtikelPicker );
            this.gbArtikel.Controls.Add( this.tbMenge );
            this.gbArtikel.Dock = DockStyle.Top;
            this.gbArtikel.Location = new Point( 0, 45 );
            this.gbArtikel.Name = "gbArtikel";
            this.gbArtikel.Size = new Size( 811, 47 );
            this.gbArtikel.TabIndex = 48;
            this.gbArtikel.TabStop = false;
            this.gbArtikel.Text = "Zu verteilende Menge laut zugeordneter Position";
            // 
            // laMenge
            // 
            this.laMenge.Location = new Point( 328, 20 );
            this.laMenge.Name = "laMenge";
            this.laMenge.Size = new Size( 65, 21 );
            this.laMenge.TabIndex = 4;
            this.laMenge.Text = "Menge";
            this.laMenge.TextAlign = ContentAlignment.MiddleRight;
            // 
            // laArtikel
            // 
            this.laArtikel.Location = new Point( 9, 20 );
            this.laArtikel.Name = "laArtikel";
            this.laArtikel.Size = new Size( 79, 21 );
            this.laArtikel.TabIndex = 6;
            this.laArtikel.Text = "Artikel";
            this.laArtikel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ucMengenPicker
            // 
            this.ucMengenPicker.Einheit = null;
            this.ucMengenPicker.Location = new Point( 499, 20 );
            this.ucMengenPicker.Name = "ucMengenPicker";
            this.ucMengenPicker.Size = new Size( 134, 21 );
            this.ucMengenPicker.TabIndex = 3;
            // 
            // ucArtikelPicker
            // 
            this.ucArtikelPicker.Artikel = null;
            this.ucArtikelPicker.ArtikelNummer = "";
            this.ucArtikelPicker.ArtikelValidieren = true;
            this.ucArtikelPicker.Location = new Point( 91, 20 );
            this.ucArtikelPicker.Name = "ucArtikelPicker";
            this.ucArtikelPicker.Size = new Size( 232, 21 );
            this.ucArtikelPicker.TabIndex = 2;
            // 
            // tbMenge
            // 
            this.tbMenge.Location = new Point( 396, 20 );
            this.tbMenge.Name = "tbMenge";
            this.tbMenge.Size = new Size( 100, 21 );
            this.tbMenge.TabIndex = 1;
            // 
            // gbPositionsobjekte
            // 
            this.gbPositionsobjekte.Controls.Add( this.ctrlGebindeAuswahl );
            this.gbPositionsobjekte.Dock = DockStyle.Top;
            this.gbPositionsobjekte.Location = new Point( 0, 92 );
            this.gbPositionsobjekte.Name = "gbPositionsobjekte";
            this.gbPositionsobjekte.Size = new Size( 811, 144 );
            this.gbPositionsobjekte.TabIndex = 49;
            this.gbPositionsobjekte.TabStop = false;
            this.gbPositionsobjekte.Text = "Lagerobjekte";
            // 
            // ctrlGebindeAuswahl
            // 
            this.ctrlGebindeAuswahl.Dock = DockStyle.Fill;
            this.ctrlGebindeAuswahl.Location = new Point( 3, 17 );
            this.ctrlGebindeAuswahl.Name = "ctrlGebindeAuswahl";
            this.ctrlGebindeAuswahl.Size = new Size( 805, 124 );
            this.ctrlGebindeAuswahl.TabIndex = 0;
            // 
            // splitterDetails
            // 
            this.splitterDetails.Dock = DockStyle.Top;
            this.splitterDetails.Location = new Point( 0, 236 );
            this.splitterDetails.MinExtra = 50;
            this.splitterDetails.MinSize = 50;
            this.splitterDetails.Name = "splitterDetails";
            this.splitterDetails.Size = new Size( 811, 15 );
            this.splitterDetails.TabIndex = 51;
            this.splitterDetails.TabStop = false;
            // 
            // ucGebindeObjekteZuordnung
            // 
            this.ucGebindeObjekteZuordnung.Dock = DockStyle.Fill;
            this.ucGebindeObjekteZuordnung.Location = new Point( 0, 251 );
            this.ucGebindeObjekteZuordnung.MaxÜbertragungsMenge = new decimal( new int[] { 0, 0, 0, 0 } );
            this.ucGebindeObjekteZuordnung.Name = "ucGebindeObjekteZuordnung";
            this.ucGebindeObjekteZuordnung.Size = new Size( 811, 227 );
            this.ucGebindeObjekteZuordnung.TabIndex = 0;
            this.ucGebindeObjekteZuordnung.TempÜbertragungsMenge = new decimal( new int[] { 0, 0, 0, 0 } );
            // 
            // GebindeManagementFormular
            // 
            this.AutoScaleDimensions = new SizeF( 7F, 15F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size( 811, 478 );
            this.Controls.Add( this.ucGebindeObjekteZuordnung );
            this.Controls.Add( this.splitterDetails );
            this.Controls.Add( this.gbPositionsobjekte );
            this.Controls.Add( this.gbArtikel );
            this.Name = "GebindeManagementFormular";
            this.Text = "Gebindemanagement";
            this.Controls.SetChildIndex( this.buErweitern, 0 );
            this.Controls.SetChildIndex( this.buOK, 0 );
            this.Controls.SetChildIndex( this.buAbbrechen, 0 );
            this.Controls.SetChildIndex( this.gbArtikel, 0 );
            this.Controls.SetChildIndex( this.gbPositionsobjekte, 0 );
            this.Controls.SetChildIndex( this.splitterDetails, 0 );
            this.Controls.SetChildIndex( this.ucGebindeObjekteZuordnung, 0 );
            this.gbArtikel.ResumeLayout( false );
            this.gbArtikel.PerformLayout();
            this.gbPositionsobjekte.ResumeLayout( false );
            this.ResumeLayout( false );
        }
        #endregion

    }
}
