/*
 * Runs a master-detail window for Staffeldefinition records. A search panel on the left lists
 * records by integer ID, and the tab on the right shows the selected one. Selecting a row loads
 * the record into aktStaffeldefinition, and MaskenLaden copies its number, description, category
 * list and entries into the controls. Each entry is added, edited or deleted through a
 * StaffeldefinitionDlg and then saved with Speichern straight away. Shared state is
 * aktStaffeldefinition, the inserting flag and the base class's editiermodus and pageflag, and
 * UpdateButtons is re-run after each change to them.
 */
#region

using WindowsControlLibrary;
using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WaWi.Artikel.Lagerverwaltung;
using ArtikelModul.Staffeldefinitionen;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using CallaTia;

#endregion

namespace WaWi.Artikel.Staffeldefinitionen {
   public class StaffeldefinitionenFormular: ZephirBaseForm2 {
      /// <summary>
      /// The record shown in the detail tab, or null when no row is selected; every action method
      /// checks it for null before using it.
      /// </summary>
      public Staffeldefinition aktStaffeldefinition;
      /// <summary>
      /// True only while Neu adds its placeholder row, so the selection change that adding causes
      /// does not try to load that row.
      /// </summary>
      private bool              inserting;
      private System.ComponentModel.IContainer components;
      private TabPage tabPage1;
      private ZephirTabControl tcFormular;
      private ZephirTextBox tbCode;
      private ZephirTextBox tbBezeichnung;
      private ZephirLabel label2;
      private ZephirLabel label1;
      private KategorienListenAnzeige kategorienListenAnzeige1;
      private EditableListView lvStaffeldefinitionen;
      private FocusableGroupBox grpEinträgeliste;
      private StaffeldefinitionenSuchPanel staffeldefinitionenSuchPanel;
      private ColumnHeader chAbMenge;
      private ColumnHeader chPL1;
      private ColumnHeader chPL2;
      private ColumnHeader chPL3;
      private ColumnHeader chPL4;
      private ColumnHeader chPL5;
      private ColumnHeader chPL6;
      private FocusableGroupBox focusableGroupBox1;
      private FocusableGroupBox AllgemeinGroupBox;

      public StaffeldefinitionenFormular( User user )
         : this( user, false, null ) {}

      /// <summary>
      /// InitializeComponent must run before InitZephirBaseClass and the event wiring, because
      /// those use the controls it creates; the suche flag is passed through to the base class
      /// unchanged.
      /// </summary>
      public StaffeldefinitionenFormular( User    user, bool suche,
                                          string  staffeldefinitionmatchcode )
         : base( LizenzTyp.Standard, "16" ) {
         InitializeComponent();
         InitZephirBaseClass( staffeldefinitionenSuchPanel, tcFormular, suche );
         staffeldefinitionenSuchPanel.VorauswahlSetzen( staffeldefinitionmatchcode );
         Editiermodus( false );
         staffeldefinitionenSuchPanel.StaffeldefinitionListView.SelectedIndexChanged +=
            StaffeldefinitionListView_SelectedIndexChanged;
         staffeldefinitionenSuchPanel.StaffeldefinitionListView.ItemActivate += StaffeldefinitionListView_ItemActivate;
         GotFocusHandlerInstallieren( AllgemeinGroupBox,
                                      AllgemeinGroupFocused );
         staffeldefinitionenSuchPanel.StaffeldefinitionListView.GotFocus += AllgemeinGroupFocused;
         ChangedHandlerInstallieren( this );
         staffeldefinitionenSuchPanel.SucheBeginnen();
         staffeldefinitionenSuchPanel.tbSuchText.Text = Sprachtools.Translate( "*" );
         UpdateButtons();
         LagerEinrichtung.GetEinrichtung().Reload();
         // Names the price list columns from the stock setup, reloaded just before, by walking
         // backwards. With the seven designer columns, i starts at 6: column 6 gets
         // Preislisten[5], down to column 1, which gets Preislisten[0]. Column 0 ("Ab Menge") is
         // left alone. Preislisten needs at least six entries.
         int i = lvStaffeldefinitionen.Columns.Count - 1;
         for ( int p = 5;
               p >= 0;
               p-- ) {
            lvStaffeldefinitionen.Columns[i].Text = LagerEinrichtung.GetEinrichtung().Preislisten[p];
            i--;
         }
      }

      public Staffeldefinition GewählteStaffeldefinition {
         get { return aktStaffeldefinition; }
      }

      /// <summary>
      /// Save and discard are enabled only for a record that is new or modified, edit only for a
      /// record outside edit mode, and new always.
      /// </summary>
      protected override void UpdateButtons() {
         bool flag = ( aktStaffeldefinition != null )
                     && ( aktStaffeldefinition.Modified || aktStaffeldefinition.IsNew );
         tsVerwerfen.Enabled = flag;
         tsSpeichern.Enabled = flag;
         tsLöschen.Enabled = aktStaffeldefinition != null;
         tsKopieren.Enabled = aktStaffeldefinition != null;
         tsNeu.Enabled = true;
         tsBearbeiten.Enabled = ( aktStaffeldefinition != null ) && !editiermodus;
      }

      protected override IDatensatz Datensatz {
         get { return aktStaffeldefinition; }
      }

      /// <summary>
      /// Acts only while the general group is not activated, so repeated focus events do nothing.
      /// It re-activates the group, enables the tab control, hands focus back to a ListView sender
      /// and refreshes the buttons.
      /// </summary>
      private void AllgemeinGroupFocused( object sender, EventArgs e ) {
         if ( !AllgemeinGroupBox.Activated ) {
            AllgemeinGroupBox.Activated = true;
            tcFormular.Enabled = true;
            if ( ( sender != null )
                 && ( sender is ListView ) ) {
               ( (Control)sender ).Focus();
            }

            UpdateButtons();
         }
      }

      /// <summary>
      /// Leaves edit mode, clears the mask unless pageflag is set, and drops the current record.
      /// </summary>
      private void KeineStaffeldefinitionAusgewählt() {
         BearbeitenVerlassen( true );
         if ( !pageflag ) {
            LeereMaskeLaden( this );
         }

         aktStaffeldefinition = null;
         UpdateButtons();
      }

      /// <summary>
      /// Steps out if the button is disabled or Speicherabfrage returns false. Otherwise it adds an
      /// empty row tagged with the new record's ID, with inserting set so the selection handler
      /// ignores it. It then enters edit mode, writes the number and description into that row and
      /// marks the record as changed. An ApplicationException at any step is only reported, which
      /// leaves whatever state was reached.
      /// </summary>
      protected override void Neu() {
         if ( !tsNeu.Enabled ) {
            return;
         }
         if ( !Speicherabfrage() ) {
            return;
         }
         try {
            KeineStaffeldefinitionAusgewählt();
            aktStaffeldefinition = new Staffeldefinition();
            tbCode.Text = aktStaffeldefinition.Nummer;
            Editiermodus( true );
            tbCode.Focus();
            // One empty string per search column, so that every sub-item index exists before
            // UpdateListViewItem writes to it.
            var listViewItem = new ListViewItem( new string[staffeldefinitionenSuchPanel.StaffeldefinitionListView
                                                                .Columns.Count] );
            inserting = true;
            staffeldefinitionenSuchPanel.StaffeldefinitionListView.Items.Add( listViewItem );
            listViewItem.Selected = true;
            listViewItem.Focused = true;
            listViewItem.Tag = aktStaffeldefinition.ID;
            inserting = false;
            Bearbeiten();
            UpdateListViewItem();
            MaskenLaden();
            DatensatzWurdeVerändert();
            UpdateButtons();
         } catch ( ApplicationException exception ) {
            ZephirEvents.Notification( exception );
         }
      }

      /// <summary>
      /// Finds the search row whose Tag equals the record ID and does nothing if there is none. It
      /// pads the row's sub-items up to the column count, so writing indices 0 and 1 cannot go out
      /// of range.
      /// </summary>
      private void UpdateListViewItem() {
         ListViewItem listViewItem;
         listViewItem = staffeldefinitionenSuchPanel.StaffeldefinitionListView.FindByTag( aktStaffeldefinition.ID );
         if ( listViewItem != null ) {
            while ( listViewItem.SubItems.Count < staffeldefinitionenSuchPanel.StaffeldefinitionListView.Columns.Count ) {
               listViewItem.SubItems.Add( "" );
            }
            listViewItem.SubItems[0].Text = aktStaffeldefinition.Nummer;
            listViewItem.SubItems[1].Text = aktStaffeldefinition.Bezeichnung;
         }
      }

      /// <summary>
      /// Returns false when there is no record, when validation fails, or when Save throws an
      /// ApplicationException (which is reported). The text boxes are copied into the record before
      /// Save, so unsaved typing is included.
      /// </summary>
      protected override bool Speichern() {
         if ( ( aktStaffeldefinition == null )
              || !ValidateAllControls( this ) ) {
            return false;
         }
         aktStaffeldefinition.Nummer     = tbCode.Text;
         aktStaffeldefinition.Bezeichnung = tbBezeichnung.Text;
         try {
            aktStaffeldefinition.Save();
            UpdateListViewItem();
            UpdateButtons();
         } catch ( ApplicationException exception ) {
            ZephirEvents.Notification( exception );
            return false;
         }
         return true;
      }

      /// <summary>
      /// Returns at once if the record is already in edit mode. When QueryEditmode returns true the
      /// mask is reloaded, so the controls show the record's current values. The buttons are
      /// refreshed even after an exception.
      /// </summary>
      protected override void Bearbeiten() {
         if ( ( aktStaffeldefinition == null )
              || aktStaffeldefinition.Editiermodus ) {
            return;
         }
         try {
            if ( aktStaffeldefinition.QueryEditmode() ) {
               MaskenLaden();
            }
            Editiermodus( true );
            tbBezeichnung.Focus();
            tbBezeichnung.SelectAll();
         } catch ( ApplicationException exception ) {
            ZephirEvents.Notification( exception );
         }
         UpdateButtons();
      }

      /// <summary>
      /// Deletes only after the user answers Yes, then removes the matching search row by ID.
      /// </summary>
      protected override void Löschen() {
         if ( aktStaffeldefinition == null ) {
            return;
         }
         try {
            if ( MessageBox.Show( this,
                                  Sprachtools.Translate( "Sind Sie sicher dass Sie diese Staffeldefinition löschen wollen?" ),
                                  Sprachtools.S_Achtung, MessageBoxButtons.YesNo,
                                  MessageBoxIcon.Question ) == DialogResult.Yes ) {
               aktStaffeldefinition.Delete();
               staffeldefinitionenSuchPanel.StaffeldefinitionListView.DeleteItem( aktStaffeldefinition.ID );
            }
         } catch ( ApplicationException exception ) {
            ZephirEvents.Notification( exception );
         }
      }

      /// <summary>
      /// Reject undoes pending changes. If the record then reports itself as deleted, its row is
      /// removed; otherwise the mask is refilled from the restored values.
      /// </summary>
      protected override void Verwerfen() {
         if ( aktStaffeldefinition == null ) {
            return;
         }
         aktStaffeldefinition.Reject();
         if ( aktStaffeldefinition.Deleted ) {
            staffeldefinitionenSuchPanel.StaffeldefinitionListView.DeleteItem( aktStaffeldefinition.ID );
         } else {
            MaskenLaden();
         }
      }

      protected override void Kopieren() {}

      /// <summary>
      /// Holds editiermodus false while the controls are filled and restores it afterwards, so code
      /// that checks editiermodus does not treat the load as an edit. aktStaffeldefinition must not
      /// be null here.
      /// </summary>
      protected override void MaskenLaden() {
         bool flag = editiermodus;
         editiermodus = false;
         tbCode.Text         = aktStaffeldefinition.Nummer;
         tbBezeichnung.Text   = aktStaffeldefinition.Bezeichnung;
         kategorienListenAnzeige1.KategorienListe = aktStaffeldefinition.KategorienListe;
         StaffeldefinitionenLaden();
         editiermodus = flag;
      }

      /// <summary>
      /// Rebuilds the entry list from scratch by enumerating the current record, so it always
      /// matches the record after a dialog or delete.
      /// </summary>
      private void StaffeldefinitionenLaden() {
         lvStaffeldefinitionen.Empty();
         foreach ( StaffeldefinitionenEintrag staffeldefinitionenEintrag in aktStaffeldefinition ) {
            InsertStaffeldefinitionEintrag( staffeldefinitionenEintrag );
         }
      }

      /// <summary>
      /// Here the Tag holds the entry object itself, not an ID, and the edit and delete handlers
      /// cast it back. Cells are addressed by each header's Index in the Columns collection, which
      /// stays the same when the user reorders columns on screen.
      /// </summary>
      private void InsertStaffeldefinitionEintrag( StaffeldefinitionenEintrag sde ) {
         var listViewItem = new ListViewItem( new string[lvStaffeldefinitionen.Columns.Count] );
         listViewItem.Tag = sde;
         listViewItem.SubItems[chAbMenge.Index].Text = Format.NKSMinAnzeige( sde.Menge );
         listViewItem.SubItems[chPL1.Index].Text    = Format.NKSMinAnzeige( sde.Preislisten[0] );
         listViewItem.SubItems[chPL2.Index].Text    = Format.NKSMinAnzeige( sde.Preislisten[1] );
         listViewItem.SubItems[chPL3.Index].Text    = Format.NKSMinAnzeige( sde.Preislisten[2] );
         listViewItem.SubItems[chPL4.Index].Text    = Format.NKSMinAnzeige( sde.Preislisten[3] );
         listViewItem.SubItems[chPL5.Index].Text    = Format.NKSMinAnzeige( sde.Preislisten[4] );
         listViewItem.SubItems[chPL6.Index].Text    = Format.NKSMinAnzeige( sde.Preislisten[5] );
         lvStaffeldefinitionen.Items.Add( listViewItem );
      }

      /// <summary>
      /// Leaves edit mode, then loads the record by ID. When pageflag is set, edit mode is
      /// requested right after loading.
      /// </summary>
      private void StaffeldefinitionLaden( int id ) {
         try {
            BearbeitenVerlassen( false );
            aktStaffeldefinition = new Staffeldefinition( id );
            MaskenLaden();
            if ( pageflag ) {
               aktStaffeldefinition.QueryEditmode();
            }
         } catch ( ApplicationException exception ) {
            ZephirEvents.Notification( exception );
         }
      }

      private void StaffeldefinitionListView_ItemActivate( object sender, EventArgs e ) {
         Bearbeiten();
      }

      /// <summary>
      /// Ignored during Neu's insert. If Speicherabfrage returns false the current record stays
      /// shown. Search rows must carry a boxed int Tag for the cast to succeed. The buttons are
      /// refreshed in every case.
      /// </summary>
      private void StaffeldefinitionListView_SelectedIndexChanged( object sender, EventArgs e ) {
         if ( inserting ) {
            return;
         }
         if ( Speicherabfrage() ) {
            if ( staffeldefinitionenSuchPanel.StaffeldefinitionListView.SelectedItems.Count > 0 ) {
               if ( !pageflag ) {
                  Editiermodus( false );
               }
               StaffeldefinitionLaden( (int)staffeldefinitionenSuchPanel.StaffeldefinitionListView.SelectedItems[0].Tag );
            } else {
               KeineStaffeldefinitionAusgewählt();
            }
         }
         UpdateButtons();
      }

      /// <summary>
      /// The general group activates on any enter; the entry group activates only in edit mode.
      /// </summary>
      private void Staffeldefinition_ÜbersetzungFocuseEnter( object sender, EventArgs e ) {
         if ( sender == AllgemeinGroupBox ) {
            AllgemeinGroupBox.Activated = true;
         } else if ( ( sender == grpEinträgeliste )
                     && editiermodus ) {
            grpEinträgeliste.Activated = true;
         }
      }

      /// <summary>
      /// Deactivates whichever of the two groups lost focus; other senders are ignored.
      /// </summary>
      private void Staffeldefinition_ÜbersetzungFocuseLeave( object sender, EventArgs e ) {
         if ( sender == AllgemeinGroupBox ) {
            AllgemeinGroupBox.Activated = false;
         } else if ( sender == grpEinträgeliste ) {
            grpEinträgeliste.Activated = false;
         }
      }

      /// <summary>
      /// Works only in edit mode. On OK the list is rebuilt and the whole record is saved at once,
      /// so one entry edit is never left unsaved.
      /// </summary>
      private void lvStaffeldefinitionen_ItemBearbeiten( object sender, ListViewEditEventArgs e ) {
         if ( !editiermodus ) {
            return;
         }
         using ( var staffeldefinitionDlg = new StaffeldefinitionDlg( (StaffeldefinitionenEintrag)e.Item.Tag ) ) {
            if ( staffeldefinitionDlg.ShowDialog( this ) == DialogResult.OK ) {
               StaffeldefinitionenLaden();
               Speichern();
            }
         }
      }

      /// <summary>
      /// The new entry is created against the current record before the dialog opens. On cancel,
      /// Reject undoes it; on OK the list is rebuilt and the record saved.
      /// </summary>
      private void lvStaffeldefinitionen_ItemHinzufügen( object sender, ListViewEditEventArgs e ) {
         if ( !editiermodus ) {
            return;
         }
         var staffeldefinitionenEintrag = new StaffeldefinitionenEintrag( aktStaffeldefinition );
         using ( StaffeldefinitionDlg staffeldefinitionDlg = new StaffeldefinitionDlg( staffeldefinitionenEintrag ) ) {
            if ( staffeldefinitionDlg.ShowDialog( this ) == DialogResult.OK ) {
               StaffeldefinitionenLaden();
               Speichern();
            } else {
               staffeldefinitionenEintrag.Reject();
            }
         }
      }

      /// <summary>
      /// Works only in edit mode and asks with OK/Cancel. On OK the entry is deleted, the list
      /// rebuilt and the record saved at once.
      /// </summary>
      private void lvStaffeldefinitionen_ItemLöschen( object sender, ListViewEditEventArgs e ) {
         if ( !editiermodus ) {
            return;
         }
         StaffeldefinitionenEintrag staffeldefinitionenEintrag = (StaffeldefinitionenEintrag) e.Item.Tag;
         if ( MessageBox.Show( this,
                               Sprachtools.Translate( "Soll dieser Staffeldefinitionseintrag wirklich gelöscht werden?" ),
                               Sprachtools.Translate( "Löschen?" ),
                               MessageBoxButtons.OKCancel ) == DialogResult.OK ) {
            staffeldefinitionenEintrag.Delete();
            StaffeldefinitionenLaden();
            Speichern();
         }
      }

      /// <summary>
      /// Disposes the designer component container only when disposing is true and the container
      /// exists, then lets the base form dispose the rest.
      /// </summary>
      protected override void Dispose( bool disposing ) {
         if ( disposing && ( components != null ) ) {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      /// <summary>
      /// Builds the layout. The seven columns of lvStaffeldefinitionen are added in the order the
      /// constructor's header loop and SpaltenGeschützt's seven slots rely on. The three entry
      /// events of that list are wired here to the add, edit and delete handlers.
      /// </summary>
      [System.Diagnostics.DebuggerStepThrough()]
      private void InitializeComponent() {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StaffeldefinitionenFormular));
         this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
         this.tabPage1 = new System.Windows.Forms.TabPage();
         this.grpEinträgeliste = new WindowsControlLibrary.FocusableGroupBox();
         this.lvStaffeldefinitionen = new WindowsControlLibrary.SpecialControls.EditableListView();
         this.chAbMenge = new System.Windows.Forms.ColumnHeader();
         this.chPL1 = new System.Windows.Forms.ColumnHeader();
         this.chPL2 = new System.Windows.Forms.ColumnHeader();
         this.chPL3 = new System.Windows.Forms.ColumnHeader();
         this.chPL4 = new System.Windows.Forms.ColumnHeader();
         this.chPL5 = new System.Windows.Forms.ColumnHeader();
         this.chPL6 = new System.Windows.Forms.ColumnHeader();
         this.focusableGroupBox1 = new WindowsControlLibrary.FocusableGroupBox();
         this.kategorienListenAnzeige1 = new WindowsControlLibrary.KategorienControls.KategorienListenAnzeige();
         this.AllgemeinGroupBox = new WindowsControlLibrary.FocusableGroupBox();
         this.tbCode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
         this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
         this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
         this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
         this.staffeldefinitionenSuchPanel = new ArtikelModul.Staffeldefinitionen.StaffeldefinitionenSuchPanel();
         this.tcFormular.SuspendLayout();
         this.tabPage1.SuspendLayout();
         this.grpEinträgeliste.SuspendLayout();
         this.focusableGroupBox1.SuspendLayout();
         this.AllgemeinGroupBox.SuspendLayout();
         this.SuspendLayout();
         // 
         // buAbbrechen
         // 
         this.buAbbrechen.Location = new System.Drawing.Point(280, 496);
         this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
         this.buAbbrechen.TabIndex = 3;
         this.buAbbrechen.TabStop = false;
         // 
         // imageList
         // 
         this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
         this.imageList.Images.SetKeyName(0, "");
         this.imageList.Images.SetKeyName(1, "");
         this.imageList.Images.SetKeyName(2, "");
         this.imageList.Images.SetKeyName(3, "");
         this.imageList.Images.SetKeyName(4, "");
         this.imageList.Images.SetKeyName(5, "");
         this.imageList.Images.SetKeyName(6, "");
         this.imageList.Images.SetKeyName(7, "");
         this.imageList.Images.SetKeyName(8, "");
         this.imageList.Images.SetKeyName(9, "");
         this.imageList.Images.SetKeyName(10, "");
         this.imageList.Images.SetKeyName(11, "");
         this.imageList.Images.SetKeyName(12, "");
         this.imageList.Images.SetKeyName(13, "");
         this.imageList.Images.SetKeyName(14, "");
         this.imageList.Images.SetKeyName(15, "");
         this.imageList.Images.SetKeyName(16, "");
         this.imageList.Images.SetKeyName(17, "");
         this.imageList.Images.SetKeyName(18, "");
         this.imageList.Images.SetKeyName(19, "");
         this.imageList.Images.SetKeyName(20, "");
         // 
         // buErweitern
         // 
         this.buErweitern.Location = new System.Drawing.Point(368, 496);
         this.buErweitern.Size = new System.Drawing.Size(32, 24);
         this.buErweitern.TabIndex = 4;
         this.buErweitern.TabStop = false;
         // 
         // buOK
         // 
         this.buOK.Location = new System.Drawing.Point(192, 496);
         this.buOK.Size = new System.Drawing.Size(80, 24);
         this.buOK.TabIndex = 2;
         this.buOK.TabStop = false;
         // 
         // tcFormular
         // 
         this.tcFormular.ControlGuid = new System.Guid("9f89152b-1cec-44a2-bc11-c38ae749a2e5");
         this.tcFormular.Controls.Add(this.tabPage1);
         this.tcFormular.Location = new System.Drawing.Point(408, 52);
         this.tcFormular.Name = "tcFormular";
         this.tcFormular.SelectedIndex = 0;
         this.tcFormular.Size = new System.Drawing.Size(560, 476);
         this.tcFormular.TabIndex = 5;
         this.tcFormular.TabStop = false;
         // 
         // tabPage1
         // 
         this.tabPage1.Controls.Add(this.grpEinträgeliste);
         this.tabPage1.Controls.Add(this.focusableGroupBox1);
         this.tabPage1.Controls.Add(this.AllgemeinGroupBox);
         this.tabPage1.Location = new System.Drawing.Point(4, 24);
         this.tabPage1.Name = "tabPage1";
         this.tabPage1.Size = new System.Drawing.Size(552, 448);
         this.tabPage1.TabIndex = 0;
         this.tabPage1.Text = "Staffeldefinition";
         // 
         // grpEinträgeliste
         // 
         this.grpEinträgeliste.Controls.Add(this.lvStaffeldefinitionen);
         this.grpEinträgeliste.Dock = System.Windows.Forms.DockStyle.Fill;
         this.grpEinträgeliste.ForeColor = System.Drawing.Color.Black;
         this.grpEinträgeliste.Location = new System.Drawing.Point(0, 176);
         this.grpEinträgeliste.Name = "grpEinträgeliste";
         this.grpEinträgeliste.Size = new System.Drawing.Size(552, 272);
         this.grpEinträgeliste.TabIndex = 4;
         this.grpEinträgeliste.TabStop = false;
         this.grpEinträgeliste.Text = "Staffeln";
         // 
         // lvStaffeldefinitionen
         // 
         this.lvStaffeldefinitionen.AllowColumnReorder = true;
         this.lvStaffeldefinitionen.BackColor = System.Drawing.SystemColors.Window;
         this.lvStaffeldefinitionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAbMenge,
            this.chPL1,
            this.chPL2,
            this.chPL3,
            this.chPL4,
            this.chPL5,
            this.chPL6});
         this.lvStaffeldefinitionen.Dock = System.Windows.Forms.DockStyle.Fill;
         this.lvStaffeldefinitionen.ForeColor = System.Drawing.SystemColors.ControlText;
         this.lvStaffeldefinitionen.FullRowSelect = true;
         this.lvStaffeldefinitionen.GridLines = true;
         this.lvStaffeldefinitionen.HideSelection = false;
         this.lvStaffeldefinitionen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
         this.lvStaffeldefinitionen.Location = new System.Drawing.Point(3, 17);
         this.lvStaffeldefinitionen.Name = "lvStaffeldefinitionen";
         this.lvStaffeldefinitionen.Protected = false;
         this.lvStaffeldefinitionen.Size = new System.Drawing.Size(546, 252);
         this.lvStaffeldefinitionen.SpalteAnpassen = true;
         this.lvStaffeldefinitionen.SpaltenGeschützt = new int[7];
         this.lvStaffeldefinitionen.TabIndex = 3;
         this.lvStaffeldefinitionen.UseCompatibleStateImageBehavior = false;
         this.lvStaffeldefinitionen.View = System.Windows.Forms.View.Details;
         this.lvStaffeldefinitionen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStaffeldefinitionen_ItemLöschen);
         this.lvStaffeldefinitionen.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStaffeldefinitionen_ItemBearbeiten);
         this.lvStaffeldefinitionen.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvStaffeldefinitionen_ItemHinzufügen);
         // 
         // chAbMenge
         // 
         this.chAbMenge.Text = "Ab Menge";
         this.chAbMenge.Width = 80;
         // 
         // chPL1
         // 
         this.chPL1.Text = "PL1";
         // 
         // chPL2
         // 
         this.chPL2.Text = "PL2";
         // 
         // chPL3
         // 
         this.chPL3.Text = "PL3";
         // 
         // chPL4
         // 
         this.chPL4.Text = "PL4";
         // 
         // chPL5
         // 
         this.chPL5.Text = "PL5";
         // 
         // chPL6
         // 
         this.chPL6.Text = "PL6";
         // 
         // focusableGroupBox1
         // 
         this.focusableGroupBox1.Controls.Add(this.kategorienListenAnzeige1);
         this.focusableGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
         this.focusableGroupBox1.ForeColor = System.Drawing.Color.Black;
         this.focusableGroupBox1.Location = new System.Drawing.Point(0, 96);
         this.focusableGroupBox1.Name = "focusableGroupBox1";
         this.focusableGroupBox1.Size = new System.Drawing.Size(552, 80);
         this.focusableGroupBox1.TabIndex = 5;
         this.focusableGroupBox1.TabStop = false;
         this.focusableGroupBox1.Text = "Warengruppen";
         // 
         // kategorienListenAnzeige1
         // 
         this.kategorienListenAnzeige1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.kategorienListenAnzeige1.KategorienListe = null;
         this.kategorienListenAnzeige1.Location = new System.Drawing.Point(3, 17);
         this.kategorienListenAnzeige1.Name = "kategorienListenAnzeige1";
         this.kategorienListenAnzeige1.Protected = false;
         this.kategorienListenAnzeige1.Size = new System.Drawing.Size(546, 60);
         this.kategorienListenAnzeige1.StrukturListe = null;
         this.kategorienListenAnzeige1.TabIndex = 2;
         // 
         // AllgemeinGroupBox
         // 
         this.AllgemeinGroupBox.Activated = true;
         this.AllgemeinGroupBox.Controls.Add(this.tbCode);
         this.AllgemeinGroupBox.Controls.Add(this.tbBezeichnung);
         this.AllgemeinGroupBox.Controls.Add(this.label2);
         this.AllgemeinGroupBox.Controls.Add(this.label1);
         this.AllgemeinGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
         this.AllgemeinGroupBox.ForeColor = System.Drawing.Color.Blue;
         this.AllgemeinGroupBox.Location = new System.Drawing.Point(0, 0);
         this.AllgemeinGroupBox.Name = "AllgemeinGroupBox";
         this.AllgemeinGroupBox.Size = new System.Drawing.Size(552, 96);
         this.AllgemeinGroupBox.TabIndex = 1;
         this.AllgemeinGroupBox.TabStop = false;
         this.AllgemeinGroupBox.Text = "Allgemein";
         this.AllgemeinGroupBox.Enter += new System.EventHandler(this.Staffeldefinition_ÜbersetzungFocuseEnter);
         this.AllgemeinGroupBox.Leave += new System.EventHandler(this.Staffeldefinition_ÜbersetzungFocuseLeave);
         // 
         // tbCode
         // 
         this.tbCode.BackColor = System.Drawing.SystemColors.Window;
         this.tbCode.ForeColor = System.Drawing.SystemColors.ControlText;
         this.tbCode.Location = new System.Drawing.Point(104, 26);
         this.tbCode.MaxLength = 100;
         this.tbCode.Name = "tbCode";
         this.tbCode.Size = new System.Drawing.Size(120, 21);
         this.tbCode.TabIndex = 0;
         this.tbCode.TabStop = false;
         // 
         // tbBezeichnung
         // 
         this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
         this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
         this.tbBezeichnung.Location = new System.Drawing.Point(104, 56);
         this.tbBezeichnung.MaxLength = 100;
         this.tbBezeichnung.Name = "tbBezeichnung";
         this.tbBezeichnung.Size = new System.Drawing.Size(432, 21);
         this.tbBezeichnung.TabIndex = 2;
         this.tbBezeichnung.TabStop = false;
         // 
         // label2
         // 
         this.label2.Location = new System.Drawing.Point(12, 56);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(88, 21);
         this.label2.TabIndex = 1;
         this.label2.Text = "Bezeichnung";
         this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // label1
         // 
         this.label1.Location = new System.Drawing.Point(12, 26);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(88, 21);
         this.label1.TabIndex = 0;
         this.label1.Text = "Nummer";
         this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // staffeldefinitionenSuchPanel
         // 
         this.staffeldefinitionenSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)));
         this.staffeldefinitionenSuchPanel.AutomatischeSuche = true;
         this.staffeldefinitionenSuchPanel.DisplayMax = 5000;
         this.staffeldefinitionenSuchPanel.Location = new System.Drawing.Point(0, 52);
         this.staffeldefinitionenSuchPanel.Name = "staffeldefinitionenSuchPanel";
         this.staffeldefinitionenSuchPanel.ProtectedSperre = true;
         this.staffeldefinitionenSuchPanel.Size = new System.Drawing.Size(400, 436);
         this.staffeldefinitionenSuchPanel.SucheBeimStart = true;
         this.staffeldefinitionenSuchPanel.TabIndex = 1;
         // 
         // StaffeldefinitionenFormular
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
         this.ClientSize = new System.Drawing.Size(969, 525);
         this.Controls.Add(this.staffeldefinitionenSuchPanel);
         this.Controls.Add(this.tcFormular);
         this.Name = "StaffeldefinitionenFormular";
         this.Text = "Staffeldefinitionen";
         this.Controls.SetChildIndex(this.tcFormular, 0);
         this.Controls.SetChildIndex(this.staffeldefinitionenSuchPanel, 0);
         this.Controls.SetChildIndex(this.buErweitern, 0);
         this.Controls.SetChildIndex(this.buOK, 0);
         this.Controls.SetChildIndex(this.buAbbrechen, 0);
         this.tcFormular.ResumeLayout(false);
         this.tabPage1.ResumeLayout(false);
         this.grpEinträgeliste.ResumeLayout(false);
         this.focusableGroupBox1.ResumeLayout(false);
         this.AllgemeinGroupBox.ResumeLayout(false);
         this.AllgemeinGroupBox.PerformLayout();
         this.ResumeLayout(false);

      }
   }
}
