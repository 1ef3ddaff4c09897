/*
 * Lists the stock single objects of one article variant in a list view and lets the user open each
 * one in the main window's serial search. ArtikelSeriennummernLaden searches only the warehouse
 * location, turns each result row into a LagerEinzelobjekt and inserts it into the list.
 * Activating an item passes that object, this control's notification ID and OnCloseNotification to
 * the serial search. When a close notification with the same ID arrives while the control still
 * has a parent, the list is reloaded for the variant last loaded. Column settings are saved when
 * the control is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Artikel.Artikelstamm
{
    public class ArtikelSeriennummernControl : UserControl
    {
        /// <summary>
        /// Fixed for each instance, so OnCloseNotification reacts only to search windows that this
        /// control opened.
        /// </summary>
        private readonly Guid closeNotificationID = Guid.NewGuid();

        private ZephirEinrichtung                    einr;
        private Artikel                              variante;
        private IContainer                           components;
        private Belege.Serials.ObjekteListView       lvSerials;

        public ArtikelSeriennummernControl()
        {
            InitializeComponent();

            // Without a current user, the column setup and the einr lookup are skipped, so einr
            // stays null.
            if (User.Current == null)
            {
                return;
            }

            lvSerials.SpaltenEinUndAusblenden( true );
            lvSerials.ResetUserSettingsLoaded();
            lvSerials.SetListViewColumns();

            einr = ZephirEinrichtung.GetEinrichtung();
        }

        public void ArtikelSeriennummernLaden( Artikel variante )
        {
            // Stored so a later close notification can reload the same variant.
            this.variante = variante;

            // The search location list holds only Lager, and the two other criteria are passed as
            // null.
            var serialSuchGenerator = new Serials.SerialSuchGenerator( new List<Serials.SerialSuchOrt> {Serials.SerialSuchOrt.Lager}, null, null, variante );

            lvSerials.Empty();
            lvSerials.BeginUpdate();

            try
            {
                // These static flags are shared by every LagerEinzelobjekt. They are on only while
                // rows are read, and the finally block turns them off again even if the query or a
                // row throws.
                LagerEinzelobjekt.CacheDataFromDB_GetLager = true;
                LagerEinzelobjekt.CacheDataFromDB_GetLagerNummer = true;
                LagerEinzelobjekt.CacheDataFromDB_GetGPBezeichnung = true;
                if ( serialSuchGenerator != null )
                {
                    using( IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx( serialSuchGenerator.GetQuery() ) )
                    {
                        while( reader.Read() )
                        {
                            var suchergebnisObjekt = new Serials.SuchergebnisObjekt();
                            // Each row becomes a new object keyed by variant and storage place.
                            // Columns that may be null are read with the GetNullsafe methods, the
                            // others with plain getters.
                            var leo = new LagerEinzelobjekt( reader.GetInt32( "VariantenID" ), reader.GetInt32( "Lagerplatz" ) );
                            leo.Set_LeoID( reader.GetInt32( "ID" ) );
                            leo.Menge = reader.GetDecimal( "Menge" );
                            leo.EinkaufsDatum = reader.GetZephirDate( "Einkauf" );
                            leo.HerstellungsDatum = reader.GetZephirDate( "Herstellung" );
                            leo.VerfallsDatum = reader.GetZephirDate( "Verfall" );
                            leo.Serial = reader.GetString( "aSerial" );
                            leo.Charge = reader.GetString( "Charge" );
                            leo.Zeichnungsnummer = reader.GetString( "ZeichnungNr" );
                            leo.Version = reader.GetString( "aVersion" );
                            leo.EKP = reader.GetDecimal( "Wert" );
                            leo.Bezeichnung = reader.GetString( "Bezeichnung" );
                            leo.Bemerkungen = reader.GetNullsafeString( "Bemerkung" );
                            leo.LieferantID = reader.GetNullsafeInt( "LieferantID" );
                            leo.IstKBS = reader.GetBoolean( "KBS" );
                            leo.HerstellerID = reader.GetNullsafeInt( "HerstellerID" );
                            leo.FertigungsauftragpositionID = reader.GetNullsafeInt( "FapID" );
                            leo.EinkaufpositionID = reader.GetNullsafeInt( "eapID" );
                            leo.EinkaufsBelegID = reader.GetNullsafeInt( "BelegID" );
                            leo.VerkaufskonsignationskundeID = reader.GetNullsafeInt( "KundenID" );
                            // The signed 64-bit hash is reinterpreted as unsigned in the default
                            // unchecked context, so -1 becomes 18446744073709551615 rather than
                            // failing.
                            leo.rowLocker = leo.CreateDataRowLocker( (ulong)reader.GetInt64( "versionhash" ) );
                            leo.EKFaktorID = reader.GetNullsafeInt( "FaktorID" );

                            suchergebnisObjekt.Leo = leo;
                            lvSerials.InsertItemOptimiert( suchergebnisObjekt.Leo, variante );
                        }
                    }
                }

                // Items inserted with InsertItemOptimiert are shown only by this call, after the
                // loop.
                lvSerials.Items.ShowAddedListViewItems();

                // A saved custom sort column is applied if one loads. Otherwise the list falls
                // back to SortBy.
                if (!lvSerials.Load_CustomSortColumn(User.Current.Datenbankverbindung, true ) )
                {
                    lvSerials.SortBy();
                }
            }
            finally
            {
                LagerEinzelobjekt.CacheDataFromDB_GetLager = false;
                LagerEinzelobjekt.CacheDataFromDB_GetLagerNummer = false;
                LagerEinzelobjekt.CacheDataFromDB_GetGPBezeichnung = false;
            }

            lvSerials.EndUpdate();
        }

        private void lvSerials_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // Items whose Tag is not a LagerEinzelobjekt do nothing when activated.
            if ( e.Item.Tag is LagerEinzelobjekt leo )
            {
                ( ZephirBaseForm4.MainWindow as ISerienSuche ).SerialSuche( leo, closeNotificationID, OnCloseNotification );
            }
        }

        private void OnCloseNotification(object sender, CloseNotificationEventArgs e)
        {
            // A control that has already been removed from its parent does not reload.
            if ( this.Parent != null )
            {
                var guid = e.Guid;
                // Notifications carrying another control's ID are ignored.
                if ( guid.Equals( closeNotificationID ) )
                {
                    ArtikelSeriennummernLaden( variante );
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                // Column settings are saved here, because AutoSaveUserSettings is set to false in
                // InitializeComponent.
                lvSerials.SaveListViewColumns();
                if(components != null)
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
            this.lvSerials = new Belege.Serials.ObjekteListView();
            this.SuspendLayout();
            // 
            // lvSerials
            // 
            this.lvSerials.AllowColumnReorder = true;
            this.lvSerials.AutoSaveUserSettings = false;
            this.lvSerials.BackColor = System.Drawing.SystemColors.Window;
            this.lvSerials.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSerials.EnableColorListView = true;
            this.lvSerials.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSerials.FullRowSelect = true;
            this.lvSerials.GridLines = true;
            this.lvSerials.HideSelection = false;
            this.lvSerials.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvSerials.Location = new System.Drawing.Point( 0, 0 );
            this.lvSerials.Name = "lvSerials";
            this.lvSerials.PositionsObjekteControl = null;
            this.lvSerials.Protected = false;
            this.lvSerials.Size = new System.Drawing.Size( 608, 224 );
            this.lvSerials.TabIndex = 0;
            this.lvSerials.UseCompatibleStateImageBehavior = false;
            this.lvSerials.View = System.Windows.Forms.View.Details;
            this.lvSerials.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler( this.lvSerials_ItemBearbeiten );
            // 
            // ArtikelSeriennummernControl
            // 
            this.Controls.Add( this.lvSerials );
            this.Font = new System.Drawing.Font( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ( ( byte )( 0 ) ) );
            this.Name = "ArtikelSeriennummernControl";
            this.Size = new System.Drawing.Size( 608, 224 );
            this.ResumeLayout( false );

        }
        #endregion
    }
}
