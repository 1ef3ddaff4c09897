/*
 * Provides a window for maintaining a tree of asset categories: a search panel on the left lists
 * them, and a tab on the right shows the selected category's number, name, asset account,
 * depreciation account and its assets. Selecting a node loads a Kategorie into aktKategorie, and
 * MaskenLaden copies it into the controls. Speichern copies the controls back and saves. The tree
 * events, the toolbar actions and the inserting, selectedNode and suche fields all share
 * aktKategorie. BeforeSelect blocks leaving a new or modified record. In search mode, a double
 * click returns the chosen category through the OK button.
 */
using DatabaseLibrary.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.JSON;
using FiBuModul.Sachkonto;

namespace AnlagenBuchhaltung.Kategorien
{
  public class KategorienForm : ZephirBaseForm2
  {
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Record currently shown and edited; Datensatz exposes it to the base form, and null means the
    /// form shows an empty mask.
    /// </summary>
    private Kategorie aktKategorie = null;
    private TabPage tabAllgemein;
    private GroupBox gbÜbersicht;
    private EditableListView lvAnlagegut;
    private GroupBox gbKategorieDaten;
    private ZephirTabControl tcKategorien;
    public ZephirTextBox tbKategorieBez;
    private ZephirLabel laAbschrKonto;
    private ZephirLabel laAnlagekonto;
    private ZephirLabel laKategorieBez;
    private ColumnHeader chAnlagegutID;
    private ColumnHeader chInventarNr;
    private ColumnHeader chBezeichnung;
    private ColumnHeader chHersteller;
    private ColumnHeader chStandort;
    private ColumnHeader chNutzungsdauer;
    private ColumnHeader chKaufdatum;
    private ColumnHeader chKaufpreis;
    private ColumnHeader chAK;
    private Panel panel1;
    private ZephirSplitter splPanelAllgemein;
    /// <summary>
    /// Node remembered from the last click, selection or Enter key; Neu uses it as the parent for a
    /// new node.
    /// </summary>
    private TreeNode selectedNode = null;
    /// <summary>
    /// Raised only while AnlagegüterFüllen refills the asset list; AfterSelect, Click and Neu
    /// return early while it is set.
    /// </summary>
    private bool inserting = false;
    private SachKontoPicker ucAbschreibungskonto;
    private SachKontoPicker ucAnlagekonto;
    private ZephirLabel label1;
    private IntegerTextBox tbNummer;
    private KategorieSuchPanel kategorieSuchPanel1;
    /// <summary>
    /// Search mode: the edit tab and the edit and delete buttons are hidden, and a double click
    /// picks a category instead of editing it.
    /// </summary>
    private bool suche = false;

    public KategorienForm(User user)
      : this(user, false)
    {
    }

    public KategorienForm(User user, bool suche)
      : base(user, CallaTia.LizenzTyp.AnlagenBuchhaltung, "2B")
    {
      this.user = user;
      dbConn = user.Datenbankverbindung;

      // Controls must exist before InitZephirBaseClass receives the search panel and tab control.
      InitializeComponent();

      InitZephirBaseClass(kategorieSuchPanel1, tcKategorien, suche);

      // Without a user, the form keeps only its designer state and no data is loaded.
      if (this.user == null)
        return;

      Init(suche);

      lvAnlagegut.Empty();

      this.suche = suche;

      if (suche)
      {
        tcKategorien.Visible = false;
        tsBearbeiten.Visible = false;
        tsLöschen.Visible = false;
      }
      else
        this.WindowState = System.Windows.Forms.FormWindowState.Maximized;


      kategorieSuchPanel1.User = this.user;
      kategorieSuchPanel1.Init();
      kategorieSuchPanel1.SucheBeginnen();

      // The handlers are attached after SucheBeginnen, so only tree changes after the initial
      // search reach them.
      kategorieSuchPanel1.treeKategorien.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(treeKategorien_AfterSelect);
      kategorieSuchPanel1.treeKategorien.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(treeKategorien_BeforeSelect);
      kategorieSuchPanel1.treeKategorien.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(treeKategorien_AfterLabelEdit);
      kategorieSuchPanel1.treeKategorien.Click += new System.EventHandler(treeKategorien_Click);
      kategorieSuchPanel1.treeKategorien.DoubleClick += new System.EventHandler(treeKategorien_DoubleClick);

      Editiermodus(false);
    }

    #region TreeView - Methoden

    /// <summary>
    /// After a node is renamed in the tree, asks whether to save, reloads the selected category by
    /// its Tag id, then re-enters edit mode and refreshes the mask.
    /// </summary>
    private void treeKategorien_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
    {
      if (Speicherabfrage())
        if (kategorieSuchPanel1.treeKategorien.SelectedNode != null)
          KategorieLaden((int)kategorieSuchPanel1.treeKategorien.SelectedNode.Tag);

      Bearbeiten();
      MaskenLaden();
    }

    /// <summary>
    /// The Speicherabfrage call runs before the new category is loaded and can stop the switch.
    /// </summary>
    private void treeKategorien_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
      if (inserting)
        return;

      if (!Speicherabfrage())
      {
        return;
      }

      aktKategorie = new Kategorie(this.user, (int)kategorieSuchPanel1.treeKategorien.SelectedNode.Tag);

      MaskenLaden();

      this.selectedNode = kategorieSuchPanel1.treeKategorien.SelectedNode;

      this.Editiermodus(false);
    }

    /// <summary>
    /// Cancelling here keeps the tree on a record that is new or has unsaved changes, so
    /// AfterSelect never replaces it.
    /// </summary>
    private void treeKategorien_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
    {
      if (Datensatz != null)
      {
        if (Datensatz.Modified || Datensatz.IsNew)
        {
          e.Cancel = true;
        }
      }
    }

    private void treeKategorien_Click(object sender, System.EventArgs e)
    {
      if (inserting)
        return;
      if (!Speicherabfrage())
        return;

      // The exact type check matters: only a mouse click moves the selection to the node under the
      // pointer. A click on empty space makes GetNodeAt return null, which clears the mask below.
      if (e.GetType() == typeof(MouseEventArgs))
      {
        MouseEventArgs ev = (MouseEventArgs)e;
        kategorieSuchPanel1.treeKategorien.SelectedNode = kategorieSuchPanel1.treeKategorien.GetNodeAt(ev.X, ev.Y);
        kategorieSuchPanel1.treeKategorien.Select();
      }

      if (kategorieSuchPanel1.treeKategorien.SelectedNode == null)
      {
        aktKategorie = null;
        selectedNode = null;
        Editiermodus(false);
        LeereMaskeLaden(tcKategorien);
        return;
      }

      kategorieSuchPanel1.treeKategorien.Select();
      selectedNode = kategorieSuchPanel1.treeKategorien.SelectedNode;
    }

    private void treeKategorien_DoubleClick(object sender, System.EventArgs e)
    {
      // In search mode without Extended, the clicked category becomes aktKategorie and the OK
      // button is clicked to hand it back; otherwise the double click starts editing.
      if (suche && !Extended)
      {
        if (kategorieSuchPanel1.treeKategorien.SelectedNode == null)
          return;
        aktKategorie = new Kategorie(user, (int)kategorieSuchPanel1.treeKategorien.SelectedNode.Tag);
        buOK.PerformClick();
      }
      else
        this.Bearbeiten();
    }
    #endregion

    private void Init(bool Suche)
    {

      LeereMaskeLaden(tcKategorien);

      ChangedHandlerInstallieren(tcKategorien);

      if (aktKategorie != null)
      {
        aktKategorie.lfdid = new LaufnummerAlpha(NummerTyp.KategorieNr, "AnlagenKategorien", "KategorieNr");
      }

      // Replaces the connection taken from the constructor's user with the one of User.Current.
      dbConn = User.Current.Datenbankverbindung;

      ButtonStart();
    }


    /// <summary>
    /// Lädt die Kategoriedaten aus der Datenbank
    /// </summary>
    /// <param name="id"></param>
    private void KategorieLaden(int id)
    {
      try
      {
        aktKategorie = new Kategorie(user, id);
        MaskenLaden();
        // When pageflag is set, the freshly loaded category is put straight into edit mode.
        if (pageflag == true)
        {
          aktKategorie.QueryEditmode();
        }
      }
      catch (System.ApplicationException ex)
      {
        Editiermodus(false);
        ZephirEvents.Notification(ex);
      }
    }

    protected override void Kopieren()
    { }

    protected override void Löschen()
    {
      if (aktKategorie == null || !tsLöschen.Enabled)
        return;
      try
      {
        // Standard categories raise an ApplicationException, which the catch below shows under the
        // delete error caption; the delete itself goes through the tree's DeleteSelected.
        if (aktKategorie.StandardKategorie)
          throw new System.ApplicationException(Sprachtools.Translate("Eine Standardkategorie kann nicht gelöscht werden"));

        if (kategorieSuchPanel1.treeKategorien.SelectedNode != null)
          kategorieSuchPanel1.treeKategorien.DeleteSelected();
      }
      catch (System.ApplicationException ex)
      {
        ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Löschen"));
      }
    }

    protected override void MaskenLaden()
    {
      if (aktKategorie == null)
      {
        LeereMaskeLaden(tcKategorien);
        return;
      }

      if (aktKategorie != null)
      {
        try
        {
          // isLoading stays raised while the controls are filled from the record.
          isLoading = true;

          tbNummer.Value = aktKategorie.KategorieNr;
          tbKategorieBez.Text = aktKategorie.KategorieName;
          // Ids of zero or below are shown as -1 in the pickers; for example, an AnlagenkontoID of
          // 0 gives DatensatzID -1.
          ucAnlagekonto.DatensatzID = aktKategorie.AnlagenkontoID > 0 ? aktKategorie.AnlagenkontoID : -1;
          ucAbschreibungskonto.DatensatzID = aktKategorie.AbschreibKontoID > 0 ? aktKategorie.AbschreibKontoID : -1;

          AnlagegüterFüllen();

          isLoading = false;
        }
        catch (System.ApplicationException ex)
        {
          ZephirEvents.Notification(ex);
        }
      }
    }

    private void AnlagegüterFüllen()
    {
      inserting = true;
      try
      {
      lvAnlagegut.Empty();

      foreach (AnlagenBuchhaltung.AnlagenGüter.Anlagengut ag in aktKategorie.Anlagegüter)
      {
        ListViewItem lvi;
        // The item gets one empty string per column, so every SubItems index used below exists.
        // Values are placed by each header's Index, which is its position in Columns, not its
        // display position. The Standort and Anschaffungskosten columns stay empty.
        lvi = new ListViewItem(new string[lvAnlagegut.Columns.Count]);
        lvi.SubItems[chAnlagegutID.Index].Text = ag.ID.ToString();
        lvi.SubItems[chInventarNr.Index].Text = ag.InventarNr;
        lvi.SubItems[chBezeichnung.Index].Text = ag.Bezeichnung;
        lvi.SubItems[chKaufpreis.Index].Text = ag.Einkaufspreis.ToString();
        // The Hersteller column shows the supplier's company name, or stays empty when there is no
        // supplier.
        lvi.SubItems[chHersteller.Index].Text = ag.Lieferant == null ? "" : ag.Lieferant.Firmenname;

        if (ag.DateKaufdatum != null)
          lvi.SubItems[chKaufdatum.Index].Text = ag.DateKaufdatum.Date.ToShortDateString();
        else if (ag.DateKaufdatum == null && ag.DateBauende != null)
          lvi.SubItems[chKaufdatum.Index].Text = ag.DateBauende.Date.ToString();

        lvi.SubItems[chNutzungsdauer.Index].Text = ag.Nutzungsdauer.ToString();
        lvi.Tag = ag.ID;

        lvAnlagegut.Items.Add(lvi);
      }
      }
      finally
      {
        // Reset in finally, so the tree handlers work again even if filling throws.
        inserting = false;
      }
    }


    protected override void Bearbeiten()
    {
      // Editing needs the edit button enabled, a loaded category and the Extended state.
      if (!tsBearbeiten.Enabled || aktKategorie == null || !Extended)
        return;

      try
      {
        Editiermodus(true);
        // A standard category's name box is protected; other categories start a label edit on
        // their tree node, and AfterLabelEdit handles the rename.
        if (aktKategorie.StandardKategorie)
        {
          tbKategorieBez.Protected = true;
        }
        else
        {
          kategorieSuchPanel1.treeKategorien.SelectedNode.BeginEdit();
        }
        tbKategorieBez.Focus();
      }
      catch (System.ApplicationException ex)
      {
        WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
      }
    }

    private void ButtonStart()
    {
      toolStripBase.Items.Clear();
      // Fixes the toolbar's set and order of buttons; at start only New, Help and Exit are
      // enabled.
      toolStripBase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            tsNeu,
            tsBearbeiten,
            tsSpeichern,
            tsVerwerfen,
            tsLöschen,
            tsHilfe,
            tsBeenden});

      tsNeu.Enabled = true;
      tsBearbeiten.Enabled = false;
      tsSpeichern.Enabled = false;
      tsVerwerfen.Enabled = false;
      tsLöschen.Enabled = false;
      tsHilfe.Enabled = true;
      tsBeenden.Enabled = true;
    }

    private void DatenAusDialog()
    {
      // Copies only the name, while Speichern also copies the number and both accounts.
      if (aktKategorie != null)
      {
        aktKategorie.KategorieName = tbKategorieBez.Text;
      }
    }

    protected override void Drucken()
    { }

    protected override void Neu()
    {
      if (!tsNeu.Enabled || !Speicherabfrage() || inserting)
        return;
      try
      {
        if (selectedNode != null)
          kategorieSuchPanel1.treeKategorien.SelectedNode = selectedNode;

        if (selectedNode != null)
        {
          TreeNode tn = selectedNode;
          int dircount = 0;
          // Counts the ancestors of the selected node. Root level gives 0, child 1 and grandchild
          // 2. A grandchild is refused, because a new node under it would be a fourth level.
          while (tn.Parent != null)
          {
            tn = tn.Parent;
            dircount++;
          }
          if (dircount >= 2)
          {
            throw new System.ApplicationException(Sprachtools.Translate("Kategorien dürfen nicht mehr als 3 Ebenen tief geschachtelt werden."));
          }
        }

        if (aktKategorie != null)
        {
          Bearbeiten();
        }

        // With no selection, a new category node is inserted with 1 as the last argument;
        // otherwise a new group is inserted with the selected node's Tag id.
        if (kategorieSuchPanel1.treeKategorien.SelectedNode == null)
          this.kategorieSuchPanel1.treeKategorien.InsertNode(new ZJson(User.Current.ISO639_2B, WindowsControlLibrary.KategorienControls.Kategorie.NeueKategorie).JSON, 1);
        else
        {
          selectedNode = kategorieSuchPanel1.treeKategorien.SelectedNode;
          this.kategorieSuchPanel1.treeKategorien.InsertNode(new ZJson(User.Current.ISO639_2B, WindowsControlLibrary.KategorienControls.Kategorie.NeueGruppe).JSON, (int)kategorieSuchPanel1.treeKategorien.SelectedNode.Tag);
        }

        Bearbeiten();


        // Marks the record as changed so the save and discard buttons and the save prompt apply to
        // the new node.
        DatensatzWurdeVerändert();
      }
      catch (System.ApplicationException ex)
      {
        ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
      }
      catch (System.Exception ex)
      {
        ZephirEvents.Notification(ex);
      }
    }

    protected override void Schnelldrucken()
    { }

    protected override bool Speichern()
    {
      if (!tsSpeichern.Enabled)
        return false;

      if (!ValidateAllControls(this))
        return false;
      if (aktKategorie == null)
        return false;

      try
      {
        // Both accounts are required only for a new category; an existing one may be saved with
        // either picker empty.
        if (ucAbschreibungskonto.Konto == null || ucAnlagekonto.Konto == null)
          if (aktKategorie != null)
            if (aktKategorie.IsNew)
            {
              ucAnlagekonto.Focus();
              throw new System.ApplicationException(Sprachtools.Translate("Es fehlen Angaben zur aktuellen Kategorie\nBitte geben Sie die Konten an"));
            }

        aktKategorie.KategorieNr = tbNummer.Value;
        aktKategorie.KategorieName = tbKategorieBez.Text;
        aktKategorie.AnlagenkontoID = ucAnlagekonto.DatensatzID;
        aktKategorie.AbschreibKontoID = ucAbschreibungskonto.DatensatzID;

        aktKategorie.Save();
        // Keeps the tree label in step with the saved name.
        kategorieSuchPanel1.treeKategorien.SelectedNode.Text = tbKategorieBez.Text;

        UpdateButtons();

      }
      catch (System.ApplicationException ex)
      {
        ZephirEvents.Notification(ex, Sprachtools.Translate("Eingabefehler"));
        return false;
      }
      catch (System.Exception ex)
      {
        ZephirEvents.Notification(ex);
        return false;
      }
      // Returns true only after Save succeeds; every failure path shows a notification and returns
      // false.
      return true;
    }

    protected override void UpdateButtons()
    {
      tsNeu.Enabled = true;
      if (aktKategorie != null)
      {
        // Save and discard are offered only while the record is modified or new; delete is never
        // offered for a standard category.
        tsVerwerfen.Enabled = (aktKategorie.Modified || aktKategorie.IsNew);
        tsSpeichern.Enabled = (aktKategorie.Modified || aktKategorie.IsNew);
        tsBearbeiten.Enabled = !editiermodus;
        tsLöschen.Enabled = (!aktKategorie.StandardKategorie);
        if (editiermodus && lvAnlagegut.SelectedItems.Count > 0)
        {
          tsLöschen.Enabled = (aktKategorie != null ? !aktKategorie.StandardKategorie : false);
          tsBearbeiten.Enabled = false;
        }
      }
      else
      {
        tsVerwerfen.Enabled = false;
        tsSpeichern.Enabled = false;
        tsBearbeiten.Enabled = false;
        tsLöschen.Enabled = false;
      }
    }

    protected override void Verwerfen()
    {
      if (!tsVerwerfen.Enabled)
        return;
      try
      {
        // Verwerfen der Instanz und entladen aus dem Nodes, falls
        // die Kategorie neu ist und noch nicht in der Datenbank ist.
        aktKategorie.Reject();
        // Reject runs before the IsNew check, and edit mode is left only if both steps succeed.
        if (aktKategorie.IsNew)
          kategorieSuchPanel1.treeKategorien.SelectedNode.Remove();
        Editiermodus(false);
      }
      catch (System.ApplicationException ex)
      {
        ZephirEvents.Notification(ex);
      }
    }

    private void lvAnlagegut_ItemHinzufügen(object sender, ListViewEditEventArgs e)
    {
      // Returns only when the form is not in edit mode and the permission set also denies editing.
      if (!editiermodus && !PermSet.Edit) return;
      using (AnlagenBuchhaltung.AnlagenGüter.AnlagenGutForm f = new AnlagenBuchhaltung.AnlagenGüter.AnlagenGutForm(this.user, true))
      {
        if (f.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
        {
          AnlagenBuchhaltung.AnlagenGüter.Anlagengut a = f.AktAnlagengut;
          a.QueryEditmode();

          // If the asset chosen in the dialog belongs to another category, the move is saved only
          // after the user confirms; the message shows that category's full path. Cancelling
          // leaves the old assignment unchanged.
          if (a.Kategorie != null && a.Kategorie != this.aktKategorie)
          {
            if (MessageBox.Show(this, Sprachtools.Translate("Das Anlagegut ist bereits der Kategorie \"{0}\" zugeordnet.\nMöchten Sie diese Zuordnung ändern?", Kategorie.FullPath(User.Current, a.Kategorie.ID)), Sprachtools.Translate("Zuordnung vorhanden"), MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
              a.Kategorie = this.aktKategorie;
              a.Save();
            }
          }
          else
          {
            a.Kategorie = this.aktKategorie;
            a.Save();
          }
          // Edit mode is left and the list reloaded whether or not the assignment changed.
          a.LeaveEditmode();
          this.AnlagegüterFüllen();
        }
      }
    }

    #region Steuerelement-Events

    private void lvAnlagegut_SelectedIndexChanged(object sender, System.EventArgs e)
    {

      UpdateButtons();
    }

    #endregion

    #region Helferroutinen

    /// <summary>
    /// BeforeSelect reads this to detect unsaved or new records.
    /// </summary>
    protected override IDatensatz Datensatz
    {
      get { return aktKategorie; }
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.GotoBaumKategorien))
      {
        kategorieSuchPanel1.treeKategorien.Focus();
        kategorieSuchPanel1.treeKategorien.Select();
        return true;
      }
      else
        if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DeleteAktKategorie))
      {
        // While the General tab is in edit mode or a tree label is being edited, the delete key
        // goes to base handling instead of deleting the category.
        if ((tcKategorien.SelectedTab == tabAllgemein && editiermodus == true) ||
          (kategorieSuchPanel1.treeKategorien.SelectedNode != null && kategorieSuchPanel1.treeKategorien.SelectedNode.IsEditing))
          return base.ProcessCmdKey(ref msg, keyData);
        else
        {
          Löschen();
          return true;
        }
      }
      else
        if (keyData == (Keys.Control | Keys.F7))
      {
        // Enabling save first lets Speicherabfrage and Speichern run. If saving fails while a
        // category is loaded, the key press ends there. Otherwise the selection is cleared, so Neu
        // inserts a root-level category.
        tsSpeichern.Enabled = true;

        if (Speicherabfrage())
        {
          if (!Speichern())
            if (aktKategorie != null)
              return true;
        }

        kategorieSuchPanel1.treeKategorien.SelectedNode = null;
        selectedNode = null;

        Neu();
        return true;
      }
      else
          if (keyData == Keys.Enter)
        if (kategorieSuchPanel1.treeKategorien.Focused)
          selectedNode = kategorieSuchPanel1.treeKategorien.SelectedNode;

      return base.ProcessCmdKey(ref msg, keyData);
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the tree panel filling the left side, with the splitter and tab control docked
    /// right; the inherited OK, Cancel and Extend buttons are hidden.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KategorienForm));
      this.tcKategorien = new WindowsControlLibrary.BaseControls.ZephirTabControl();
      this.tabAllgemein = new System.Windows.Forms.TabPage();
      this.gbÜbersicht = new System.Windows.Forms.GroupBox();
      this.lvAnlagegut = new WindowsControlLibrary.SpecialControls.EditableListView();
      this.chAnlagegutID = new System.Windows.Forms.ColumnHeader();
      this.chInventarNr = new System.Windows.Forms.ColumnHeader();
      this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
      this.chStandort = new System.Windows.Forms.ColumnHeader();
      this.chNutzungsdauer = new System.Windows.Forms.ColumnHeader();
      this.chKaufdatum = new System.Windows.Forms.ColumnHeader();
      this.chKaufpreis = new System.Windows.Forms.ColumnHeader();
      this.chAK = new System.Windows.Forms.ColumnHeader();
      this.chHersteller = new System.Windows.Forms.ColumnHeader();
      this.gbKategorieDaten = new System.Windows.Forms.GroupBox();
      this.tbNummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
      this.ucAbschreibungskonto = new FiBuModul.Sachkonto.SachKontoPicker();
      this.ucAnlagekonto = new FiBuModul.Sachkonto.SachKontoPicker();
      this.tbKategorieBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.laAbschrKonto = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.laAnlagekonto = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.laKategorieBez = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.splPanelAllgemein = new WindowsControlLibrary.BaseControls.ZephirSplitter();
      this.panel1 = new System.Windows.Forms.Panel();
      this.kategorieSuchPanel1 = new AnlagenBuchhaltung.Kategorien.KategorieSuchPanel();
      this.tcKategorien.SuspendLayout();
      this.tabAllgemein.SuspendLayout();
      this.gbÜbersicht.SuspendLayout();
      this.gbKategorieDaten.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(128, 440);
      this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
      this.buAbbrechen.Visible = false;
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
      this.buErweitern.Location = new System.Drawing.Point(224, 440);
      this.buErweitern.Size = new System.Drawing.Size(38, 25);
      this.buErweitern.Visible = false;
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(32, 440);
      this.buOK.Size = new System.Drawing.Size(86, 25);
      this.buOK.Visible = false;
      // 
      // tcKategorien
      // 
      this.tcKategorien.ControlGuid = new System.Guid("50a03515-130c-43f8-bbd3-735e9f41eafc");
      this.tcKategorien.Controls.Add(this.tabAllgemein);
      this.tcKategorien.Dock = System.Windows.Forms.DockStyle.Right;
      this.tcKategorien.Location = new System.Drawing.Point(394, 45);
      this.tcKategorien.Name = "tcKategorien";
      this.tcKategorien.SelectedIndex = 0;
      this.tcKategorien.Size = new System.Drawing.Size(438, 428);
      this.tcKategorien.TabIndex = 52;
      // 
      // tabAllgemein
      // 
      this.tabAllgemein.Controls.Add(this.gbÜbersicht);
      this.tabAllgemein.Controls.Add(this.gbKategorieDaten);
      this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
      this.tabAllgemein.Name = "tabAllgemein";
      this.tabAllgemein.Size = new System.Drawing.Size(430, 400);
      this.tabAllgemein.TabIndex = 0;
      this.tabAllgemein.Text = "Allgemein";
      // 
      // gbÜbersicht
      // 
      this.gbÜbersicht.Controls.Add(this.lvAnlagegut);
      this.gbÜbersicht.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbÜbersicht.Location = new System.Drawing.Point(0, 153);
      this.gbÜbersicht.Name = "gbÜbersicht";
      this.gbÜbersicht.Size = new System.Drawing.Size(430, 247);
      this.gbÜbersicht.TabIndex = 1;
      this.gbÜbersicht.TabStop = false;
      this.gbÜbersicht.Text = "Anlagengüter";
      // 
      // lvAnlagegut
      // 
      this.lvAnlagegut.AllowColumnReorder = true;
      this.lvAnlagegut.BackColor = System.Drawing.SystemColors.Window;
      this.lvAnlagegut.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAnlagegutID,
            this.chInventarNr,
            this.chBezeichnung,
            this.chStandort,
            this.chNutzungsdauer,
            this.chKaufdatum,
            this.chKaufpreis,
            this.chAK,
            this.chHersteller});
      this.lvAnlagegut.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvAnlagegut.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvAnlagegut.FullRowSelect = true;
      this.lvAnlagegut.GridLines = true;
      this.lvAnlagegut.HideSelection = false;
      this.lvAnlagegut.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
      this.lvAnlagegut.Location = new System.Drawing.Point(3, 17);
      this.lvAnlagegut.MultiSelect = true;
      this.lvAnlagegut.Name = "lvAnlagegut";
      this.lvAnlagegut.Protected = false;
      this.lvAnlagegut.RecoverBackgroundColor = System.Drawing.Color.Empty;
      this.lvAnlagegut.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
      this.lvAnlagegut.RecoverIndexes = new int[] {
        -1,
        -1};
      this.lvAnlagegut.RecoverText = "";
      this.lvAnlagegut.Size = new System.Drawing.Size(424, 227);
      this.lvAnlagegut.SpalteAnpassen = true;
      this.lvAnlagegut.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0,
        0,
        0,
        0};
      this.lvAnlagegut.TabIndex = 1;
      this.lvAnlagegut.UseCompatibleStateImageBehavior = false;
      this.lvAnlagegut.View = System.Windows.Forms.View.Details;
      this.lvAnlagegut.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvAnlagegut_ItemHinzufügen);
      this.lvAnlagegut.SelectedIndexChanged += new System.EventHandler(this.lvAnlagegut_SelectedIndexChanged);
      // 
      // chAnlagegutID
      // 
      this.chAnlagegutID.Text = "Nummer";
      // 
      // chInventarNr
      // 
      this.chInventarNr.Text = "InventarNr";
      // 
      // chBezeichnung
      // 
      this.chBezeichnung.Text = "Bezeichnung";
      // 
      // chStandort
      // 
      this.chStandort.Text = "Standort";
      // 
      // chNutzungsdauer
      // 
      this.chNutzungsdauer.Text = "Nutzungsdauer";
      // 
      // chKaufdatum
      // 
      this.chKaufdatum.Text = "Kaufdatum";
      // 
      // chKaufpreis
      // 
      this.chKaufpreis.Text = "Kaufpreis";
      // 
      // chAK
      // 
      this.chAK.Text = "Anschaffungskosten";
      // 
      // chHersteller
      // 
      this.chHersteller.Text = "Hersteller";
      // 
      // gbKategorieDaten
      // 
      this.gbKategorieDaten.Controls.Add(this.tbNummer);
      this.gbKategorieDaten.Controls.Add(this.ucAbschreibungskonto);
      this.gbKategorieDaten.Controls.Add(this.ucAnlagekonto);
      this.gbKategorieDaten.Controls.Add(this.tbKategorieBez);
      this.gbKategorieDaten.Controls.Add(this.laAbschrKonto);
      this.gbKategorieDaten.Controls.Add(this.laAnlagekonto);
      this.gbKategorieDaten.Controls.Add(this.laKategorieBez);
      this.gbKategorieDaten.Controls.Add(this.label1);
      this.gbKategorieDaten.Dock = System.Windows.Forms.DockStyle.Top;
      this.gbKategorieDaten.Location = new System.Drawing.Point(0, 0);
      this.gbKategorieDaten.Name = "gbKategorieDaten";
      this.gbKategorieDaten.Size = new System.Drawing.Size(430, 153);
      this.gbKategorieDaten.TabIndex = 0;
      this.gbKategorieDaten.TabStop = false;
      this.gbKategorieDaten.Text = "Kategoriedaten";
      // 
      // tbNummer
      // 
      this.tbNummer.Location = new System.Drawing.Point(144, 22);
      this.tbNummer.MaxLength = 11;
      this.tbNummer.Name = "tbNummer";
      this.tbNummer.Size = new System.Drawing.Size(100, 21);
      this.tbNummer.TabIndex = 7;
      // 
      // ucAbschreibungskonto
      // 
      this.ucAbschreibungskonto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ucAbschreibungskonto.BezeichnungVisible = false;
      this.ucAbschreibungskonto.Location = new System.Drawing.Point(144, 119);
      this.ucAbschreibungskonto.Name = "ucAbschreibungskonto";
      this.ucAbschreibungskonto.Size = new System.Drawing.Size(280, 21);
      this.ucAbschreibungskonto.TabIndex = 6;
      this.ucAbschreibungskonto.TextBoxVisible = false;
      // 
      // ucAnlagekonto
      // 
      this.ucAnlagekonto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ucAnlagekonto.BezeichnungVisible = false;
      this.ucAnlagekonto.Location = new System.Drawing.Point(144, 87);
      this.ucAnlagekonto.Name = "ucAnlagekonto";
      this.ucAnlagekonto.Size = new System.Drawing.Size(280, 21);
      this.ucAnlagekonto.TabIndex = 5;
      this.ucAnlagekonto.TextBoxVisible = false;
      // 
      // tbKategorieBez
      // 
      this.tbKategorieBez.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbKategorieBez.BackColor = System.Drawing.SystemColors.Window;
      this.tbKategorieBez.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbKategorieBez.Location = new System.Drawing.Point(144, 54);
      this.tbKategorieBez.MaxLength = 32767;
      this.tbKategorieBez.Name = "tbKategorieBez";
      this.tbKategorieBez.Size = new System.Drawing.Size(280, 21);
      this.tbKategorieBez.TabIndex = 4;
      // 
      // laAbschrKonto
      // 
      this.laAbschrKonto.Location = new System.Drawing.Point(8, 121);
      this.laAbschrKonto.Name = "laAbschrKonto";
      this.laAbschrKonto.Size = new System.Drawing.Size(120, 16);
      this.laAbschrKonto.TabIndex = 3;
      this.laAbschrKonto.Text = "Abschreibungskonto";
      this.laAbschrKonto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // laAnlagekonto
      // 
      this.laAnlagekonto.Location = new System.Drawing.Point(8, 89);
      this.laAnlagekonto.Name = "laAnlagekonto";
      this.laAnlagekonto.Size = new System.Drawing.Size(100, 16);
      this.laAnlagekonto.TabIndex = 2;
      this.laAnlagekonto.Text = "Anlagekonto";
      this.laAnlagekonto.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // laKategorieBez
      // 
      this.laKategorieBez.Location = new System.Drawing.Point(8, 57);
      this.laKategorieBez.Name = "laKategorieBez";
      this.laKategorieBez.Size = new System.Drawing.Size(130, 16);
      this.laKategorieBez.TabIndex = 0;
      this.laKategorieBez.Text = "Kategoriebezeichnung";
      this.laKategorieBez.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 25);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(128, 16);
      this.label1.TabIndex = 0;
      this.label1.Text = "Nummer";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // splPanelAllgemein
      // 
      this.splPanelAllgemein.Dock = System.Windows.Forms.DockStyle.Right;
      this.splPanelAllgemein.Location = new System.Drawing.Point(379, 45);
      this.splPanelAllgemein.MinExtra = 50;
      this.splPanelAllgemein.MinSize = 50;
      this.splPanelAllgemein.Name = "splPanelAllgemein";
      this.splPanelAllgemein.Size = new System.Drawing.Size(15, 428);
      this.splPanelAllgemein.TabIndex = 56;
      this.splPanelAllgemein.TabStop = false;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.kategorieSuchPanel1);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 45);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(379, 428);
      this.panel1.TabIndex = 57;
      // 
      // kategorieSuchPanel1
      // 
      this.kategorieSuchPanel1.AutomatischeSuche = true;
      this.kategorieSuchPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.kategorieSuchPanel1.Location = new System.Drawing.Point(0, 0);
      this.kategorieSuchPanel1.Name = "kategorieSuchPanel1";
      this.kategorieSuchPanel1.ProtectedSperre = true;
      this.kategorieSuchPanel1.SelectedNode = null;
      this.kategorieSuchPanel1.Size = new System.Drawing.Size(379, 428);
      this.kategorieSuchPanel1.SucheBeimStart = true;
      this.kategorieSuchPanel1.TabIndex = 0;
      // 
      // KategorienForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(832, 473);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.splPanelAllgemein);
      this.Controls.Add(this.tcKategorien);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "KategorienForm";
      this.Text = "Kategorien";
      this.Controls.SetChildIndex(this.buErweitern, 0);
      this.Controls.SetChildIndex(this.buOK, 0);
      this.Controls.SetChildIndex(this.buAbbrechen, 0);
      this.Controls.SetChildIndex(this.tcKategorien, 0);
      this.Controls.SetChildIndex(this.splPanelAllgemein, 0);
      this.Controls.SetChildIndex(this.panel1, 0);
      this.tcKategorien.ResumeLayout(false);
      this.tabAllgemein.ResumeLayout(false);
      this.gbÜbersicht.ResumeLayout(false);
      this.gbKategorieDaten.ResumeLayout(false);
      this.gbKategorieDaten.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
  }
}
