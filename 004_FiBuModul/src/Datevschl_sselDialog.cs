/*
 * Maintains DATEV tax keys with a search list on the left and a one-tab form on the right.
 * Selecting a list row loads that record into aktSteuerschlüssel and the form; the toolbar actions
 * New, Edit, Save, Delete and Discard then act on that one record. UpdateButtons derives the
 * toolbar state from the record's IsNew and Modified flags and from editiermodus, and most actions
 * end by calling it. The inserting flag stops the selection handler from reloading the record
 * while Save selects a newly stored row, and isLoading keeps the tax-rate check quiet while the
 * form is being filled.
 */
namespace FiBuModul {

   using System;
   using WindowsControlLibrary.Misc;
   using System.Collections;
   using System.ComponentModel;
   using System.Data.SqlClient;
   using System.Drawing;
   using System.Windows.Forms;
   using WindowsControlLibrary.Benutzerverwaltung;
   using DatabaseLibrary;
   using DatabaseLibrary.Base;
   using WindowsControlLibrary;
   using ZephirEvents = WindowsControlLibrary.Misc.ZephirEvents;
   using CallaTia;
   using WindowsControlLibrary.Globalization;

   public class DatevschlüsselDialog : ZephirBaseForm {
      /// <summary>
      /// Opens the dialog outside search mode and with no number to preselect.
      /// </summary>
      public DatevschlüsselDialog( User user ): this( user, false, null ) {}

      /// <summary>
      /// The suche flag goes to InitZephirBaseClass; nummer is passed to VorauswahlSetzen only at
      /// the end, after the list handlers are attached, so any selection it makes reaches
      /// SteuerschlüsselListView_SelectedIndexChanged.
      /// </summary>
      public DatevschlüsselDialog( User user, bool suche, string nummer ): base( user, LizenzTyp.LT_Standard, "29" ) {

         InitializeComponent();

         InitZephirBaseClass( ucSuchPanel, tcFormular, suche );

         // With no current user the constructor stops here, so no data is loaded and no list
         // handlers are attached.
         if ( User.Current == null ) return;
         //====================================================================

         buHilfe.Visible = false;
         ucSuchPanel.User = user;

         cobStSatz.SetContent( "StSatz", dbConn, "steuersatz", "StSatzID", "fpSatz" );

         ChangedHandlerInstallieren( tcFormular );

         ucSuchPanel.DatevschlüsselListView.SelectedIndexChanged += new EventHandler( this.SteuerschlüsselListView_SelectedIndexChanged );
         ucSuchPanel.DatevschlüsselListView.ItemActivate += new EventHandler( this.SteuerschlüsselListView_ItemActivate );
         ucSuchPanel.cbBerichtigungsschlüssel.CheckedChanged += new EventHandler( this.cbBerichtigungsschlüssel_CheckedChanged );
         // Starts with an empty form, no record and edit mode off, before any preselection.
         KeinStSchlüsselAusgewählt();
         ucSuchPanel.VorauswahlSetzen( nummer );
      }

      /// <summary>
      /// With a record, Edit is enabled only outside edit mode, Delete only for stored records, and
      /// Save and Discard only for new or modified ones. In that branch buNeu keeps whatever state
      /// it had before.
      /// </summary>
      protected override void UpdateButtons() {
         if ( aktSteuerschlüssel != null ) {
            buBearbeiten.Enabled = ! editiermodus;
            buLöschen.Enabled = ! aktSteuerschlüssel.IsNew;
            buVerwerfen.Enabled = aktSteuerschlüssel.Modified || aktSteuerschlüssel.IsNew;
            buSpeichern.Enabled = aktSteuerschlüssel.Modified || aktSteuerschlüssel.IsNew;
         } else {
            buNeu.Enabled = true;
            buBearbeiten.Enabled = false;
            buLöschen.Enabled = false;
            buVerwerfen.Enabled = false;
            buSpeichern.Enabled = false;
         }
      }

      /// <summary>
      /// Copies the current record into the fields while isLoading is set, which cobStSatz_Leave
      /// checks. Berichtigung 1 checks the box and any other value clears it. With no record the
      /// fields are left unchanged.
      /// </summary>
      protected override void MaskenLaden() {
         isLoading = true;
         if ( aktSteuerschlüssel != null ) {
            tbBezeichnung.Text = Sprachtools.Translate( "{0}", aktSteuerschlüssel.Bezeichnung );
            cobSchlNummer.Text = Sprachtools.Translate( "{0}", aktSteuerschlüssel.DstSchlNr );
            cobStSatz.Text = aktSteuerschlüssel.Steuersatz.ToString();
            if ( aktSteuerschlüssel.Berichtigung == 1 ) {
               cbBerichtigung.Checked = true;
            } else {
               cbBerichtigung.Checked = false;
            }
         }
         isLoading = false;

      }

      /// <summary>
      /// Clears the form unless pageflag is set, drops the record and leaves edit mode. Leaving
      /// edit mode also refreshes the buttons.
      /// </summary>
      private void KeinStSchlüsselAusgewählt() {
         if ( !pageflag ) LeereMaskeLaden( tcFormular );
         aktSteuerschlüssel = null;
         Editiermodus( false );
      }

      /// <summary>
      /// The stored flag is read by UpdateButtons and cobStSatz_Leave. Leaving edit mode sends
      /// focus back to the active list.
      /// </summary>
      protected override void Editiermodus( bool editable ) {
         editiermodus = editable;
         foreach ( TabPage page in tcFormular.TabPages ) SetEditable( page, editable );
         if ( !editable ) ActiveListView.Focus();
         UpdateButtons();
      }

      protected override IDatensatz Datensatz { get { return aktSteuerschlüssel; } }

      /// <summary>
      /// Finds the row whose Tag is the record's ID; it needs aktSteuerschlüssel to be set. The row
      /// is padded with empty subitems up to the column count so that indexes 0 to 2 exist; for
      /// example, a row with one subitem in a three-column list gets two empty ones. If no row
      /// matches, nothing changes.
      /// </summary>
      public void UpdateListView() {
         ListViewItem listItem = ucSuchPanel.DatevschlüsselListView.FindByTag( aktSteuerschlüssel.ID );
         if ( listItem != null ) {
            while ( listItem.SubItems.Count < ucSuchPanel.DatevschlüsselListView.Columns.Count )
               listItem.SubItems.Add( "" );
            listItem.SubItems[0].Text = aktSteuerschlüssel.DstSchlNr.ToString();
            listItem.SubItems[1].Text = aktSteuerschlüssel.Bezeichnung;
            listItem.SubItems[2].Text = aktSteuerschlüssel.Steuersatz.ToString();
         }
      }

      /// <summary>
      /// Runs only when Speicherabfrage returns true. The new record is flagged both new and
      /// modified so Save and Discard become enabled. The number list is filled with the free
      /// numbers and the first one is selected. If no number is free, setting SelectedIndex to 0
      /// throws ArgumentOutOfRangeException, which the catch below reports.
      /// </summary>
      protected override void Neu() {
         if ( Speicherabfrage() ) {
            try {
               aktSteuerschlüssel = new Datevschlüssel( user );
               aktSteuerschlüssel.IsNew = true;
               Editiermodus( true );
               LeereMaskeLaden( tcFormular );
               cobStSatz.Text = Sprachtools.Translate( "{0}", 0 );
               aktSteuerschlüssel.Modified = true;
               cobSchlNummer.Items.Clear();
               ArrayList freiSchlüsselnr = aktSteuerschlüssel.FreieNummernSuchen();
               foreach ( object o in freiSchlüsselnr ) {
                  cobSchlNummer.Items.Add( o );
               }
               cobSchlNummer.SelectedIndex = 0;
            } catch ( Exception exx ) {
               ZephirEvents.Notification( exx );
            }
         }
      }

      /// <summary>
      /// Returns at once when Edit is disabled or no record is loaded, so repeated item activations
      /// are ignored. The number shown must parse as Int16, because Convert.ToInt16 below throws
      /// otherwise.
      /// </summary>
      protected override void Bearbeiten() {
         bool übergeben = false;
         if ( !buBearbeiten.Enabled || aktSteuerschlüssel == null ) return;
         buBearbeiten.Enabled = false;
         Editiermodus( true );
         tbBezeichnung.Focus();
         this.tempnummer = Convert.ToInt16( cobSchlNummer.Text );
         cobSchlNummer.Items.Clear();
         ArrayList freiSchlüsselnr = aktSteuerschlüssel.FreieNummernSuchen();
         // Builds the number list as the free numbers in ascending order with the record's current
         // number inserted before the first free number above it, so the edited record can keep
         // its own number. Example: current 12, free 10, 11, 14 gives 10, 11, 12, 14. If no free
         // number is larger, the current number is added at the end.
         foreach ( int o in freiSchlüsselnr ) {
            if ( übergeben == false && this.tempnummer < o ) {
               cobSchlNummer.Items.Add( this.tempnummer );
               übergeben = true;
            }
            cobSchlNummer.Items.Add( o );
         }
         if ( übergeben == false ) cobSchlNummer.Items.Add( this.tempnummer );
         // tempnummer is used only while the list is built and is zero at all other times.
         this.tempnummer = 0;
      }

      /// <summary>
      /// The checks run in order: button state, control validation, then EingabenPrüfen. Only after
      /// all of them pass are the field values written into the record. Only ApplicationException
      /// is caught here; the same texts were already parsed by EingabenPrüfen.
      /// </summary>
      protected override bool Speichern() {
         if ( !buSpeichern.Enabled ) return false;

         if ( !ValidateAllControls( tabPage1 ) ) return false;
         if ( EingabenPrüfen() ) {
            try {
               aktSteuerschlüssel.DstSchlNr = int.Parse( cobSchlNummer.Text );
               aktSteuerschlüssel.Bezeichnung = tbBezeichnung.Text;
               aktSteuerschlüssel.Steuersatz = decimal.Parse( cobStSatz.Text );
               if ( cbBerichtigung.Checked == true ) {
                  aktSteuerschlüssel.Berichtigung = 1;
               } else {
                  aktSteuerschlüssel.Berichtigung = 0;
               }

               // A new record is inserted, then the search is run again so its row appears, and
               // that row is scrolled into view and selected.
               if ( aktSteuerschlüssel.IsNew ) {
                  aktSteuerschlüssel.SaveNeu();
                  if ( ucSuchPanel != null ) {
                     ucSuchPanel.SucheBeginnen();
                     ListViewItem item = null;
                     item = ucSuchPanel.ActiveListView.FindByTag( aktSteuerschlüssel.ID );
                     if ( item != null ) {
                        // Setting inserting makes the selection handler return early, so selecting
                        // the new row does not reload the record or ask to save again.
                        inserting = true;
                        ucSuchPanel.lvDatevschlüsselListView.EnsureVisible( item.Index );
                        ucSuchPanel.lvDatevschlüsselListView.Items[item.Index].Selected = true;
                        inserting = false;
                     }
                  }
               } else {
                  aktSteuerschlüssel.Save();
               }
               // Refreshes the row's columns from the saved values before the flags are cleared
               // and the buttons updated.
               UpdateListView();
               aktSteuerschlüssel.IsNew = false;
               aktSteuerschlüssel.Modified = false;
               UpdateButtons();
               return true;
            } catch ( ApplicationException exx ) {
               ZephirEvents.Notification( exx );
               return false;
            }
         } else {
            // Failed input checks return false; the checks have already reported the error and
            // moved focus to the field.
            return false;
         }
      }

      /// <summary>
      /// The confirmation defaults to No (Button2). After deletion the row with the record's ID is
      /// removed, but aktSteuerschlüssel itself is not cleared here.
      /// </summary>
      protected override void Löschen() {
         if ( !buLöschen.Enabled || aktSteuerschlüssel == null ) return;
         DialogResult dr =
             MessageBox.Show( this, Sprachtools.Translate("Diesen Steuerschlüssel wirklich löschen?"), Sprachtools.Translate("Achtung"),
                              MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 );
         if ( dr == DialogResult.Yes ) {
            try {
               aktSteuerschlüssel.Delete();
               ucSuchPanel.DatevschlüsselListView.DeleteItem( aktSteuerschlüssel.ID );
               UpdateButtons();
            } catch ( ApplicationException exx ) {
               ZephirEvents.Notification( exx );
            }
         }
      }

      /// <summary>
      /// After Reject, a record that was still new has its row removed, and the selection handler
      /// is called directly with null arguments. It then loads whichever row is selected or clears
      /// the form. For a stored record this method does not reload the form itself.
      /// </summary>
      protected override void Verwerfen() {
         if ( !buVerwerfen.Enabled ) return;

         if ( aktSteuerschlüssel != null ) {
            aktSteuerschlüssel.Reject();
            if ( aktSteuerschlüssel.IsNew ) {
               ucSuchPanel.DatevschlüsselListView.DeleteItem( aktSteuerschlüssel.ID );
               SteuerschlüsselListView_SelectedIndexChanged( null, null );
            }
         }
      }

      protected override void Schnelldrucken() {}

      protected override void Drucken() {}

      /// <summary>
      /// Both fields are parsed even when the first one fails, so each bad field is reported; when
      /// both fail, focus ends on the tax rate. Parsed values are written into the record as a side
      /// effect. Only FormatException is caught, so a number outside the int range throws
      /// OverflowException to the caller.
      /// </summary>
      private bool EingabenPrüfen() {
         bool erg1 = true;
         try {
            aktSteuerschlüssel.DstSchlNr = int.Parse( cobSchlNummer.Text );
         } catch ( FormatException ) {
            ZephirEvents.Notification( Sprachtools.Translate("Eingabe hat das falsche Format!") );
            cobSchlNummer.Focus();
            erg1 = false;
         }
         bool erg2 = true;
         try {
            aktSteuerschlüssel.Steuersatz = decimal.Parse( cobStSatz.Text );
         } catch ( FormatException ) {
            ZephirEvents.Notification( Sprachtools.Translate("Eingabe hat das falsche Format!") );
            cobStSatz.Focus();
            erg2 = false;
         }
         return erg1 && erg2;
      }

      public Datevschlüssel Datevschlüssel { get { return aktSteuerschlüssel; } }

      // --------------------------- Eventhandling ----------------------------
      private void SteuerschlüsselListView_SelectedIndexChanged( object sender, System.EventArgs e ) {
         // Returns early while Save selects a new row, and also when Speicherabfrage returns
         // false, which keeps the current record.
         if ( inserting ) return;
         if ( !Speicherabfrage() ) return;

         if ( ucSuchPanel.DatevschlüsselListView.SelectedItems.Count != 0 ) {
            if ( !pageflag ) Editiermodus( false );
            // Each row's Tag holds the record ID as an int. The first selected row's ID is used to
            // load a fresh record.
            int behnr = (int)ucSuchPanel.DatevschlüsselListView.Items[ucSuchPanel.DatevschlüsselListView.SelectedIndices[0]].Tag;
            aktSteuerschlüssel = new Datevschlüssel( user, behnr );
            MaskenLaden();
         } else {
            KeinStSchlüsselAusgewählt();
         }
         UpdateButtons();
      }

      /// <summary>
      /// Activating a row, for example by double-clicking it, starts editing it.
      /// </summary>
      private void SteuerschlüsselListView_ItemActivate( object sender, System.EventArgs e ) {
         Bearbeiten();
      }

      /// <summary>
      /// Applies only to new records. Empty text keeps focus in the field; otherwise the number is
      /// stored and checked with Vorhanden, and a number already in use is reported and focus kept.
      /// The if statement governs the whole try statement.
      /// </summary>
      private void cobSchlNummer_Leave( object sender, EventArgs e ) {
         if ( aktSteuerschlüssel != null && aktSteuerschlüssel.IsNew )
            try {
               if ( cobSchlNummer.Text == "" ) {
                  cobSchlNummer.Focus();
               } else {
                  aktSteuerschlüssel.DstSchlNr = int.Parse( cobSchlNummer.Text );
                  if ( aktSteuerschlüssel.Vorhanden ) {
                     System.Windows.Forms.MessageBox.Show( Sprachtools.Translate("Diese Schlüsselnummer {0} ist bereits vorhanden!",aktSteuerschlüssel.DstSchlNr) );
                     cobSchlNummer.Focus();
                  }
               }
            } catch ( System.FormatException ) {
               ZephirEvents.Notification( Sprachtools.Translate("Eingabefehler - Falsches Format!") );
               cobSchlNummer.Focus();
            } catch ( System.Exception ee ) {
               ZephirEvents.Notification( ee );
               cobSchlNummer.Focus();
            }
      }

      /// <summary>
      /// Rates of 100 or more are rejected: 99.5 passes and 100 fails. Negative values are not
      /// checked here.
      /// </summary>
      private void cobStSatz_Leave( object sender, EventArgs e ) {
         // Only checked in edit mode and not while the form is being loaded.
         if ( !isLoading && editiermodus ) {
            decimal grenze = 100;
            try {
               cobStSatz.Invalid();
               decimal stsatz = Decimal.Parse( cobStSatz.Text.ToString() );
               if ( stsatz >= grenze ) {
                  ZephirEvents.Notification( Sprachtools.Translate("Ungültiger Steuersatz") );
                  cobStSatz.Focus();
               }
            } catch ( System.FormatException ) {
               ZephirEvents.Notification( Sprachtools.Translate("Ungültiger Steuersatz bzw. ungültiges Format!") );
               cobStSatz.Focus();
            }
         }
      }

      #region Initialisierung
      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.ErrorProvider errorProvider;
      private ColumnHeader columnHeader1;
      private ColumnHeader columnHeader2;
      private ColumnHeader columnHeader3;
      /// <summary>
      /// The record shown in the form; null when no row is selected.
      /// </summary>
      private Datevschlüssel aktSteuerschlüssel;
      private DatevschlüsselSuchPanel ucSuchPanel;
      /// <summary>
      /// Set only while Save selects a newly inserted row.
      /// </summary>
      private bool inserting;
      private int tempnummer;
      private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
      private System.Windows.Forms.TabPage tabPage1;
      private WindowsControlLibrary.BaseControls.ZephirLabel label1;
      private WindowsControlLibrary.BaseControls.ZephirLabel label2;
      private WindowsControlLibrary.BaseControls.ZephirLabel label4;
      private WindowsControlLibrary.BaseControls.ZephirComboBox cobSchlNummer;
      private WindowsControlLibrary.SpecialControls.EditableComboBox cobStSatz;
      private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
      private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBerichtigung;

      /// <summary>
      /// Disposes the designer container before the base form's own cleanup.
      /// </summary>
      protected override void Dispose( bool disposing ) {
         if ( disposing && components != null ) {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      /// <summary>
      /// Designer layout. cobStSatz is Sorted, so its preset items sort as strings: "0", "15",
      /// "16", "7".
      /// </summary>
      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DatevschlüsselDialog ) );
         this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
         this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
         this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
         this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
         this.tabPage1 = new System.Windows.Forms.TabPage();
         this.cbBerichtigung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
         this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
         this.cobSchlNummer = new WindowsControlLibrary.BaseControls.ZephirComboBox();
         this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
         this.cobStSatz = new WindowsControlLibrary.SpecialControls.EditableComboBox();
         this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
         this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
         this.ucSuchPanel = new DatevschlüsselSuchPanel();
         this.errorProvider = new System.Windows.Forms.ErrorProvider( this.components );
         this.tcFormular.SuspendLayout();
         this.tabPage1.SuspendLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.errorProvider ) ).BeginInit();
         this.SuspendLayout();
         // 
         // buAbbrechen
         // 
         this.buAbbrechen.Location = new System.Drawing.Point( 416, 472 );
         this.buAbbrechen.Size = new System.Drawing.Size( 96, 25 );
         // 
         // imageList
         // 
         this.imageList.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageList.ImageStream" ) ) );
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
         // toolBar
         // 
         this.toolBar.Size = new System.Drawing.Size( 1000, 50 );
         this.toolBar.TabIndex = 2;
         // 
         // buBearbeiten
         // 
         this.buBearbeiten.ToolTipText = "Bearbeiten den ausgewählten Steuerschlüssel";
         // 
         // buDrucken
         // 
         this.buDrucken.ToolTipText = "Ausdrucken des ausgewählten Steuerschlüssel";
         // 
         // buLöschen
         // 
         this.buLöschen.ToolTipText = "Löschen des ausgewählten Steuerschlüssels";
         // 
         // buNeu
         // 
         this.buNeu.ToolTipText = "Erstellen eines neuen Steuerschlüssels";
         // 
         // buSpeichern
         // 
         this.buSpeichern.ToolTipText = "Speichert den ausgewählten Steuerschlüssel";
         // 
         // buVerwerfen
         // 
         this.buVerwerfen.ToolTipText = "Verwerfen aller Änderungen seit dem letzten Speichern";
         // 
         // buErweitern
         // 
         this.buErweitern.Location = new System.Drawing.Point( 520, 472 );
         this.buErweitern.Size = new System.Drawing.Size( 38, 25 );
         // 
         // buOK
         // 
         this.buOK.Location = new System.Drawing.Point( 312, 472 );
         this.buOK.Size = new System.Drawing.Size( 96, 25 );
         // 
         // columnHeader1
         // 
         this.columnHeader1.Text = "Erlöskonto";
         this.columnHeader1.Width = 72;
         // 
         // columnHeader2
         // 
         this.columnHeader2.Text = "MwSt.Konto";
         this.columnHeader2.Width = 72;
         // 
         // columnHeader3
         // 
         this.columnHeader3.Text = "MwSt NF Konto";
         this.columnHeader3.Width = 72;
         // 
         // tcFormular
         // 
         this.tcFormular.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                    | System.Windows.Forms.AnchorStyles.Left )
                   | System.Windows.Forms.AnchorStyles.Right;
         this.tcFormular.ControlGuid = new System.Guid( "edb16fbd-da8f-4db2-a1e9-35033851426e" );
         this.tcFormular.Controls.Add( this.tabPage1 );
         this.tcFormular.ItemSize = new System.Drawing.Size( 72, 18 );
         this.tcFormular.Location = new System.Drawing.Point( 568, 51 );
         this.tcFormular.Name = "tcFormular";
         this.tcFormular.SelectedIndex = 0;
         this.tcFormular.Size = new System.Drawing.Size( 432, 446 );
         this.tcFormular.TabIndex = 1;
         // 
         // tabPage1
         // 
         this.tabPage1.Controls.Add( this.cbBerichtigung );
         this.tabPage1.Controls.Add( this.label2 );
         this.tabPage1.Controls.Add( this.cobSchlNummer );
         this.tabPage1.Controls.Add( this.label1 );
         this.tabPage1.Controls.Add( this.cobStSatz );
         this.tabPage1.Controls.Add( this.tbBezeichnung );
         this.tabPage1.Controls.Add( this.label4 );
         this.tabPage1.Location = new System.Drawing.Point( 4, 22 );
         this.tabPage1.Name = "tabPage1";
         this.tabPage1.Size = new System.Drawing.Size( 424, 420 );
         this.tabPage1.TabIndex = 0;
         this.tabPage1.Text = "Datevsteuerschlüssel";
         // 
         // cbBerichtigung
         // 
         this.cbBerichtigung.AutoSize = true;
         this.cbBerichtigung.Location = new System.Drawing.Point( 131, 118 );
         this.cbBerichtigung.Name = "cbBerichtigung";
         this.cbBerichtigung.Size = new System.Drawing.Size( 95, 19 );
         this.cbBerichtigung.TabIndex = 8;
         this.cbBerichtigung.Text = "Berichtigung";
         this.cbBerichtigung.UseVisualStyleBackColor = true;
         // 
         // label2
         // 
         this.label2.Location = new System.Drawing.Point( 13, 18 );
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size( 115, 17 );
         this.label2.TabIndex = 5;
         this.label2.Text = "Schlüsselnummer";
         this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // cobSchlNummer
         // 
         this.cobSchlNummer.BackColor = System.Drawing.SystemColors.Window;
         this.cobSchlNummer.ForeColor = System.Drawing.SystemColors.ControlText;
         this.cobSchlNummer.Location = new System.Drawing.Point( 131, 16 );
         this.cobSchlNummer.Name = "cobSchlNummer";
         this.cobSchlNummer.Size = new System.Drawing.Size( 96, 23 );
         this.cobSchlNummer.TabIndex = 0;
         this.cobSchlNummer.Leave += new System.EventHandler( this.cobSchlNummer_Leave );
         // 
         // label1
         // 
         this.label1.Location = new System.Drawing.Point( 13, 48 );
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size( 86, 17 );
         this.label1.TabIndex = 6;
         this.label1.Text = "Bezeichnung";
         this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // cobStSatz
         // 
         this.cobStSatz.BackColor = System.Drawing.SystemColors.Window;
         this.cobStSatz.ForeColor = System.Drawing.SystemColors.ControlText;
         this.cobStSatz.IsReadOnly = false;
         this.cobStSatz.Items.AddRange( new object[] {
            "0",
            "15",
            "16",
            "7"} );
         this.cobStSatz.Location = new System.Drawing.Point( 131, 80 );
         this.cobStSatz.MaxLength = 5;
         this.cobStSatz.Name = "cobStSatz";
         this.cobStSatz.Size = new System.Drawing.Size( 96, 23 );
         this.cobStSatz.Sorted = true;
         this.cobStSatz.TabIndex = 2;
         this.cobStSatz.Leave += new System.EventHandler( this.cobStSatz_Leave );
         // 
         // tbBezeichnung
         // 
         this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
         this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
         this.tbBezeichnung.Location = new System.Drawing.Point( 131, 48 );
         this.tbBezeichnung.Name = "tbBezeichnung";
         this.tbBezeichnung.Size = new System.Drawing.Size( 279, 21 );
         this.tbBezeichnung.TabIndex = 1;
         // 
         // label4
         // 
         this.label4.Location = new System.Drawing.Point( 13, 82 );
         this.label4.Name = "label4";
         this.label4.Size = new System.Drawing.Size( 86, 17 );
         this.label4.TabIndex = 7;
         this.label4.Text = "Steuersatz";
         this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // ucSuchPanel
         // 
         this.ucSuchPanel.Anchor = ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                    | System.Windows.Forms.AnchorStyles.Left );
         this.ucSuchPanel.AutomatischeSuche = true;
         this.ucSuchPanel.DisplayMax = 5000;
         this.ucSuchPanel.Location = new System.Drawing.Point( 0, 48 );
         this.ucSuchPanel.Name = "ucSuchPanel";
         this.ucSuchPanel.ProtectedSperre = true;
         this.ucSuchPanel.Size = new System.Drawing.Size( 560, 424 );
         this.ucSuchPanel.SucheBeimStart = true;
         this.ucSuchPanel.TabIndex = 0;
         this.ucSuchPanel.TabStop = false;
         // 
         // errorProvider
         // 
         this.errorProvider.ContainerControl = this;
         // 
         // DatevschlüsselDialog
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size( 6, 14 );
         this.ClientSize = new System.Drawing.Size( 1000, 501 );
         this.Controls.Add( this.ucSuchPanel );
         this.Controls.Add( this.tcFormular );
         this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
         this.Name = "DatevschlüsselDialog";
         this.Text = "Datevschlüssel";
         this.Controls.SetChildIndex( this.tcFormular, 0 );
         this.Controls.SetChildIndex( this.ucSuchPanel, 0 );
         this.Controls.SetChildIndex( this.buErweitern, 0 );
         this.Controls.SetChildIndex( this.buOK, 0 );
         this.Controls.SetChildIndex( this.buAbbrechen, 0 );
         this.Controls.SetChildIndex( this.toolBar, 0 );
         this.tcFormular.ResumeLayout( false );
         this.tabPage1.ResumeLayout( false );
         this.tabPage1.PerformLayout();
         ( (System.ComponentModel.ISupportInitialize)( this.errorProvider ) ).EndInit();
         this.ResumeLayout( false );
         this.PerformLayout();

      }
      #endregion

      /// <summary>
      /// Toggling the correction-key filter runs the search again and renames the group box and the
      /// tab to match.
      /// </summary>
      private void cbBerichtigungsschlüssel_CheckedChanged( object sender, EventArgs e ) {
         ucSuchPanel.SucheBeginnen();
         if ( ucSuchPanel.cbBerichtigungsschlüssel.Checked ) {
             ucSuchPanel.groupBox3.Text = "Datevberichtigungsschlüssel";
             tabPage1.Text = "Datevberichtigungsschlüssel";
         } else {
             ucSuchPanel.groupBox3.Text = "Datevsteuerschlüssel";
             tabPage1.Text = "Datevsteuerschlüssel";
         }
      }

   }
}
