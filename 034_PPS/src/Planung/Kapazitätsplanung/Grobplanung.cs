/*
 * Provides a Windows Forms screen for rough capacity planning of a production order. The search
 * panel lists the planning records of the chosen order, and the single detail tab draws the
 * selected record on a scrollable picture box. The current record lives in aktGrobplanung: a row
 * selection loads it by ID, a new order selection clears it, Neu creates it and Visualisieren
 * replaces it with the scheduled result. After each change, MaskenLaden redraws the view and
 * UpdateButtons enables the toolstrip to match the record and the edit mode.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using CallaTia;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;

using PPS.Fertigungsaufträge;

namespace PPS.Planung.Kapazitätsplanung
{
  /// <summary>
  /// Zusammenfassende Beschreibung für Kapazitätsplanung.
  /// </summary>
  public class Grobplanung : WindowsControlLibrary.Base.ZephirBaseForm3
  {
    #region Attributes
    /// <summary>
    /// Gibt das aktuell selektierte Grobplanung-Objekt zurück.
    /// </summary>
    protected override DatabaseLibrary.Base.IDatensatz Datensatz
    {
      // The base form sees the same object as aktGrobplanung, so it is null whenever no record is
      // selected.
      get { return aktGrobplanung; }
    }

    /// <summary>
    /// The record being shown or edited. It is null when no row is selected or after the order
    /// selection changes.
    /// </summary>
    private GrobplanungDK aktGrobplanung = null;
    /// <summary>
    /// Set while Neu adds and selects its unsaved row, so the selection handler does not try to
    /// load that ID from the database.
    /// </summary>
    private bool inserting = false;
    #endregion


    #region Properties
    public GrobplanungDK AktGrobplanung
    {
      get { return aktGrobplanung; }
    }
    #endregion
    

    /// <summary>
    /// Erforderlicher Designer-Variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private ScrollablePictureBox zeichenfläche;
    private System.Windows.Forms.RadioButton rbVorwärtsterminierung;
    private System.Windows.Forms.RadioButton rbRückwärtsterminierung;
    private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
    private GrobplanungSuchPanel suchPanel;
    private System.Windows.Forms.ToolStripButton tsVisualisieren;
    private System.Windows.Forms.ToolStripButton tsZoomingIn;
    private System.Windows.Forms.ToolStripButton tsZoomingOut;
    private System.Windows.Forms.GroupBox gbEinstellungen;
    private WindowsControlLibrary.BaseControls.ZephirLabel label1;
    private System.Windows.Forms.GroupBox gbAnzeige;
    private WindowsControlLibrary.BaseControls.ZephirDateTimePicker dtStart;
    private System.Windows.Forms.TabPage tpVisualisierung;
    private System.Windows.Forms.ImageList ilButton;

    #region Ctor
    /// <summary>
    /// Erstellt eine neue Instanz einer <see cref="Grobplanung"/> Form.
    /// </summary>
    public Grobplanung()
      :base(User.Current, LizenzTyp.ProduktionKapaGrobplanung, "53")
    {
      // Init must run after InitializeComponent because it uses the panel, tab control, date
      // picker and toolstrip buttons created there.
      InitializeComponent();
      Init();
    }
    /// <summary>
    /// Erstellt eine neue Instanz einer <see cref="Grobplanung"/> Form.
    /// </summary>
    /// <param name="fa">Der <see cref="Fertigungsauftrag"/>, welcher beim Start ausgewählt wird</param>
    public Grobplanung(Fertigungsauftrag fa)
      : base(User.Current, LizenzTyp.ProduktionKapaGrobplanung, "53")
    {
      InitializeComponent();
      Init();

      // Choosing the order refills the panel's list, which the count checks below then inspect.
      this.suchPanel.ucAufträge.Fertigungsauftrag = fa;
      this.MaskenLaden();

      // With no rows a new record is started. Otherwise a row is selected, which fires the
      // selection handler to load it, and then edit mode is entered. With three rows, for example,
      // Items[2], the last one, is selected.
      if (this.suchPanel.ActiveListView.Items.Count == 0)
      {
        this.Neu();
      }
      else if (this.suchPanel.ActiveListView.Items.Count == 1)
      {
        this.suchPanel.ActiveListView.Items[0].Selected = true;
        this.Bearbeiten();
      }
      else if (this.suchPanel.ActiveListView.Items.Count > 1)
      {
        this.suchPanel.ActiveListView.Items[this.suchPanel.ActiveListView.Items.Count - 1].Selected = true;
        this.Bearbeiten();
      }
    }
    #endregion


    #region Init
    /// <summary>
    /// Initialisiert die Grobplanung Form.
    /// </summary>
    private void Init()
    {
      // Hands the search panel and tab control to the base form.
      base.InitZephirBaseClass(this.suchPanel, this.tcFormular, true);

      this.suchPanel.GrobplanungListView.SelectedIndexChanged += new EventHandler(GrobplanungListView_SelectedIndexChanged);
      this.suchPanel.ucAufträge.AuswahlGeändert += new EventHandler(ucAufträge_AuswahlGeändert);

      // The three extra buttons are placed after the first six items of the base toolstrip, in
      // this order.
      this.toolStripBase.Items.Insert(6, this.tsVisualisieren);
      this.toolStripBase.Items.Insert(7, this.tsZoomingIn);
      this.toolStripBase.Items.Insert(8, this.tsZoomingOut);
      // The date picker starts at the date reported by the database connection rather than the
      // local clock.
      this.dtStart.ZephirValue = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime());
      this.UpdateButtons();
      // The form starts read-only until Bearbeiten or Neu switches it to edit mode.
      Editiermodus(false);
    }
    #endregion


    #region Visualisieren
    private void Visualisieren()
    {
      // Without a selected order there is nothing to schedule.
      if (this.suchPanel.Auftrag == null)
      { return; }

      // Only the date part is used as the scheduling anchor, so any time of day is dropped.
      DateTime von = this.dtStart.ZephirValue.Date;
      try
      {
        // A checked forward button means forward scheduling, otherwise backward. If the call
        // throws, the assignment is skipped and the previous record stays current.
        this.aktGrobplanung = this.zeichenfläche.Visualisieren(this.suchPanel.Auftrag, this.rbVorwärtsterminierung.Checked, von, this.aktGrobplanung);
      }
      catch (Exception ex)
      {
        ZephirEvents.Notification(ex);
      }

      // The record is reported as changed even when scheduling failed.
      this.DatensatzWurdeVerändert();
    }
    #endregion

    #region EventHandling
    private void GrobplanungListView_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The change is ignored while Neu inserts its row or when the user declines the save prompt.
      if (this.inserting || Speicherabfrage() == false)
      { return; }

      if (this.suchPanel.GrobplanungListView.SelectedItems.Count == 0)
      { this.aktGrobplanung = null; }
      else
      {
        // The Tag holds the record ID that Neu or the panel stored on the row.
        int id = (int)this.suchPanel.GrobplanungListView.SelectedItems[0].Tag;
        BearbeitenVerlassen(true);
        this.aktGrobplanung = new GrobplanungDK(id);
      }

      this.MaskenLaden();
      this.UpdateButtons();
    }
    private void ucAufträge_AuswahlGeändert(object sender, EventArgs e)
    {
      // A record belongs to one order, so changing the order drops it.
      this.aktGrobplanung = null;
      this.MaskenLaden();
      this.UpdateButtons();
    }
    #endregion

    #region ZoomingMethoden
    private void ZoomIn()
    {
      zeichenfläche.ZoomIn();
    }

    private void ZoomOut()
    {
      zeichenfläche.ZoomOut();
    }
    #endregion


    #region private Methoden
    /// <summary>
    /// Refreshes the selected row's cells from aktGrobplanung, found by its ID. It does nothing
    /// when no row is selected.
    /// </summary>
    private void UpdateListViewItem()
    {
      if (this.suchPanel.GrobplanungListView.SelectedItems.Count == 0)
      { return; }

      ListViewItem item = this.suchPanel.GrobplanungListView.FindByTag(this.aktGrobplanung.ID);

      if (item != null)
      {
        this.suchPanel.GrobplanungListView.BeginUpdate();

        // Pads short rows so that the column-indexed writes below stay in range. For example, a
        // row with one sub-item in a five-column list gets four empty cells.
        while (item.SubItems.Count < this.suchPanel.GrobplanungListView.Columns.Count)
        { item.SubItems.Add(""); }

        item.SubItems[this.suchPanel.chErstelltAn.Index].Text = this.aktGrobplanung.ErstelltAn.ToString();
        item.SubItems[this.suchPanel.chGeändertAn.Index].Text = this.aktGrobplanung.GeändertAn.ToString();
        item.SubItems[this.suchPanel.chTyp.Index].Text = this.aktGrobplanung.Typ.ToString();

        // A year below 2, such as DateTime.MinValue in year 1, is treated as unset and shown as an
        // empty cell. The same rule applies to Ende.
        if (this.aktGrobplanung.Start.Year < 2)
        { item.SubItems[this.suchPanel.chVon.Index].Text = ""; }
        else
        { item.SubItems[this.suchPanel.chVon.Index].Text = this.aktGrobplanung.Start.ToString(); }

        if (this.aktGrobplanung.Ende.Year < 2)
        { item.SubItems[this.suchPanel.chBis.Index].Text = ""; }
        else
        { item.SubItems[this.suchPanel.chBis.Index].Text = this.aktGrobplanung.Ende.ToString(); }

        this.suchPanel.GrobplanungListView.EndUpdate();
      }
    }
    #endregion


    #region Toolstripverwaltung
    /// <summary>
    /// Überschreibt die base.OnToolstripItemClick Routine und reagiert auf das KeyPress Event der Toolstrip-Items.
    /// </summary>
    /// <param name="e">ToolStripItemClickedEventArgs</param>
    protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
    {
      // The three form-specific buttons are handled here, and every click is still passed to the
      // base class afterwards.
      if (e.ClickedItem == this.tsZoomingIn)
      { this.ZoomIn(); }
      else if (e.ClickedItem == this.tsZoomingOut)
      { this.ZoomOut(); }
      else if (e.ClickedItem == this.tsVisualisieren)
      { this.Visualisieren(); }

      base.OnToolstripItemClick(e);
    }

    /// <summary>
    /// Setzt die Buttons in der Toolstrip der Form.
    /// </summary>
    protected override void UpdateButtons()
    {
      // Without a record, only creating one is possible, and only when an order is selected.
      if (this.aktGrobplanung == null)
      {
        this.tsNeu.Enabled = (this.suchPanel.Auftrag != null);
        this.tsBearbeiten.Enabled = false;
        this.tsDrucken.Enabled = false;
        this.tsKopieren.Enabled = false;
        this.tsLöschen.Enabled = false;
        this.tsSpeichern.Enabled = false;
        this.tsVerwerfen.Enabled = false;
        this.tsVisualisieren.Enabled = false;
        this.tsZoomingIn.Enabled = false;
        this.tsZoomingOut.Enabled = false;
        this.rbRückwärtsterminierung.Enabled = false;
        this.rbVorwärtsterminierung.Enabled = false;
      }
      else
      {
        this.tsNeu.Enabled = (this.suchPanel.Auftrag != null);
        // List actions need a selected row and no edit in progress. Save and discard need a new or
        // modified record. Scheduling, zoom and direction are available only in edit mode.
        this.tsBearbeiten.Enabled = (this.editiermodus == false && this.suchPanel.GrobplanungListView.SelectedItems.Count != 0);
        this.tsDrucken.Enabled = (this.editiermodus == false && this.suchPanel.GrobplanungListView.SelectedItems.Count != 0);
        this.tsKopieren.Enabled = (this.editiermodus == false && this.suchPanel.GrobplanungListView.SelectedItems.Count != 0);
        this.tsLöschen.Enabled = (this.editiermodus == false && this.suchPanel.GrobplanungListView.SelectedItems.Count != 0);
        this.tsSpeichern.Enabled = (this.aktGrobplanung.IsNew || this.aktGrobplanung.Modified);
        this.tsVerwerfen.Enabled = (this.aktGrobplanung.IsNew || this.aktGrobplanung.Modified);
        this.tsVisualisieren.Enabled = this.editiermodus;
        this.tsZoomingIn.Enabled = this.editiermodus;
        this.tsZoomingOut.Enabled = this.editiermodus;
        this.rbRückwärtsterminierung.Enabled = this.editiermodus;
        this.rbVorwärtsterminierung.Enabled = this.editiermodus;
      }
    }

    /// <summary>
    /// Legt eine neue Grobplanung an 
    /// und prüft vorher
    /// </summary>
    protected override void Neu()
    {
      // Returns without effect when the button is disabled, the user declines the save prompt, or
      // no order is selected.
      if (this.tsNeu.Enabled == false || this.Speicherabfrage() == false || this.suchPanel.Auftrag == null)
      { return; }

      // New records default to forward scheduling.
      this.aktGrobplanung = new GrobplanungDK(this.suchPanel.Auftrag.ID, Planungstyp.vorwärts);
      this.aktGrobplanung.ErstelltAn = DateTime.Now;
      this.aktGrobplanung.GeändertAn = DateTime.Now;

      // An empty string slot for each column gives the row all its cells up front.
      ListViewItem item = new ListViewItem(new string[this.suchPanel.GrobplanungListView.Columns.Count]);
      inserting = true;
      this.suchPanel.GrobplanungListView.Items.Add(item);
      item.Selected = true;
      item.Focused = true;
      // The ID is stored so that UpdateListViewItem and DeleteItem can find this row.
      item.Tag = this.aktGrobplanung.ID;
      item.EnsureVisible();

      inserting = false;

      // MaskenLaden switches edit mode off, so Bearbeiten is called again at the end to leave the
      // new record editable.
      this.Bearbeiten();
      this.UpdateListViewItem();
      this.MaskenLaden();
      this.UpdateButtons();
      this.Bearbeiten();
    }

    /// <summary>
    /// Macht die Maske änderbar
    /// </summary>
    protected override void Bearbeiten()
    {
      this.Editiermodus(true);
      this.UpdateButtons();
    }

    /// <summary>
    /// Verwirft die Änderungen die noch nicht in die Datenbank geschrieben wurden 
    /// und macht den aktuellen Datensatz erneut sichtbar.
    /// </summary>
    protected override void Verwerfen()
    {
      if (this.tsVerwerfen.Enabled == false)
      { return; }

      // After rejecting, a record that was never saved has no database row, so its list row is
      // removed. A saved record's row is refreshed from the restored values instead.
      this.aktGrobplanung.Reject();

      if (this.aktGrobplanung.IsNew)
      { this.suchPanel.GrobplanungListView.DeleteItem(this.aktGrobplanung.ID); }
      else
      { this.UpdateListViewItem(); }

      this.Editiermodus(false);
      this.UpdateButtons();
      this.MaskenLaden();
    }

    /// <summary>
    /// Löscht eine Grobplanung
    /// </summary>
    protected override void Löschen()
    {
      if (this.tsLöschen.Enabled == false || this.aktGrobplanung == null)
      { return; }

      // The record is deleted only after the user confirms with Yes.
      if (MessageBox.Show(this, Sprachtools.Translate("Soll diese Grobplanung wirklich gelöscht werden?"), Sprachtools.Translate("Grobplanung löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        this.aktGrobplanung.Delete();
        this.suchPanel.GrobplanungListView.DeleteItem(this.aktGrobplanung.ID);
      }
    }

    /// <summary>
    /// Speichert die Grobplanung in die Datenbank
    /// </summary>
    protected override bool Speichern()
    {
      // The change timestamp is set before saving so that the stored record and the refreshed row
      // carry it. The method always returns true.
      this.aktGrobplanung.GeändertAn = DateTime.Now;
      this.aktGrobplanung.Save();
      this.UpdateListViewItem();
      return true;
    }

    /// <summary>
    /// Lädt die aktuelle Grobplanung in die Maske
    /// </summary>
    protected override void MaskenLaden()
    {
      // Loading always leaves edit mode first. A record with no positions clears the drawing, and
      // the direction buttons are synced only when positions exist.
      Editiermodus(false);
      if (this.aktGrobplanung != null)
      {
        if (this.aktGrobplanung.Positionen.Count != 0)
        {
          zeichenfläche.GeplantenAuftragAnzeigen(this.aktGrobplanung);
          this.rbVorwärtsterminierung.Checked = (this.aktGrobplanung.Typ == Planungstyp.vorwärts);
        }
        else
        { zeichenfläche.Clear(); }
      }
      else
      { zeichenfläche.Clear(); }
    }
    #endregion


    /// <summary>
    /// Die verwendeten Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The components container holds designer-created parts such as the image list, and
      // disposing it releases them.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Grobplanung));
			this.zeichenfläche = new ScrollablePictureBox();
			this.rbVorwärtsterminierung = new System.Windows.Forms.RadioButton();
			this.rbRückwärtsterminierung = new System.Windows.Forms.RadioButton();
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tpVisualisierung = new System.Windows.Forms.TabPage();
			this.gbAnzeige = new System.Windows.Forms.GroupBox();
			this.gbEinstellungen = new System.Windows.Forms.GroupBox();
			this.dtStart = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.suchPanel = new PPS.Planung.Kapazitätsplanung.GrobplanungSuchPanel();
			this.tsVisualisieren = new System.Windows.Forms.ToolStripButton();
			this.tsZoomingIn = new System.Windows.Forms.ToolStripButton();
			this.tsZoomingOut = new System.Windows.Forms.ToolStripButton();
			this.ilButton = new System.Windows.Forms.ImageList(this.components);
			this.panelDetails.SuspendLayout();
			this.splitterDetails.SuspendLayout();
			this.buttonpanel.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tpVisualisierung.SuspendLayout();
			this.gbAnzeige.SuspendLayout();
			this.gbEinstellungen.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelDetails
			// 
			this.panelDetails.Controls.Add(this.tcFormular);
			this.panelDetails.Location = new System.Drawing.Point(384, 45);
			this.panelDetails.Size = new System.Drawing.Size(634, 658);
			// 
			// splitterDetails
			// 
			this.splitterDetails.Location = new System.Drawing.Point(363, 45);
			this.splitterDetails.MinExtra = 360;
			this.splitterDetails.MinSize = 634;
			this.splitterDetails.Size = new System.Drawing.Size(21, 658);
			// 
			// buttonD
			// 
			this.buttonD.Location = new System.Drawing.Point(0, 626);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(104, 648);
			this.buAbbrechen.Size = new System.Drawing.Size(112, 40);
			this.buAbbrechen.Visible = false;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(216, 648);
			this.buErweitern.Size = new System.Drawing.Size(40, 40);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(8, 648);
			this.buOK.Size = new System.Drawing.Size(96, 40);
			this.buOK.Visible = false;
			// 
			// buttonpanel
			// 
			this.buttonpanel.Location = new System.Drawing.Point(0, 666);
			this.buttonpanel.Size = new System.Drawing.Size(363, 37);
			// 
			// zeichenfläche
			// 
			this.zeichenfläche.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.zeichenfläche.Location = new System.Drawing.Point(3, 17);
			this.zeichenfläche.Name = "zeichenfläche";
			this.zeichenfläche.OffsetX = 0;
			this.zeichenfläche.OffsetY = 0;
			this.zeichenfläche.Size = new System.Drawing.Size(620, 554);
			this.zeichenfläche.TabIndex = 13;
			// 
			// rbVorwärtsterminierung
			// 
			this.rbVorwärtsterminierung.CheckAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.rbVorwärtsterminierung.Checked = true;
			this.rbVorwärtsterminierung.Location = new System.Drawing.Point(212, 24);
			this.rbVorwärtsterminierung.Name = "rbVorwärtsterminierung";
			this.rbVorwärtsterminierung.Size = new System.Drawing.Size(88, 16);
			this.rbVorwärtsterminierung.TabIndex = 16;
			this.rbVorwärtsterminierung.TabStop = true;
			this.rbVorwärtsterminierung.Text = "vorwärts";
			// 
			// rbRückwärtsterminierung
			// 
			this.rbRückwärtsterminierung.CheckAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.rbRückwärtsterminierung.Location = new System.Drawing.Point(308, 24);
			this.rbRückwärtsterminierung.Name = "rbRückwärtsterminierung";
			this.rbRückwärtsterminierung.Size = new System.Drawing.Size(88, 16);
			this.rbRückwärtsterminierung.TabIndex = 17;
			this.rbRückwärtsterminierung.Text = "rückwärts";
			// 
			// tcFormular
			// 
			this.tcFormular.ControlGuid = new System.Guid("f1f976eb-8265-4d6e-a50b-e4d8a4888170");
			this.tcFormular.Controls.Add(this.tpVisualisierung);
			this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcFormular.Location = new System.Drawing.Point(0, 0);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(634, 658);
			this.tcFormular.TabIndex = 47;
			// 
			// tpVisualisierung
			// 
			this.tpVisualisierung.Controls.Add(this.gbAnzeige);
			this.tpVisualisierung.Controls.Add(this.gbEinstellungen);
			this.tpVisualisierung.Location = new System.Drawing.Point(4, 24);
			this.tpVisualisierung.Name = "tpVisualisierung";
			this.tpVisualisierung.Size = new System.Drawing.Size(626, 630);
			this.tpVisualisierung.TabIndex = 0;
			this.tpVisualisierung.Text = "Visualisierung";
			// 
			// gbAnzeige
			// 
			this.gbAnzeige.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gbAnzeige.Controls.Add(this.zeichenfläche);
			this.gbAnzeige.Location = new System.Drawing.Point(0, 56);
			this.gbAnzeige.Name = "gbAnzeige";
			this.gbAnzeige.Size = new System.Drawing.Size(626, 578);
			this.gbAnzeige.TabIndex = 20;
			this.gbAnzeige.TabStop = false;
			this.gbAnzeige.Text = "Anzeige";
			// 
			// gbEinstellungen
			// 
			this.gbEinstellungen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gbEinstellungen.Controls.Add(this.dtStart);
			this.gbEinstellungen.Controls.Add(this.label1);
			this.gbEinstellungen.Controls.Add(this.rbVorwärtsterminierung);
			this.gbEinstellungen.Controls.Add(this.rbRückwärtsterminierung);
			this.gbEinstellungen.Location = new System.Drawing.Point(0, 0);
			this.gbEinstellungen.Name = "gbEinstellungen";
			this.gbEinstellungen.Size = new System.Drawing.Size(626, 56);
			this.gbEinstellungen.TabIndex = 19;
			this.gbEinstellungen.TabStop = false;
			this.gbEinstellungen.Text = "Einstellungen";
			// 
			// dtStart
			// 
			this.dtStart.Algorithmus = 0;
			this.dtStart.CustomFormat = null;
			this.dtStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dtStart.LeftAllign = false;
			this.dtStart.Location = new System.Drawing.Point(64, 24);
			this.dtStart.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dtStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtStart.Name = "dtStart";
			this.dtStart.Protected = false;
			this.dtStart.Size = new System.Drawing.Size(140, 21);
			this.dtStart.TabIndex = 20;
			this.dtStart.TopAllign = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 19;
			this.label1.Text = "Datum";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// suchPanel
			// 
			this.suchPanel.AutomatischeSuche = true;
			this.suchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.suchPanel.Location = new System.Drawing.Point(0, 45);
			this.suchPanel.Name = "suchPanel";
			this.suchPanel.ProtectedSperre = true;
			this.suchPanel.Size = new System.Drawing.Size(363, 621);
			this.suchPanel.SucheBeimStart = true;
			this.suchPanel.TabIndex = 48;
			// 
			// tsVisualisieren
			// 
			this.tsVisualisieren.AutoSize = false;
			this.tsVisualisieren.Image = ((System.Drawing.Image)(resources.GetObject("tsVisualisieren.Image")));
			this.tsVisualisieren.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsVisualisieren.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsVisualisieren.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsVisualisieren.Name = "tsVisualisieren";
			this.tsVisualisieren.Size = new System.Drawing.Size(70, 36);
			this.tsVisualisieren.Text = "Anzeige";
			this.tsVisualisieren.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsVisualisieren.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsVisualisieren.ToolTipText = "Terminiert den ausgewählten Fertigungsauftrag";
			// 
			// tsZoomingIn
			// 
			this.tsZoomingIn.AutoSize = false;
			this.tsZoomingIn.Image = ((System.Drawing.Image)(resources.GetObject("tsZoomingIn.Image")));
			this.tsZoomingIn.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsZoomingIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsZoomingIn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsZoomingIn.Name = "tsZoomingIn";
			this.tsZoomingIn.Size = new System.Drawing.Size(70, 36);
			this.tsZoomingIn.Text = "Vergrößern";
			this.tsZoomingIn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsZoomingIn.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsZoomingIn.ToolTipText = "Vergrößert die Ansicht";
			// 
			// tsZoomingOut
			// 
			this.tsZoomingOut.AutoSize = false;
			this.tsZoomingOut.Image = ((System.Drawing.Image)(resources.GetObject("tsZoomingOut.Image")));
			this.tsZoomingOut.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsZoomingOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsZoomingOut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsZoomingOut.Name = "tsZoomingOut";
			this.tsZoomingOut.Size = new System.Drawing.Size(70, 36);
			this.tsZoomingOut.Text = "Verkleinern";
			this.tsZoomingOut.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsZoomingOut.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsZoomingOut.ToolTipText = "Verkleinert die Ansicht";
			// 
			// ilButton
			// 
			this.ilButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButton.ImageStream")));
			this.ilButton.TransparentColor = System.Drawing.Color.Transparent;
			this.ilButton.Images.SetKeyName(0, "");
			this.ilButton.Images.SetKeyName(1, "");
			this.ilButton.Images.SetKeyName(2, "");
			// 
			// Grobplanung
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.ClientSize = new System.Drawing.Size(1018, 703);
			this.Controls.Add(this.suchPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Grobplanung";
			this.Text = "Grobplanung";
			this.Controls.SetChildIndex(this.panelDetails, 0);
			this.Controls.SetChildIndex(this.splitterDetails, 0);
			this.Controls.SetChildIndex(this.buttonpanel, 0);
			this.Controls.SetChildIndex(this.suchPanel, 0);
			this.panelDetails.ResumeLayout(false);
			this.splitterDetails.ResumeLayout(false);
			this.buttonpanel.ResumeLayout(false);
			this.tcFormular.ResumeLayout(false);
			this.tpVisualisierung.ResumeLayout(false);
			this.gbAnzeige.ResumeLayout(false);
			this.gbEinstellungen.ResumeLayout(false);
			this.ResumeLayout(false);

		}
    #endregion

  }
}
