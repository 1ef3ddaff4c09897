/*
 * Shows a category tree in the search panel and, for the selected category, lists the ledger
 * accounts assigned to it. Selecting a tree node sets aktPosition, and MaskenLaden then refreshes
 * the buttons and reloads the account list from the database. In edit mode, adding an account sets
 * its KategorieID to the current category and removing one sets it to 0, each saved at once.
 * Opened with suche true, the details tab is hidden so the form serves as a lookup that returns
 * AusgewähltePosition.
 */
using System;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using CallaTia;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.KategorienControls;


namespace FiBuModul {
  #region KategorienFormular

  public class KategorienFormular : WindowsControlLibrary.ZephirBaseForm {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TabPage tabKonten;
    private System.Windows.Forms.ColumnHeader chNummer;
    private System.Windows.Forms.ColumnHeader chBezeichnung;
    private WindowsControlLibrary.FocusableGroupBox fgbKonten;
    private WindowsControlLibrary.SpecialControls.EditableListView lvKonten;

    private KategorienSuchPanel ucSuchPanel;
    private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
    /// <summary>
    /// Currently selected category; null when no node, or a node whose Tag is 0, is selected. It is
    /// the target of every add and remove.
    /// </summary>
    private FiBuModul.Base.KontenKategorie aktPosition;


    //---------------------------------------------------------------------------
    //---------------------------------------------------------------------------
    #region Konstruktoren

    protected override void Dispose(bool disposing) {
      if (disposing && (this.components != null)) {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    // Wird für den Designer benötigt
    #region Vom Designer generierte Methode - Der Inhalt der Methode kann nicht mit dem Code-Editor geändert werden 
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KategorienFormular));
      this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
      this.tabKonten = new System.Windows.Forms.TabPage();
      this.fgbKonten = new WindowsControlLibrary.FocusableGroupBox();
      this.lvKonten = new WindowsControlLibrary.SpecialControls.EditableListView();
      this.chNummer = new System.Windows.Forms.ColumnHeader();
      this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
      this.ucSuchPanel = new KategorienSuchPanel();
      this.tcFormular.SuspendLayout();
      this.tabKonten.SuspendLayout();
      this.fgbKonten.SuspendLayout();
      this.SuspendLayout();
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(128, 488);
      this.buAbbrechen.Size = new System.Drawing.Size(88, 24);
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
      // toolBar
      // 
      this.toolBar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.toolBar.Dock = System.Windows.Forms.DockStyle.None;
      this.toolBar.Size = new System.Drawing.Size(776, 50);
      this.toolBar.TabIndex = 2;
      // 
      // buErweitern
      // 
      this.buErweitern.Location = new System.Drawing.Point(232, 488);
      this.buErweitern.Size = new System.Drawing.Size(32, 24);
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(72, 488);
      this.buOK.Size = new System.Drawing.Size(40, 24);
      // 
      // tcFormular
      // 
      this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.tcFormular.ControlGuid = new System.Guid("4cc0a50a-9e22-4595-9067-02a464e6c751");
      this.tcFormular.Controls.Add(this.tabKonten);
      this.tcFormular.Location = new System.Drawing.Point(400, 56);
      this.tcFormular.Name = "tcFormular";
      this.tcFormular.SelectedIndex = 0;
      this.tcFormular.Size = new System.Drawing.Size(370, 520);
      this.tcFormular.TabIndex = 1;
      // 
      // tabKonten
      // 
      this.tabKonten.Controls.Add(this.fgbKonten);
      this.tabKonten.Location = new System.Drawing.Point(4, 24);
      this.tabKonten.Name = "tabKonten";
      this.tabKonten.Size = new System.Drawing.Size(362, 492);
      this.tabKonten.TabIndex = 1;
      this.tabKonten.Text = "Konten";
      this.tabKonten.Visible = false;
      // 
      // fgbKonten
      // 
      this.fgbKonten.Controls.Add(this.lvKonten);
      this.fgbKonten.Dock = System.Windows.Forms.DockStyle.Fill;
      this.fgbKonten.ForeColor = System.Drawing.Color.Black;
      this.fgbKonten.Location = new System.Drawing.Point(0, 0);
      this.fgbKonten.Name = "fgbKonten";
      this.fgbKonten.Size = new System.Drawing.Size(362, 492);
      this.fgbKonten.TabIndex = 0;
      this.fgbKonten.TabStop = false;
      // 
      // lvKonten
      // 
      this.lvKonten.AllowColumnReorder = true;
      this.lvKonten.BackColor = System.Drawing.SystemColors.Window;
      this.lvKonten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung});
      this.lvKonten.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvKonten.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvKonten.FullRowSelect = true;
      this.lvKonten.GridLines = true;
      this.lvKonten.HideSelection = false;
      this.lvKonten.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
      this.lvKonten.Location = new System.Drawing.Point(3, 17);
      this.lvKonten.Name = "lvKonten";
      this.lvKonten.Protected = false;
      this.lvKonten.Size = new System.Drawing.Size(356, 472);
      this.lvKonten.TabIndex = 0;
      this.lvKonten.UseCompatibleStateImageBehavior = false;
      this.lvKonten.View = System.Windows.Forms.View.Details;
      this.lvKonten.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKonten_ItemLöschen);
      this.lvKonten.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvKonten_ItemHinzufügen);
      this.lvKonten.SelectedIndexChanged += new System.EventHandler(this.lvKonten_SelectedIndexChanged);
      // 
      // chNummer
      // 
      this.chNummer.Text = "Nummer";
      this.chNummer.Width = 61;
      // 
      // chBezeichnung
      // 
      this.chBezeichnung.Text = "Bezeichnung";
      this.chBezeichnung.Width = 280;
      // 
      // ucSuchPanel
      // 
      this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.ucSuchPanel.AutomatischeSuche = true;
      this.ucSuchPanel.Location = new System.Drawing.Point(0, 56);
      this.ucSuchPanel.Name = "ucSuchPanel";
      this.ucSuchPanel.ProtectedSperre = true;
      this.ucSuchPanel.Size = new System.Drawing.Size(392, 520);
      this.ucSuchPanel.SucheBeimStart = true;
      this.ucSuchPanel.TabIndex = 0;
      // 
      // KategorienFormular
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(776, 613);
      this.Controls.Add(this.ucSuchPanel);
      this.Controls.Add(this.tcFormular);
      this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.Name = "KategorienFormular";
      this.Text = "Kontenkategorien";
      this.Controls.SetChildIndex(this.buErweitern, 0);
      this.Controls.SetChildIndex(this.buOK, 0);
      this.Controls.SetChildIndex(this.buAbbrechen, 0);
      this.Controls.SetChildIndex(this.toolBar, 0);
      this.Controls.SetChildIndex(this.tcFormular, 0);
      this.Controls.SetChildIndex(this.ucSuchPanel, 0);
      this.tcFormular.ResumeLayout(false);
      this.tabKonten.ResumeLayout(false);
      this.fgbKonten.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    public KategorienFormular(Benutzerverwaltung.User user) : this(user,false) {
    }
    
    
    /// <summary>
    /// InitializeComponent must run first because InitZephirBaseClass receives ucSuchPanel and
    /// tcFormular, which exist only after it.
    /// </summary>
    public KategorienFormular(Benutzerverwaltung.User user, bool suche) : base(user, LizenzTyp.FiBu, "20") {
      this.user = user;
      this.dbConn = user.Datenbankverbindung;

      //
      // Erforderlich für die Windows Form-Designerunterstützung
      //
      InitializeComponent();
      
      InitZephirBaseClass(ucSuchPanel, tcFormular, suche);
      
      if (suche) {
        //Suchformular
        tcFormular.Visible = false;
        buBearbeiten.Visible = false;
        buLöschen.Visible = false;
      } else {
        //wird als Formular geöffnet
        this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      }

      // Save, discard, copy and print buttons are removed because each account change is saved
      // immediately when it is made.
      toolBar.Buttons.Remove(buSpeichern);
      toolBar.Buttons.Remove(buVerwerfen);
      toolBar.Buttons.Remove(buKopieren);
      toolBar.Buttons.Remove(buDrucken);

      buErweitern.Visible = false;
      ucSuchPanel.SucheBeginnen();

      // Tree selection is the only place aktPosition is set, so these handlers drive all loading.
      ucSuchPanel.TreeViewKategorie.AfterSelect += new TreeViewEventHandler(KategorienTreeView_AfterSelect);
      ucSuchPanel.TreeViewKategorie.DoubleClick += new EventHandler(KategorienTreeView_DoubleClick);

      ChangedHandlerInstallieren(tcFormular);

      Editiermodus(false);
    }
    #endregion


    #region Properties

    /// <summary>
    /// The form has no record of its own; changes are saved per account instead.
    /// </summary>
    protected override IDatensatz Datensatz {
      get { return null; }
    }

    /// <summary>
    /// Read by callers in lookup mode after the form closes with DialogResult.OK.
    /// </summary>
    public KontenKategorie AusgewähltePosition {
      get { return aktPosition; }
    }

    #endregion
    

    #region Methoden

    /// <summary>
    /// With no category only the tab is cleared; otherwise buttons and the list are refreshed from
    /// aktPosition.
    /// </summary>
    protected override void MaskenLaden() {
      if (aktPosition == null) {
        LeereMaskeLaden(tcFormular);
      } else {
        UpdateButtons();
        UpdateKontenListView();
      }
    }


    /// <summary>
    /// buNeu and buLöschen start disabled. Bearbeiten needs a category and no edit mode. In edit
    /// mode with a selected row whose Tag is 42, Löschen is enabled and Bearbeiten disabled.
    /// </summary>
    protected override void UpdateButtons() {
      buNeu.Enabled = false;
      buBearbeiten.Enabled = (aktPosition != null);
      buLöschen.Enabled = false;

      if (aktPosition != null) {
        buBearbeiten.Enabled = (editiermodus == false);

        if (editiermodus && (lvKonten.SelectedItems.Count > 0)) {
          buLöschen.Enabled = (lvKonten.SelectedItems[0].Tag != null);
          buBearbeiten.Enabled = false;
        }
      }
    }


    /// <summary>
    /// Proceeds only when buNeu is enabled, a row is selected and edit mode is on.
    /// </summary>
    protected override void Neu() {
      if (buNeu.Enabled == false) return;
      try {
        if (lvKonten.SelectedItems.Count > 0 && editiermodus) KontoHinzufügen();
      } catch (ApplicationException appEx) {
        ZephirEvents.Notification(appEx);
      }
    }


    protected override void Bearbeiten() {
      if (aktPosition == null) return;
      // When Extended is false, the form confirms the selected category and closes. Otherwise it
      // only switches to edit mode.
      if (Extended == false) {
        this.DialogResult = DialogResult.OK;
        Close();
      } else {
        Editiermodus(true);
      }
    }


    protected override void Löschen() {
      if (buLöschen.Enabled == false) return;
      if (aktPosition == null) return;
      try {
        if (lvKonten.SelectedItems.Count > 0) KontoEntfernen();
      } catch (Exception ex) {
        ZephirEvents.Notification(ex);
      }
    }


    protected override bool Speichern() {
      return(true);
    }


    protected override void Verwerfen() {
    }

    
    protected override void Drucken() {
      MessageBox.Show(Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden.\nBitte wenden Sie sich an Ihren Fachhändler."), Sprachtools.Translate("Hilfe"), MessageBoxButtons.OK);
    }


    protected override void Kopieren() {
    }
    
    
    public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView {
      get { return null; }
    }


    /// <summary>
    /// Loads accounts of the current chart of accounts and category, ordered by number. Only
    /// ApplicationException is caught, so other errors reach the caller.
    /// </summary>
    private void UpdateKontenListView() {
      ListViewItem lvi;
      ZephirDataTable dtbl;
      string cmd;
      try {
        lvKonten.Empty();
        cmd = "select sachkontoid, nummer, abezeichnung from sachkonto where SKRNummer = " + FiBuParameter.GetFibuParameter().SKR.ID 
             + " and KategorieID =" + aktPosition.ID + " order by nummer";
        dtbl = new ZephirDataTable(user.Datenbankverbindung,cmd);
        dtbl.First();
        
        while (!dtbl.EOF) {
          // Sizing the array to the column count creates a subitem for every column, so indexing
          // by chNummer.Index and chBezeichnung.Index is valid.
          lvi = new ListViewItem(new string[lvKonten.Columns.Count]);
          // The account id in Tag is what UpdateButtons checks and KontoEntfernen reads back.
          lvi.Tag = dtbl.GetInt32("sachkontoID");
          lvKonten.Items.Add(lvi);
          
          lvi.SubItems[chNummer.Index].Text = dtbl.GetString("nummer");
          lvi.SubItems[chBezeichnung.Index].Text = dtbl.GetString("aBezeichnung");
          
          dtbl.Next();
        }
      } catch (ApplicationException appEx) {
        ZephirEvents.Notification(appEx);
      }
    }


    /// <summary>
    /// Opens the account picker and assigns the chosen account to aktPosition. MaskenLaden then
    /// reloads the list even if the dialog was cancelled.
    /// </summary>
    private void KontoHinzufügen() {
      string txt;
      SachKonto aktSachKonto = null;

      try {
        using (SachKontoFormular sk = new SachKontoFormular(Benutzerverwaltung.User.Current,true, "")) {
        
        if (sk.ShowDialog() == DialogResult.OK) {
          aktSachKonto = sk.AusgewähltesSachKonto;
          // Save needs the account in edit mode.
          aktSachKonto.TryQueryEditmode();
          // A KategorieID above 0 means the account already belongs to a category. For example, an
          // account in category 5 added to category 7 triggers the prompt, and answering No leaves
          // it in 5.
          if (aktSachKonto.KategorieID > 0 && aktSachKonto.KategorieID != aktPosition.ID) {
            txt = "Das Konto ist bereits der Kategorie \"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?";
            if (MessageBox.Show(Sprachtools.Translate(txt,KontenKategorie.GetByID(aktSachKonto.KategorieID).VollBezeichnung), Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.YesNo) == DialogResult.Yes) {
              aktSachKonto.KategorieID = aktPosition.ID;
              aktSachKonto.Save();
            }
          } else {
            aktSachKonto.KategorieID = aktPosition.ID;
            aktSachKonto.Save();
          }
        }
        }
        MaskenLaden();
      }
      catch (Exception ex) {
        ZephirEvents.Notification(ex);
      }
      finally {
        // Edit mode is released whether saving succeeded or failed; after a cancelled dialog
        // aktSachKonto stays null and nothing is released.
        if (aktSachKonto != null) aktSachKonto.LeaveEditmode();
      }
    }


    /// <summary>
    /// Removing sets the account's KategorieID to 0, the unassigned value checked in
    /// KontoHinzufügen, then deletes the row by account id without reloading the list. The Tag cast
    /// requires a selected row with an id.
    /// </summary>
    private void KontoEntfernen() {
      DialogResult dResult = MessageBox.Show(Sprachtools.Translate("Möchten Sie dieses Konto wirklich aus der Kontenkategorie löschen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo);

      SachKonto aktSachKonto = null;
      try {
        if (dResult == DialogResult.Yes) {
          aktSachKonto = new SachKonto((int)lvKonten.SelectedItems[0].Tag);
          aktSachKonto.TryQueryEditmode();
          aktSachKonto.KategorieID = 0;
          aktSachKonto.Save();
          lvKonten.DeleteItem(aktSachKonto.ID);
        }

        // Runs even after No, so the buttons match the current selection.
        UpdateButtons();
      }
      catch (Exception ex) {
        ZephirEvents.Notification(ex);
      }
      finally {
        if (aktSachKonto != null) aktSachKonto.LeaveEditmode();
      }
    }
    #endregion


    //---------------------------------------------------------------------------
    //---------------------------------------------------------------------------
    #region Events

    private void KategorienTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
      // Speicherabfrage decides whether the new node is taken. If it returns false, aktPosition
      // and edit mode stay unchanged, but MaskenLaden still runs.
      if (Speicherabfrage()) {
        // A Tag of 0 is treated like no selection and clears the category.
        if (ucSuchPanel.AktiveTreeView.SelectedNode == null || (int)ucSuchPanel.AktiveTreeView.SelectedNode.Tag == 0) {
          aktPosition = null;
        } else {
          aktPosition = KontenKategorie.GetByID((int)ucSuchPanel.AktiveTreeView.SelectedNode.Tag);
        }
        Editiermodus(false);
      }
      MaskenLaden();
    }
    
    
    private void KategorienTreeView_DoubleClick(object sender, System.EventArgs e) {
      Bearbeiten();
    }
    #endregion

        private void lvKonten_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e) {
            // Ignored only when the form is not in edit mode and the user also lacks edit
            // permission; either one is enough to proceed.
            if (!editiermodus && !PermSet.Edit) return;
            KontoHinzufügen();
        }

        private void lvKonten_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e) {
            if (!editiermodus && !PermSet.Edit) return;
            KontoEntfernen();
        }

        private void lvKonten_SelectedIndexChanged(object sender, System.EventArgs e) {
            UpdateButtons();
        }

  }
  #endregion
}
