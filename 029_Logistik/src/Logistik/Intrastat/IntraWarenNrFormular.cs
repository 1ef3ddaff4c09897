/*
 * A Windows Forms editor for Intrastat goods numbers: the search panel's list on the left selects
 * a record, and the single tab page shows and edits its number, description, special unit and
 * weight flag. The current record lives in aktIntraWarenNr and its list row in aktListViewItem.
 * Selection changes, Neu, Verwerfen and Löschen replace or clear them, then reset the tab loader
 * so MaskenLaden refills the page from the record. Speichern copies the controls back into the
 * record, saves it and refreshes its row. In search mode an extra toolbar button closes the form
 * with DialogResult.OK, and GewählteNummer then returns the chosen record.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using CallaTia;


namespace Logistik.Intrastat
{
  public class IntraWarenNrFormular : ZephirBaseForm2
  {
    private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
    private System.Windows.Forms.TabPage tabpageNummern;
    private IntraWarenNrSuchPanel intraWarenNrSuchPanel2;
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.GroupBox gbStammdaten;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbWarenNr;
    private WindowsControlLibrary.SpecialControls.EditableComboBox cobBesMasseinheit;
    private WindowsControlLibrary.BaseControls.ZephirLabel laWarenNr;
    private WindowsControlLibrary.BaseControls.ZephirLabel laBesMasseinheit;
    private System.Windows.Forms.GroupBox gbBeschreibung;
    private WindowsControlLibrary.BaseControls.ZephirTextBox tbBeschreibung;
    private WindowsControlLibrary.BaseControls.ZephirCheckBox cbGewicht;
    private ToolStripButton tsÜbernehmen;
    /// <summary>
    /// Current record, or null when nothing is selected; the Datensatz override exposes it to the
    /// base form, and most button states in UpdateButtons depend on it.
    /// </summary>
    private IntraWarenNr aktIntraWarenNr;
    private ListViewItem aktListViewItem;
    /// <summary>
    /// True from Neu until a successful Speichern or a Verwerfen; while set, SelectedIndexChanged
    /// returns at once, so inserting the new list row does not load another record over the one
    /// being created.
    /// </summary>
    private bool inserting;
    /// <summary>
    /// Loads the tab page on demand through InitIntraWarennummer;
    /// AlleTabpagesAufUngeladenZurücksetzen marks it unloaded, so the next TabPageLaden refills the
    /// controls.
    /// </summary>
    private TabPageLadeToolkit tabLoader = new TabPageLadeToolkit();
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Opens the form for plain editing: search mode off and no preselected number.
    /// </summary>
    public IntraWarenNrFormular(User User)
      : this(User, false, "")
    {
    }

    public IntraWarenNrFormular(User User, bool Suche, string Nummer)
      : base(LizenzTyp.StatistikModul2, "04")
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // Only in search mode is tsÜbernehmen put on the toolbar, at position 6; otherwise the
      // button still exists from InitializeComponent, so UpdateButtons keeps toggling it while it
      // is not shown.
      if (Suche)
      {
        toolStripBase.Items.Insert(6, tsÜbernehmen);
      }

      this.user = User;

      Editiermodus(false);

      // Init der TabPages mit On Demand Ladung
      tabLoader.Add(tabpageNummern, new System.Windows.Forms.MethodInvoker(this.InitIntraWarennummer));

      // Änderungsüberwachung installieren
      base.ChangedHandlerInstallieren(this.tabControl1);

      intraWarenNrSuchPanel2.User = User.Current;
      intraWarenNrSuchPanel2.VorauswahlSetzen(Nummer);
      this.intraWarenNrSuchPanel2.WarenNrListView.SelectedIndexChanged += new System.EventHandler(this.WarenNrListView_SelectedIndexChanged);
      this.intraWarenNrSuchPanel2.WarenNrListView.ItemActivate += new System.EventHandler(this.WarenNrListView_ItemActivate);
      this.intraWarenNrSuchPanel2.WarenNrListView.KeyDown += new KeyEventHandler(this.WarenNrListView_KeyDown);

      // Auswahl Menüeinträge laden
      this.cobBesMasseinheit.SetContent("BesondereMaßeinheiten", this.dbConn, "IntrastatMasseinheit",
        "IntrastatMasseinheitId", "aBez");
      // Die Auswahl "" (nichts zutreffend) hinzufügen
      this.cobBesMasseinheit.Items.Add("");

      // der Basisklasse sagen, wer unser Searchpanel und das TabControl ist:
      InitZephirBaseClass(intraWarenNrSuchPanel2, tabControl1, Suche);
    }

    /// <summary>
    /// Property Datensatz der erbenden Klassen
    /// </summary>
    protected override IDatensatz Datensatz
    {
      get
      {
        return this.aktIntraWarenNr;
      }
    }

    public ListViewItem AktListViewItem
    {
      get { return this.aktListViewItem; }
      set
      {
        this.aktListViewItem = value;
      }
    }

    /// <summary>
    ///   gibt die angezeigte Warennummer zurück.
    /// </summary>
    public IntraWarenNr GewählteNummer
    {
      get { return this.aktIntraWarenNr; }
    }

    #region Basis-Overrides

    /// <summary>
    /// Editiermodus aktivieren, Button "Übernehmen" aktivieren falls Form im Such-Modus
    /// </summary>
    protected override void Bearbeiten()
    {
      // Acts only when a record is selected and the form is not already editing, so a repeated
      // double-click or key press does nothing.
      if (this.aktIntraWarenNr != null && this.editiermodus == false)
      {
        try
        {
          // If QueryEditmode returns true the page is reloaded first; either way, reaching the
          // next line without an ApplicationException means editing is allowed.
          if (this.aktIntraWarenNr.QueryEditmode())
          {
            this.MaskenLaden();
          }
          // wenn wir hier stehen, war QueryEditmode OK, also editieren
          Editiermodus(true);
          this.UpdateButtons();
          this.tsBearbeiten.Enabled = false;
          this.ActiveControl = this.tbWarenNr;
          this.tbWarenNr.Focus();
        }
        catch (System.ApplicationException ex)
        {
          // On refusal the exception is shown to the user and the form stays out of edit mode.
          WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
          return;
        }
      }
    }

    /// <summary>
    /// Runs through the tab loader when the page is first shown. It needs a current record, which
    /// MaskenLaden checks before calling it; the page also becomes visible when the empty form opens.
    /// </summary>
    private void InitIntraWarennummer()
    {
      if (this.aktIntraWarenNr == null)
        return;
      this.tbWarenNr.Text = this.aktIntraWarenNr.IntraWarenNummer;
      this.tbBeschreibung.Text = this.aktIntraWarenNr.IntraWarenNrBeschreibung;
      this.cobBesMasseinheit.Text = this.aktIntraWarenNr.BesondereMaßeinheit;
      if (this.aktIntraWarenNr.GewichtAngeben)
      {
        this.cbGewicht.Checked = true;
      }
      else
      {
        this.cbGewicht.Checked = false;
      }
    }

    /// <summary>
    /// Returns the form to its "nothing selected" state: no record, no editing, empty controls,
    /// buttons disabled, and the tab page marked unloaded so a later selection reloads it.
    /// </summary>
    private void KeineMeldungGewaehlt()
    {
      this.aktIntraWarenNr = null;
      this.editiermodus = false;
      this.BearbeitenVerlassen(true);
      this.LeereMaskeLaden(this);
      this.UpdateButtons();
      this.tabLoader.AlleTabpagesAufUngeladenZurücksetzen();
    }

    /// <summary>
    /// Aktuelle Warennummer löschen
    /// </summary>
    protected override void Löschen()
    {
      // Button2 makes "No" the default, so pressing Enter does not delete.
      if (MessageBox.Show(this, Sprachtools.Translate("Diese WarenNummer wirklich löschen?"), Sprachtools.S_Achtung,
        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
      {
        try
        {
          // After Delete the list is reloaded, because the deleted record's row would otherwise
          // remain with its old ID in the Tag.
          this.aktIntraWarenNr.Delete();
          // da jetzt die ID nicht stimmt, nochmal laden:
          this.intraWarenNrSuchPanel2.Laden();
          this.BearbeitenVerlassen(true);
          this.KeineMeldungGewaehlt();
        }
        catch (System.ApplicationException ex)
        {
          // Dem Benutzer mitteilen, dass die Löschung aus irgend einem Grunde nicht 
          // funktioniert hat.
          WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
        }
      }
      // Runs whether or not the user confirmed or the delete failed, so the buttons always match
      // the current record.
      UpdateButtons();
    }

    protected override void MaskenLaden()
    {
      if (this.aktIntraWarenNr != null)
      {
        // Callers reset the tab loader first when the record changed, so this reruns
        // InitIntraWarennummer for the new record.
        this.tabLoader.TabPageLaden(this.tabpageNummern);
      }
    }

    /// <summary>
    /// Es soll ein neuer Eintrag angelegt werden.
    /// </summary>
    protected override void Neu()
    {
      // Speicherabfrage must return true before a new record replaces the current one; a second
      // Neu while inserting is ignored.
      if (this.inserting == false && Speicherabfrage())
      {
        if (this.tsNeu.Enabled)
        {
          this.inserting = true;
          Editiermodus(true);
          this.aktIntraWarenNr = new IntraWarenNr();
          // A row is added for the unsaved record using its ID; column 1 shows "Neuer Eintrag"
          // until Speichern fills the row from the saved record.
          this.AktListViewItem = this.intraWarenNrSuchPanel2.WarenNrListView.InsertNewItem(this.aktIntraWarenNr.ID);
          this.AktListViewItem.SubItems[1].Text = Sprachtools.Translate("Neuer Eintrag");
        }
        UpdateButtons();
        // New entries default to "Gewicht angeben" checked.
        this.cbGewicht.CheckState = CheckState.Checked;
        this.tbWarenNr.Focus();
      }
    }

    /// <summary>
    /// Daten speichern
    /// </summary>
    protected override bool Speichern()
    {
      // Without a current record nothing is saved; otherwise the controls must validate.
      if (this.aktIntraWarenNr == null || this.ValidateAllControls(this.tabControl1) == false)
      {
        return false;
      }
      // Number and description are both required; each failed check shows a warning, focuses the
      // offending box and returns false without touching the record.
      if (this.tbWarenNr.Text == "")
      {
        MessageBox.Show(
          this,
          Sprachtools.Translate("Geben Sie bitte eine Warennummer ein."),
          Sprachtools.Translate(" Fehler"),
          MessageBoxButtons.OK,
          MessageBoxIcon.Warning);
        this.tbWarenNr.Focus();
        return false;
      }
      if (this.tbBeschreibung.Text == "")
      {
        MessageBox.Show(
          this,
          Sprachtools.Translate("Geben Sie bitte eine Beschreibung ein."),
          Sprachtools.Translate(" Fehler"),
          MessageBoxButtons.OK,
          MessageBoxIcon.Warning);
        this.tbBeschreibung.Focus();
        return false;
      }

      try
      {
        // Daten aus den Feldern in die Objekteigenschaften schreiben
        this.aktIntraWarenNr.IntraWarenNummer = this.tbWarenNr.Text;
        this.aktIntraWarenNr.IntraWarenNrBeschreibung = this.tbBeschreibung.Text;
        this.aktIntraWarenNr.GewichtAngeben = this.cbGewicht.Checked;
        this.aktIntraWarenNr.BesondereMaßeinheit = this.cobBesMasseinheit.Text;

        // Objekt speichern
        this.aktIntraWarenNr.Save();

        // ID in der SuchListView setzen
        this.AktListViewItem.Tag = this.aktIntraWarenNr.ID;
        // ...und die einzelnen Felder aktualisieren
        this.intraWarenNrSuchPanel2.UpdateListViewItem(AktListViewItem, this.aktIntraWarenNr);

        // Cleared only after a successful save; if Save throws, the form stays in insert mode and
        // selection changes keep being ignored.
        this.inserting = false;
      }
      catch
      {
        // Dem Benutzer mitteilen, dass die Speicherung aus irgend einem Grunde nicht
        // funktioniert hat.
        // In diesem Falle nicht, der Benutzer hat dies anderweitig mitbekommen.
        return false;
      }
      return true;
    }

        /// <summary>
        /// Three states: no record → everything disabled except nothing; clean record → Bearbeiten,
        /// Löschen and Übernehmen on; new or modified record → Speichern and Verwerfen on,
        /// Bearbeiten and Übernehmen off.
        /// </summary>
        protected override void UpdateButtons()
        {
            this.tsBearbeiten.Enabled = true;
            if (this.aktIntraWarenNr != null)
            {
                this.tsLöschen.Enabled = true;
                if (this.aktIntraWarenNr.IsNew || this.aktIntraWarenNr.Modified)
                {
                    this.tsBearbeiten.Enabled = false;
                    this.tsSpeichern.Enabled = true;
                    this.tsVerwerfen.Enabled = true;
                    if (this.tsÜbernehmen != null)
                    {
                        this.tsÜbernehmen.Enabled = false;
                    }
                }
                else
                {
                    this.tsSpeichern.Enabled = false;
                    this.tsVerwerfen.Enabled = false;
                    if (this.tsÜbernehmen != null)
                    {
                        this.tsÜbernehmen.Enabled = true;
                    }
                }
            }
            else
            {
                this.tsBearbeiten.Enabled = false;
                this.tsSpeichern.Enabled = false;
                this.tsVerwerfen.Enabled = false;
                this.tsLöschen.Enabled = false;
                if (this.tsÜbernehmen != null)
                {
                    this.tsÜbernehmen.Enabled = false;
                }
            }
        }

    /// <summary>
    /// Expects a current record. A new record is dropped and its row removed, then whatever row is
    /// still selected becomes current; an existing record is reverted and reloaded into the
    /// controls.
    /// </summary>
    protected override void Verwerfen()
    {
      if (this.aktIntraWarenNr.IsNew)
      {
        this.aktIntraWarenNr.Reject();
        this.intraWarenNrSuchPanel2.WarenNrListView.DeleteItem(this.aktIntraWarenNr.ID);
        this.aktIntraWarenNr = null;
        this.BearbeitenVerlassen(true);
        this.LeereMaskeLaden(this);
        this.inserting = false;
        // If no row remains selected, aktIntraWarenNr stays null and MaskenLaden leaves the
        // emptied controls as they are.
        if (this.intraWarenNrSuchPanel2.WarenNrListView.SelectedItems.Count > 0)
        {
          this.aktIntraWarenNr = new IntraWarenNr((int)this.intraWarenNrSuchPanel2.WarenNrListView.SelectedItems[0].Tag);
          this.AktListViewItem = this.intraWarenNrSuchPanel2.WarenNrListView.SelectedItems[0];
        }
        this.tabLoader.AlleTabpagesAufUngeladenZurücksetzen();
        MaskenLaden();
      }
      else
      {
        this.aktIntraWarenNr.Reject();
        this.tabLoader.AlleTabpagesAufUngeladenZurücksetzen();
        MaskenLaden();
        // Cleared last, after the controls were refilled, so UpdateButtons treats the reverted
        // record as unchanged.
        this.aktIntraWarenNr.Modified = false;
      }
      this.UpdateButtons();
    }

    #endregion

    /// <summary>
    /// Übernahme->Schließen mit "OK"-Status
    /// </summary>
    protected override void OnToolstripItemClick(System.Windows.Forms.ToolStripItemClickedEventArgs e)
    {
      // Only the Übernehmen button is handled here; every other toolbar click goes to the base
      // form.
      if (e.ClickedItem == this.tsÜbernehmen)
      {
        if (this.intraWarenNrSuchPanel2.WarenNrListView.SelectedItems.Count > 0)
        {
          // The record is rebuilt from the selected row's ID, so GewählteNummer returns that row's
          // record; with no selection the form stays open.
          this.aktIntraWarenNr = new IntraWarenNr((int)this.intraWarenNrSuchPanel2.WarenNrListView.SelectedItems[0].Tag);
          this.DialogResult = DialogResult.OK;
          this.Close();
        }
      }
      else
      {
        base.OnToolstripItemClick(e);
      }
    }
    #region Events
    #region Warennummern-TabPage

    /// <summary>
    /// Benutzer hat einen Eintrag mit Doppelklick aktiviert
    /// </summary>
    private void WarenNrListView_ItemActivate(object sender, EventArgs e)
    {
      // nur zum Editieren umschalten, keine Navigation löschen
      this.Bearbeiten();
    }

    /// <summary>
    /// The delete key removes the selected row without a confirmation dialog and deletes the
    /// current record if there is one; the edit key enters edit mode only when a row is selected.
    /// </summary>
    private void WarenNrListView_KeyDown(object sender, KeyEventArgs e)
    {
      //Eintrag löschen
      if (e.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Entfernen))
      {
        if (this.intraWarenNrSuchPanel2.WarenNrListView.SelectedItems.Count > 0)
        {
          if (this.aktIntraWarenNr != null)
            this.aktIntraWarenNr.Delete();
          this.intraWarenNrSuchPanel2.WarenNrListView.DeleteItem(this.intraWarenNrSuchPanel2.WarenNrListView.SelectedItems[0]);
        }        
      }
      // Eintrag bearbeiten
      else if (e.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Bearbeiten))
      {
        if (this.intraWarenNrSuchPanel2.WarenNrListView.SelectedItems.Count > 0)
        {
          this.Bearbeiten();
        }        
      }
    }

   
    /// <summary>
    /// Selektion in der Nummernliste wurde verändert.
    /// </summary>
    private void WarenNrListView_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // wenn wir hier bei der Einfügung eines neuen Eintrages sind: egal
      if (this.inserting) 
        return;

      // If the user cancels the save prompt, the current record and edit state are kept.
      if (Speicherabfrage() == false) return;

      // Editing is left before loading, so the next record opens read-only.
      this.BearbeitenVerlassen(true);
      if (this.intraWarenNrSuchPanel2.WarenNrListView.SelectedItems.Count > 0)
      {
        // The row Tag holds the record ID as an int; a fresh IntraWarenNr is built from it, and
        // the loader is reset so MaskenLaden shows this record instead of the previous one.
        this.aktIntraWarenNr = new IntraWarenNr((int)this.intraWarenNrSuchPanel2.WarenNrListView.SelectedItems[0].Tag);
        this.AktListViewItem = this.intraWarenNrSuchPanel2.WarenNrListView.SelectedItems[0];
        this.UpdateButtons();
        this.tabLoader.AlleTabpagesAufUngeladenZurücksetzen();
        MaskenLaden();
      }
      else
      {
        // An empty selection, for example after rows were removed, clears the form.
        this.KeineMeldungGewaehlt();
      }
    }
    #endregion

    #endregion Events

    #region Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only managed components are released here; the base form then disposes its own resources.
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the search panel on the left and the tab page on the right; tsÜbernehmen is created
    /// here but only added to the toolbar by the constructor in search mode.
    /// </summary>
    private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntraWarenNrFormular));
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabpageNummern = new System.Windows.Forms.TabPage();
            this.gbBeschreibung = new System.Windows.Forms.GroupBox();
            this.tbBeschreibung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.gbStammdaten = new System.Windows.Forms.GroupBox();
            this.cbGewicht = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.laBesMasseinheit = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobBesMasseinheit = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.laWarenNr = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbWarenNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.intraWarenNrSuchPanel2 = new Logistik.Intrastat.IntraWarenNrSuchPanel();
            this.tsÜbernehmen = new System.Windows.Forms.ToolStripButton();
            this.tabControl1.SuspendLayout();
            this.tabpageNummern.SuspendLayout();
            this.gbBeschreibung.SuspendLayout();
            this.gbStammdaten.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(312, 590);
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
            this.buErweitern.Location = new System.Drawing.Point(390, 590);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(234, 590);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabControl1.ControlGuid = new System.Guid("8819601e-e3bf-443a-a80a-f0a2aac5da3b");
            this.tabControl1.Controls.Add(this.tabpageNummern);
            this.tabControl1.ItemSize = new System.Drawing.Size(105, 20);
            this.tabControl1.Location = new System.Drawing.Point(431, 48);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(563, 567);
            this.tabControl1.TabIndex = 46;
            // 
            // tabpageNummern
            // 
            this.tabpageNummern.Controls.Add(this.gbBeschreibung);
            this.tabpageNummern.Controls.Add(this.gbStammdaten);
            this.tabpageNummern.Location = new System.Drawing.Point(4, 24);
            this.tabpageNummern.Name = "tabpageNummern";
            this.tabpageNummern.Size = new System.Drawing.Size(555, 539);
            this.tabpageNummern.TabIndex = 0;
            this.tabpageNummern.Text = "Warennummern";
            // 
            // gbBeschreibung
            // 
            this.gbBeschreibung.Controls.Add(this.tbBeschreibung);
            this.gbBeschreibung.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbBeschreibung.Location = new System.Drawing.Point(0, 121);
            this.gbBeschreibung.Name = "gbBeschreibung";
            this.gbBeschreibung.Size = new System.Drawing.Size(555, 412);
            this.gbBeschreibung.TabIndex = 1;
            this.gbBeschreibung.TabStop = false;
            this.gbBeschreibung.Text = "Beschreibung";
            // 
            // tbBeschreibung
            // 
            this.tbBeschreibung.AcceptsReturn = true;
            this.tbBeschreibung.AcceptsTab = true;
            this.tbBeschreibung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbBeschreibung.Location = new System.Drawing.Point(3, 17);
            this.tbBeschreibung.MaxLength = 65000;
            this.tbBeschreibung.Multiline = true;
            this.tbBeschreibung.Name = "tbBeschreibung";
            this.tbBeschreibung.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbBeschreibung.Size = new System.Drawing.Size(549, 392);
            this.tbBeschreibung.TabForwardHandling = false;
            this.tbBeschreibung.TabIndex = 0;
            // 
            // gbStammdaten
            // 
            this.gbStammdaten.Controls.Add(this.cbGewicht);
            this.gbStammdaten.Controls.Add(this.laBesMasseinheit);
            this.gbStammdaten.Controls.Add(this.cobBesMasseinheit);
            this.gbStammdaten.Controls.Add(this.laWarenNr);
            this.gbStammdaten.Controls.Add(this.tbWarenNr);
            this.gbStammdaten.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbStammdaten.Location = new System.Drawing.Point(0, 0);
            this.gbStammdaten.Name = "gbStammdaten";
            this.gbStammdaten.Size = new System.Drawing.Size(555, 121);
            this.gbStammdaten.TabIndex = 0;
            this.gbStammdaten.TabStop = false;
            // 
            // cbGewicht
            // 
            this.cbGewicht.AutoSize = true;
            this.cbGewicht.Location = new System.Drawing.Point(12, 95);
            this.cbGewicht.Name = "cbGewicht";
            this.cbGewicht.Size = new System.Drawing.Size(122, 19);
            this.cbGewicht.TabIndex = 4;
            this.cbGewicht.Text = "Gewicht angeben";
            this.cbGewicht.UseVisualStyleBackColor = true;
            // 
            // laBesMasseinheit
            // 
            this.laBesMasseinheit.Location = new System.Drawing.Point(9, 57);
            this.laBesMasseinheit.Name = "laBesMasseinheit";
            this.laBesMasseinheit.Size = new System.Drawing.Size(151, 23);
            this.laBesMasseinheit.TabIndex = 3;
            this.laBesMasseinheit.Text = "besondere Maßeinheit";
            this.laBesMasseinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobBesMasseinheit
            // 
            this.cobBesMasseinheit.FormattingEnabled = true;
            this.cobBesMasseinheit.Location = new System.Drawing.Point(166, 57);
            this.cobBesMasseinheit.Name = "cobBesMasseinheit";
            this.cobBesMasseinheit.SelectedID = 0;
            this.cobBesMasseinheit.Size = new System.Drawing.Size(150, 23);
            this.cobBesMasseinheit.Sorted = true;
            this.cobBesMasseinheit.TabIndex = 2;
            // 
            // laWarenNr
            // 
            this.laWarenNr.Location = new System.Drawing.Point(9, 18);
            this.laWarenNr.Name = "laWarenNr";
            this.laWarenNr.Size = new System.Drawing.Size(151, 21);
            this.laWarenNr.TabIndex = 1;
            this.laWarenNr.Text = "Warennummer";
            this.laWarenNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbWarenNr
            // 
            this.tbWarenNr.BackColor = System.Drawing.SystemColors.Window;
            this.tbWarenNr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbWarenNr.Location = new System.Drawing.Point(166, 17);
            this.tbWarenNr.MaxLength = 32767;
            this.tbWarenNr.Name = "tbWarenNr";
            this.tbWarenNr.Size = new System.Drawing.Size(150, 21);
            this.tbWarenNr.TabIndex = 0;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            // 
            // intraWarenNrSuchPanel2
            // 
            this.intraWarenNrSuchPanel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.intraWarenNrSuchPanel2.AutomatischeSuche = true;
            this.intraWarenNrSuchPanel2.Location = new System.Drawing.Point(0, 48);
            this.intraWarenNrSuchPanel2.Name = "intraWarenNrSuchPanel2";
            this.intraWarenNrSuchPanel2.ProtectedSperre = true;
            this.intraWarenNrSuchPanel2.Size = new System.Drawing.Size(425, 528);
            this.intraWarenNrSuchPanel2.SucheBeimStart = true;
            this.intraWarenNrSuchPanel2.TabIndex = 0;
            // 
            // tsÜbernehmen
            // 
            this.tsÜbernehmen.AutoSize = false;
            this.tsÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("tsÜbernehmen.Image")));
            this.tsÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsÜbernehmen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsÜbernehmen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsÜbernehmen.Name = "tsÜbernehmen";
            this.tsÜbernehmen.Size = new System.Drawing.Size(70, 36);
            this.tsÜbernehmen.Text = "Einfügen";
            this.tsÜbernehmen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsÜbernehmen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // IntraWarenNrFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(992, 616);
            this.Controls.Add(this.intraWarenNrSuchPanel2);
            this.Controls.Add(this.tabControl1);
            this.Name = "IntraWarenNrFormular";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Warennummern";
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.Controls.SetChildIndex(this.intraWarenNrSuchPanel2, 0);
            this.tabControl1.ResumeLayout(false);
            this.tabpageNummern.ResumeLayout(false);
            this.gbBeschreibung.ResumeLayout(false);
            this.gbBeschreibung.PerformLayout();
            this.gbStammdaten.ResumeLayout(false);
            this.gbStammdaten.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
