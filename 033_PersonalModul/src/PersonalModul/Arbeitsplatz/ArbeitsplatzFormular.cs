/*
 * Provides a Windows Forms editor for workplace records. A search panel lists the workplaces, and
 * selecting a row loads an Arbeitsplatz into aktArbeitsplatz. MaskenLaden copies that record into
 * the detail controls, and DatenAusDialog copies the controls back before Save. The toolbar
 * actions are overrides of the base form, and nearly all of them end by refreshing the buttons
 * through UpdateButtons. The inserting flag mutes the list's selection handler while the form
 * itself adds or rewrites rows. The first tab also lists the staff and temporary workers assigned
 * to the workplace, and a current assignment locks the status to Belegt.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using System.Linq;
using System.Text;
using FormularModul;
using Betriebskalender.EinsatzPlanung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using PersonalModul.Unternehmensstruktur;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Arbeitsplatz
{
  public class ArbeitsplatzFormular : ZephirBaseForm3
  {
    /// <summary>
    /// Record currently shown and edited; null when no list row is selected, and every action
    /// checks or relies on it.
    /// </summary>
    private Arbeitsplatz  aktArbeitsplatz;
    /// <summary>
    /// Set by Bearbeiten and cleared when the selection becomes empty; while true, MaskenLaden
    /// fills both tabs instead of only the visible one.
    /// </summary>
    private bool          bearbeiten;
    /// <summary>
    /// True only while this form inserts or rewrites search-list rows, so
    /// ArbeitsplatzListView_SelectedIndexChanged ignores the selection events those changes raise.
    /// </summary>
    private bool          inserting;
    /// <summary>
    /// Search mode from the constructor; it steers the setup in InitForm and is passed to
    /// PrepareButtons on every button refresh.
    /// </summary>
    private bool          suche;
    public  bool Zugeordnet;

    ///<summary>
    /// required designer variable.
    ///</summary>
    private System.ComponentModel.IContainer components;
    private ArbeitsplatzSuchPanel ucSuchPanel;
    private ToolStripButton tsEinsatzplanung;
    private ZephirTabControl tcFormular;
    private TabPage tabPageArbeitsplatz;
    private GroupBox gbPersonal;
    private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvRessourcen;
    private ColumnHeader chNummer;
    private ColumnHeader chName;
    private ColumnHeader chVorname;
    private ColumnHeader chDatumAb;
    private ColumnHeader chDatumBis;
    private GroupBox gbArbeitsplatz;
    private ZephirCheckBox cbMehrfach;
    private WindowsControlLibrary.SpecialControls.EditableComboBox cobRaum;
    private WindowsControlLibrary.SpecialControls.IntegerTextBox tbArbeitsplatznummer;
    private ZephirLabel label4;
    private ZephirLabel laBereich;
    private ZephirLabel label6;
    private ZephirRichTextBox rtbBemerkung;
    private ZephirComboBox cobStatus;
    private ZephirLabel label5;
    private ZephirTextBox tbBezeichnung;
    private ZephirLabel label3;
    private ZephirTextBox tbMatchCode;
    private ZephirLabel label2;
    private ZephirLabel label1;
    private BereichePicker ucBereich;
    private TabPage tabAnlagegüter;
    protected WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvAnlageGut;
    public System.Windows.Forms.ColumnHeader chInventarNr;
    public System.Windows.Forms.ColumnHeader chBezeichnung;
    public System.Windows.Forms.ColumnHeader chKategorie;
    public System.Windows.Forms.ColumnHeader chHersteller;
    public System.Windows.Forms.ColumnHeader chStandort;
    public System.Windows.Forms.ColumnHeader chNutzer;
    public System.Windows.Forms.ColumnHeader chNutzungsdauer;
    public System.Windows.Forms.ColumnHeader chKaufdatum;
    public System.Windows.Forms.ColumnHeader chEinkaufspreis;
    public System.Windows.Forms.ColumnHeader chAnschaffungskosten;

    /// <summary>
    /// Opens the form outside search mode with no preselected workplace number.
    /// </summary>
    public ArbeitsplatzFormular(User User) : this(false, null)
    {
    }

    /// <summary>
    /// InitForm must run first because it builds the controls that the tab visibility and column
    /// calls below work on.
    /// </summary>
    public ArbeitsplatzFormular(bool Suche, string Nummer)
    : base(User.Current, CallaTia.LizenzTyp.Arbeitsplatz, "3A")
    {
      InitForm(Suche, Nummer);

      TabPagesAnzeigeAnpassen(tcFormular, "B0", "B1", null, null, null, null, tabPageArbeitsplatz, tabAnlagegüter, null, null, null, null);

      ucSuchPanel.SpaltenOhneRechtAusblenden();
    }

    /// <summary>
    /// Hands the current record to the base form.
    /// </summary>
    protected override DatabaseLibrary.Base.IDatensatz Datensatz
    {
      get
      {
        return aktArbeitsplatz;
      }
    }

    /// <summary>
    /// Lets a caller, typically in search mode, read the workplace chosen in the form.
    /// </summary>
    public Arbeitsplatz GewaehlterArbeitsplatz
    {
      get
      {
        return aktArbeitsplatz;
      }
    }


    /// <summary>
    /// Walks the assignment rows and treats a row as current when Eintrittsdatum is on or before
    /// the database date and Austrittsdatum is null or not yet past. Example: entry on 1 January,
    /// no exit, today 5 March gives a match. On the first match it forces status Belegt, protects
    /// the combobox and returns; if no row matches, the status is left as it was.
    /// </summary>
    private void ArbeitsplatzBelegt(ZephirDataTable ZDT)
    {
      ZDT.First();

      while (!ZDT.EOF)
      {
        if (
          (ZDT.GetZephirDate("Austrittsdatum") == null && ZDT.GetZephirDate("Eintrittsdatum") <= User.Current.Datenbankverbindung.GetDate())
          || (ZDT.GetZephirDate("Austrittsdatum") >= User.Current.Datenbankverbindung.GetDate() && ZDT.GetZephirDate("Eintrittsdatum") <= User.Current.Datenbankverbindung.GetDate())
          )
        {
          cobStatus.SelectedItem = ArbeitsplatzStatus.Belegt;   
          cobStatus.Protected = true;
          cobStatus.ProtectedSperre = true;
          return;
        }

        ZDT.Next();
      }
    }


    /// <summary>
    /// Does nothing without edit permission, without a record, when the record is already in edit
    /// mode, or without the role's Edit right. An ApplicationException from the edit-mode request
    /// is shown as a notification, and the buttons are refreshed either way.
    /// </summary>
    protected override void Bearbeiten()
    {
      if (!this.PermSet.Edit || aktArbeitsplatz == null || aktArbeitsplatz.Editiermodus
        || !User.Current.RolePermission(this.aktRolle.ToString(), RoleAccess.Edit))
      {
        return;
      }

      try
      {
        bearbeiten = true;
        // The mask is reloaded only when QueryEditmode reports true, so the form shows the record
        // state that edit mode was granted on.
        if (aktArbeitsplatz.QueryEditmode())
        {
          MaskenLaden();
        }
        Editiermodus(true);
        tbArbeitsplatznummer.Focus();
      }
      catch (System.ApplicationException ex)
      {
        ZephirEvents.Notification(ex);
      }

      UpdateButtons();
    }


    /// <summary>
    /// Writes every detail field back into aktArbeitsplatz; Speichern calls it only after all
    /// controls have validated.
    /// </summary>
    private void DatenAusDialog()
    {
      aktArbeitsplatz.Nummer            = tbArbeitsplatznummer.Value;
      aktArbeitsplatz.Bezeichnung       = tbBezeichnung.Text;
      aktArbeitsplatz.MatchCode         = tbMatchCode.Text;
      aktArbeitsplatz.Bereich          = ucBereich.Bereich;
      aktArbeitsplatz.Status            = (ArbeitsplatzStatus)cobStatus.SelectedItem;
      aktArbeitsplatz.Raum              = cobRaum.Text;
      aktArbeitsplatz.Bemerkung         = rtbBemerkung.Text;
      aktArbeitsplatz.MehrfachBelegbar  = cbMehrfach.Checked;
    }


    /// <summary>
    /// Printing has no output for this form.
    /// </summary>
    protected override void Drucken()
    {
    }


    /// <summary>
    /// After the base form toggles the controls, the staff group and the asset tab are always set
    /// read-only, because both only show lists built from assignments.
    /// </summary>
    protected override void Editiermodus(bool Editable)
    {
      base.Editiermodus(Editable);
      SetEditable(gbPersonal, false);
      SetEditable(tabAnlagegüter, false);
    }


    /// <summary>
    /// Designer controls are built first, then the base class is initialised with the search panel
    /// and tab control, then the mask is cleared and the handlers are attached.
    /// </summary>
    private void InitForm(bool Suche, string Nummer)
    {
      InitializeComponent();

      // Without a logged-in user the form keeps only its designer controls, and no handlers or
      // list contents are set up.
      if (User.Current == null) { return; }

      user = WindowsControlLibrary.Benutzerverwaltung.User.Current;

      suche = Suche;
      RolleBeimStartFestlegen("3A", "B0", "B1",null,null,null,null);
      this.SecurityLevel = 2;

      base.InitZephirBaseClass(ucSuchPanel, tcFormular, Suche);
      // Preselects the search list by the number passed to the constructor; null means no
      // preselection.
      ucSuchPanel.VorauswahlSetzen(Nummer);
      this.LeereMaskeLaden(tcFormular);
      UpdateButtons();
      Editiermodus(false);

      // Status choices come from ArbeitsplatzStatus.GetValues; MaskenLaden, Neu and
      // ArbeitsplatzBelegt later select one of these instances.
      cobStatus.Items.AddRange(ArbeitsplatzStatus.GetValues());

      cobRaum.SetContent("Raum", User.Current.Datenbankverbindung, "Raum", "RaumID", "aBezeichnung");

      ChangedHandlerInstallieren(tcFormular);
      this.ucSuchPanel.ArbeitsplatzListView.SelectedIndexChanged  += new EventHandler(ArbeitsplatzListView_SelectedIndexChanged);
      this.ucSuchPanel.ArbeitsplatzListView.ItemActivate          += new EventHandler(ArbeitsplatzListView_ItemActivate);

      this.ucSuchPanel.tbSuche.TextChanged                        += new EventHandler(tbsuche_TextChanged);

      // Puts the overview button at position 6 of the base toolbar.
      toolStripBase.Items.Insert(6, tsEinsatzplanung);

      // With Read rights in search mode, the detail view and extra columns are hidden.
      if (suche && User.Current.RolePermission("3A", RoleAccess.Read))
      {
        buErweitern.Enabled = false;
        this.SetTabControlAnzeigen(false);
        ucSuchPanel.SpaltenAusblenden();
      }

      // This check runs after the search-mode one, so a user with Write rights always gets the
      // extend button and full columns, even in search mode.
      if (User.Current.RolePermission("3A", RoleAccess.Write))
      {
        buErweitern.Enabled = true;
        ucSuchPanel.SpaltenEinblenden();
      }
    }


    /// <summary>
    /// Leaves editing, clears the mask unless pageflag is set, then drops the current record so the
    /// buttons fall back to the no-selection state.
    /// </summary>
    private void KeinArbeitplaetzeAusgewaehlt()
    {
      this.BearbeitenVerlassen(true);

      if (!pageflag)
      {
        this.LeereMaskeLaden(tcFormular);
      }

      aktArbeitsplatz   = null;
      bearbeiten = false;
      UpdateButtons();
    }


    /// <summary>
    /// Saves pending edits first and stops if that save fails. The confirmation defaults to No.
    /// </summary>
    protected override void Kopieren()
    {
      if (!this.PermSet.New || aktArbeitsplatz == null) 
      { 
        return; 
      }

      if (this.editiermodus && !this.Speichern())
      {
        return;
      }

      if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Arbeitsplatz kopieren?")
                          , Sprachtools.S_Achtung
                          , MessageBoxButtons.YesNo
                          , MessageBoxIcon.Question
                          , MessageBoxDefaultButton.Button2)
          != DialogResult.Yes)
      {
        return;
      }


      // The copy constructor makes a new record from the current one, which then replaces it as
      // the edited record.
      aktArbeitsplatz = new Arbeitsplatz(aktArbeitsplatz);

      // The new list row is added with inserting set, so adding it does not reload the record
      // through the selection handler.
      inserting = true;
      ListViewItem lvi = new ListViewItem();
      lvi = ucSuchPanel.ArbeitsplatzListView.InsertNewItem(aktArbeitsplatz.ID);
      lvi.SubItems[0].Text = aktArbeitsplatz.Nummer.ToString();
      inserting = false;

      MaskenLaden();
      UpdateListView();
      tbArbeitsplatznummer.Focus();
      Editiermodus(true);
      // Marks the form as changed so the copy can be saved or discarded right away.
      DatensatzWurdeVerändert();
    }


    /// <summary>
    /// Deletes the record and then the selected list row; if Delete throws an ApplicationException,
    /// the row stays and the error is shown.
    /// </summary>
    protected override void Löschen()
    {
      if (!this.PermSet.New || !tsLöschen.Enabled) 
      { 
        return; 
      }
      
      if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Arbeitsplatz wirklich löschen?")
                          , Sprachtools.S_Achtung
                          , MessageBoxButtons.YesNo
                          , MessageBoxIcon.Question
                          , MessageBoxDefaultButton.Button2)
          == DialogResult.Yes)
      {
        try
        {
          aktArbeitsplatz.Delete();
          // Needs a selected list row, whose Tag holds the ID used to remove it.
          ucSuchPanel.ArbeitsplatzListView.DeleteItem(ucSuchPanel.ArbeitsplatzListView.SelectedItems[0].Tag);
          ucSuchPanel.ArbeitsplatzListView.Focus();
        }
        catch (ApplicationException ex)
        {
          ZephirEvents.Notification(ex);
        }
      }

      UpdateButtons();
    }


    /// <summary>
    /// Fills only the controls of the visible tab, unless bearbeiten is set; then both tabs are
    /// filled so DatenAusDialog reads current values even when the first tab is not shown. A null
    /// record clears the mask.
    /// </summary>
    protected override void MaskenLaden()
    {
      if (aktArbeitsplatz != null)
      {
        if ((tcFormular.SelectedTab == tabPageArbeitsplatz || bearbeiten))
        {
          tbBezeichnung.Text        = aktArbeitsplatz.Bezeichnung;
          tbArbeitsplatznummer.Value= aktArbeitsplatz.Nummer;
          tbMatchCode.Text          = aktArbeitsplatz.MatchCode;
          cobRaum.Text              = aktArbeitsplatz.Raum;
          ucBereich.Bereich        = aktArbeitsplatz.Bereich;
          rtbBemerkung.Text         = aktArbeitsplatz.Bemerkung;
          cobStatus.SelectedItem    = aktArbeitsplatz.Status;
          // Releases the status lock left by the previous record; ArbeitsplatzBelegt sets it again
          // only when a current assignment exists.
          cobStatus.ProtectedSperre = false;
          // Staff and temporary-worker assignments are checked separately, and either one can mark
          // the workplace as occupied.
          ArbeitsplatzBelegt(aktArbeitsplatz.GetPersonalZuordnung());
          ArbeitsplatzBelegt(aktArbeitsplatz.GetLeiharbeiterZuordnung());
          cbMehrfach.Checked        = aktArbeitsplatz.MehrfachBelegbar;

          UpdatePersonalListView();
        }

        if ((tcFormular.SelectedTab == tabAnlagegüter || bearbeiten))
        {
          UpdateAnlagegüterListView();          
        }
      }
      else
      {
        this.LeereMaskeLaden(tcFormular);
      }
    }


    /// <summary>
    /// Needs New rights and a resolved save prompt. It then clears the mask, creates a blank record
    /// with default status Frei, and adds a list row for it without running the selection handler.
    /// </summary>
    protected override void Neu()
    {
      if (!this.PermSet.New) 
      { 
        return; 
      }

      if (!this.Speicherabfrage())
      {
        return;
      }

      this.BearbeitenVerlassen(true);
      this.LeereMaskeLaden(tcFormular);

      Editiermodus(true);

      aktArbeitsplatz   = new Arbeitsplatz();
      tbArbeitsplatznummer.Value = aktArbeitsplatz.Nummer;
      cobStatus.SelectedItem = ArbeitsplatzStatus.Frei;
      inserting = true;
      ListViewItem lvi = new ListViewItem();
      lvi = ucSuchPanel.ArbeitsplatzListView.InsertNewItem(aktArbeitsplatz.ID);
      lvi.SubItems[0].Text = aktArbeitsplatz.Nummer.ToString();
      inserting = false;

      tbArbeitsplatznummer.Focus();
      UpdateButtons();
    }


    /// <summary>
    /// Appends rows without clearing, so UpdatePersonalListView empties the list before calling it
    /// twice. Null dates appear as empty text, and the Tag holds SchichtModellHistorySetID.
    /// </summary>
    private void PersonalListViewFill(ZephirDataTable ZDT)
    {
      ZDT.First();

      while (!ZDT.EOF)
      {
        // Starts each row with one empty sub-item per column, so sub-items can be addressed by the
        // column headers' Index.
        ListViewItem li = new ListViewItem(new string[lvRessourcen.Columns.Count]);

        li.SubItems[chDatumAb.Index].Text  = ZDT.GetZephirDate("Eintrittsdatum") != null ? ZDT.GetZephirDate("Eintrittsdatum").Date.ToShortDateString() : "";
        li.SubItems[chDatumBis.Index].Text = ZDT.GetZephirDate("Austrittsdatum") != null ? ZDT.GetZephirDate("Austrittsdatum").Date.ToShortDateString() : "";
        li.SubItems[chName.Index].Text     = ZDT.GetString("aName");
        li.SubItems[chNummer.Index].Text   = ZDT.GetString("Nummer");
        li.SubItems[chVorname.Index].Text  = ZDT.GetString("aVName");
        li.Tag = ZDT.GetInt64("SchichtModellHistorySetID");

        lvRessourcen.Items.Add(li);

        ZDT.Next();
      }
    }


    protected override void Schnelldrucken()
    {
    }


    /// <summary>
    /// Returns false and only refreshes the buttons when validation fails. On success it saves,
    /// refreshes the buttons and rewrites the list row; an ApplicationException is shown and gives
    /// false.
    /// </summary>
    protected override bool Speichern()
    {
      if (this.ValidateAllControls(this.tcFormular))
      {
        try
        {
          DatenAusDialog();
          aktArbeitsplatz.Save();
          UpdateButtons();

          UpdateListView();
          return true;
        }
        catch (System.ApplicationException ex)
        {
          ZephirEvents.Notification(ex);
          return false;
        }
      }
      else
      {
        UpdateButtons();
        return false;
      }
    }


    /// <summary>
    /// Compares every pair of staff rows, using the displayed dates parsed in the current culture;
    /// an empty start means MinValue and an empty end means MaxValue. A pair counts as overlapping
    /// when either end of one row lies inside the other's range. Example: 01.01–31.03 against
    /// 01.03–open matches because 31.03 lies inside. Only the first match is reported.
    /// </summary>
    private void ÜberschneidungPrüfen()
    {
      DateTime datumAlt1 = new DateTime();
      DateTime datumAlt2 = new DateTime();

      DateTime datumNeu1 = new DateTime();
      DateTime datumNeu2 = new DateTime();

      foreach (ListViewItem item in lvRessourcen.Items)
      {
        datumAlt1 = item.SubItems[chDatumAb.Index].Text != "" ? Convert.ToDateTime(item.SubItems[chDatumAb.Index].Text) : DateTime.MinValue;
        datumAlt2 = item.SubItems[chDatumBis.Index].Text != "" ? Convert.ToDateTime(item.SubItems[chDatumBis.Index].Text) : DateTime.MaxValue;

        foreach (ListViewItem item2 in lvRessourcen.Items)
        {
          datumNeu1 = item2.SubItems[chDatumAb.Index].Text != "" ? Convert.ToDateTime(item2.SubItems[chDatumAb.Index].Text) : DateTime.MinValue;
          datumNeu2 = item2.SubItems[chDatumBis.Index].Text != "" ? Convert.ToDateTime(item2.SubItems[chDatumBis.Index].Text) : DateTime.MaxValue;

          // Skips pairs whose Tag references are equal, which includes each row paired with
          // itself.
          if (item2.Tag != item.Tag)
          {
            if ((datumAlt1 >= datumNeu1 && datumAlt1 <= datumNeu2) || (datumAlt2 >= datumNeu1 && datumAlt2 <= datumNeu2))            
            {
              MessageBox.Show(this, Sprachtools.Translate("Der Arbeitsplatz ist mehrfach durch die Mitarbeiter\n{0} {1} und\n{2} {3}\nbelegt!",
                                                                  item2.SubItems[chVorname.Index].Text,
                                                                  item2.SubItems[chName.Index].Text,
                                                                  item.SubItems[chVorname.Index].Text,
                                                                  item.SubItems[chName.Index].Text), Sprachtools.S_Achtung);
              return;
            }
          }
        }
      }
    }


    /// <summary>
    /// Rebuilds the asset list from the where clause that the record supplies, keyed by
    /// AnlagegutID.
    /// </summary>
    private void UpdateAnlagegüterListView()
    {
      lvAnlageGut.Empty();
      string whereClause = aktArbeitsplatz.GetAnlagegüterZuordnung();
      this.lvAnlageGut.Init(User.Current.Datenbankverbindung, whereClause, "AnlagegutID", 500);
    }


    /// <summary>
    /// Save and discard are enabled only for a modified or new record, and edit only when a record
    /// exists and the form is not editing. The shared base rules for search mode and the list then
    /// adjust the result.
    /// </summary>
    protected override void UpdateButtons()
    {
      bool modified = aktArbeitsplatz != null && (aktArbeitsplatz.Modified || aktArbeitsplatz.IsNew);
      this.tsVerwerfen.Enabled = modified;
      this.tsSpeichern.Enabled = modified;
      this.tsBearbeiten.Enabled = aktArbeitsplatz != null && !this.editiermodus;


      if (aktArbeitsplatz != null)
      {
        tsLöschen.Enabled = true;
        tsKopieren.Enabled = true;
      }
      else
      {
        this.tsBearbeiten.Enabled = false;
        tsLöschen.Enabled = false;
        tsNeu.Enabled = true;
        tsKopieren.Enabled = false;
      }

      this.PrepareButtons(suche);
      this.ButtonsAnpassen(ucSuchPanel.LVArbeitsplatz, this.tsBearbeiten);
    }


    /// <summary>
    /// Rewrites the search-list row of the current record with inserting set, so the row changes
    /// and re-sort raise no reload.
    /// </summary>
    private void UpdateListView()
    {
      inserting = true;

      ListViewItem item = ucSuchPanel.ArbeitsplatzListView.FindByTag(aktArbeitsplatz.ID);
      if (item != null)
      {
        // Pads the row to the list's column count, because rows added by Neu or Kopieren have only
        // the number sub-item.
        while (item.SubItems.Count < ucSuchPanel.ArbeitsplatzListView.Columns.Count)
        {
          item.SubItems.Add("");
        }

        item.SubItems[0].Text = aktArbeitsplatz.Nummer.ToString();
        item.SubItems[1].Text = aktArbeitsplatz.MatchCode.ToString();
        item.SubItems[2].Text = aktArbeitsplatz.Bezeichnung.ToString();
        item.SubItems[3].Text = aktArbeitsplatz.Bereich == null ? "" : aktArbeitsplatz.Bereich.Bezeichnung;
        item.SubItems[4].Text = aktArbeitsplatz.Status.Bezeichnung;
        item.SubItems[5].Text = aktArbeitsplatz.MehrfachBelegbar ? Sprachtools.Translate("ja") : Sprachtools.Translate("nein");
        // Re-sorts by number ascending after every update.
        ucSuchPanel.ArbeitsplatzListView.SortBy(0, true);
      }

      inserting = false;
    }


    /// <summary>
    /// Clears the staff list, then adds staff and temporary-worker rows in that order.
    /// </summary>
    private void UpdatePersonalListView()
    {
      lvRessourcen.Empty();

      PersonalListViewFill(aktArbeitsplatz.GetPersonalZuordnung());
      PersonalListViewFill(aktArbeitsplatz.GetLeiharbeiterZuordnung());
    }


    /// <summary>
    /// Rejects changes only while editing with discard enabled and the record modified; otherwise
    /// it only leaves edit mode.
    /// </summary>
    protected override void Verwerfen()
    {
      if (this.editiermodus && this.tsVerwerfen.Enabled && aktArbeitsplatz.Modified)
      {
        aktArbeitsplatz.Reject();
        Editiermodus(false);

        // When the rejected record is flagged Deleted, its list row is removed by ID.
        if (aktArbeitsplatz.Deleted)
        {
          ucSuchPanel.ArbeitsplatzListView.DeleteItem(aktArbeitsplatz.ID);
        }
      }
      else
      {
        Editiermodus(false);
      }

      UpdateButtons();
    }


    /// <summary>
    /// Activating a row starts editing unless editing is already active.
    /// </summary>
    private void ArbeitsplatzListView_ItemActivate(object sender, EventArgs e)
    {
      if (!this.editiermodus)
      {
        this.Bearbeiten();
      }
    }


    /// <summary>
    /// Ignored while the form inserts rows or when the user cancels the save prompt. A selected row
    /// loads its record by the integer ID in its Tag; an empty selection clears the form.
    /// </summary>
    private void ArbeitsplatzListView_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (inserting || !this.Speicherabfrage()) 
      { 
        return; 
      }
      
      if (ucSuchPanel.ArbeitsplatzListView.SelectedItems.Count > 0)
      {
        if (!pageflag)
        {
          Editiermodus(false);
        }
        aktArbeitsplatz    = new Arbeitsplatz((int)ucSuchPanel.ArbeitsplatzListView.Items[ucSuchPanel.ArbeitsplatzListView.SelectedIndices[0]].Tag);
        MaskenLaden();
      }
      else
      {
        KeinArbeitplaetzeAusgewaehlt();
      }

      UpdateButtons();
    }


    /// <summary>
    /// Checks for overlaps only in edit mode and only when the box is being cleared on a record
    /// stored as multiply assignable. The check only warns and does not restore the box.
    /// </summary>
    private void cbMehrfach_CheckedChanged(object sender, System.EventArgs e)
    {
      if (aktArbeitsplatz == null || !editiermodus)
      {
        return;
      }

      //wenn checkbox deaktiviert wird
      if (!cbMehrfach.Checked && aktArbeitsplatz.MehrfachBelegbar)
      {
        ÜberschneidungPrüfen();
      }
    }


    /// <summary>
    /// The overview button opens the deployment-planning form as an MDI child with workplaces
    /// active; every other button goes to the base handling.
    /// </summary>
    protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
    {

      if (e.ClickedItem == tsEinsatzplanung)
      {
        MdiHelper.AddChild(new EinsatzPlanungFormular(User.Current) { ArbeitsplätzeAktiv = true });
      }

      else
      {
        base.OnToolstripItemClick(e);
      }
    }


    /// <summary>
    /// Typing in the search box while editing ends the record's edit mode.
    /// </summary>
    private void tbsuche_TextChanged(object sender, EventArgs e)
    {
      if (this.editiermodus)
      {
        aktArbeitsplatz.LeaveEditmode();
      }
    }


    /// <summary>
    /// Shows the type of the chosen area as the label, or the default label when no area is chosen.
    /// Any exception also falls back to the default label.
    /// </summary>
    private void ucBereich_AuswahlGeändert(object sender, EventArgs e)
    {
      if (aktArbeitsplatz == null)
      {
        return;
      }

      try
      {
        if (ucBereich.Bereich != null)
        {
          laBereich.Text = ucBereich.Bereich.GetBereichTypByID(ucBereich.Bereich.typID);
        }
        else
        {
          laBereich.Text = Sprachtools.Translate("Bereich");
        }

        // The record is marked changed only in edit mode and only when the chosen area differs
        // from the record's area.
        if (this.editiermodus && ucBereich.Bereich != aktArbeitsplatz.Bereich)
        {
          DatensatzWurdeVerändert(null, null);
        }


      }
      catch (Exception)
      {
        laBereich.Text = Sprachtools.Translate("Bereich");
      }
    }
    #region "Windows Form Designer generated code"

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container only on explicit disposal, then lets the base form release
      // its own resources.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArbeitsplatzFormular));
      this.tsEinsatzplanung = new System.Windows.Forms.ToolStripButton();
      this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
      this.tabPageArbeitsplatz = new System.Windows.Forms.TabPage();
      this.gbPersonal = new System.Windows.Forms.GroupBox();
      this.lvRessourcen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
      this.chNummer = new System.Windows.Forms.ColumnHeader();
      this.chName = new System.Windows.Forms.ColumnHeader();
      this.chVorname = new System.Windows.Forms.ColumnHeader();
      this.chDatumAb = new System.Windows.Forms.ColumnHeader();
      this.chDatumBis = new System.Windows.Forms.ColumnHeader();
      this.gbArbeitsplatz = new System.Windows.Forms.GroupBox();
      this.cbMehrfach = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.cobRaum = new WindowsControlLibrary.SpecialControls.EditableComboBox();
      this.tbArbeitsplatznummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
      this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.laBereich = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.rtbBemerkung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
      this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbMatchCode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tabAnlagegüter = new System.Windows.Forms.TabPage();
      this.lvAnlageGut = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
      this.chInventarNr = new System.Windows.Forms.ColumnHeader();
      this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
      this.chKategorie = new System.Windows.Forms.ColumnHeader();
      this.chHersteller = new System.Windows.Forms.ColumnHeader();
      this.chStandort = new System.Windows.Forms.ColumnHeader();
      this.chNutzer = new System.Windows.Forms.ColumnHeader();
      this.chNutzungsdauer = new System.Windows.Forms.ColumnHeader();
      this.chKaufdatum = new System.Windows.Forms.ColumnHeader();
      this.chEinkaufspreis = new System.Windows.Forms.ColumnHeader();
      this.chAnschaffungskosten = new System.Windows.Forms.ColumnHeader();
      this.ucSuchPanel = new PersonalModul.Arbeitsplatz.ArbeitsplatzSuchPanel();
      this.ucBereich = new PersonalModul.Unternehmensstruktur.BereichePicker();
      this.panelDetails.SuspendLayout();
      this.splitterDetails.SuspendLayout();
      this.buttonpanel.SuspendLayout();
      this.tcFormular.SuspendLayout();
      this.tabPageArbeitsplatz.SuspendLayout();
      this.gbPersonal.SuspendLayout();
      this.gbArbeitsplatz.SuspendLayout();
      this.tabAnlagegüter.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelDetails
      // 
      this.panelDetails.Controls.Add(this.tcFormular);
      this.panelDetails.Location = new System.Drawing.Point(463, 45);
      this.panelDetails.Size = new System.Drawing.Size(529, 592);
      // 
      // splitterDetails
      // 
      this.splitterDetails.Location = new System.Drawing.Point(442, 45);
      this.splitterDetails.MinExtra = 442;
      this.splitterDetails.MinSize = 529;
      this.splitterDetails.Size = new System.Drawing.Size(21, 592);
      // 
      // buttonD
      // 
      this.buttonD.Location = new System.Drawing.Point(0, 814);
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(320, 6);
      this.buAbbrechen.TabIndex = 4;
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
      this.buErweitern.Location = new System.Drawing.Point(400, 608);
      this.buErweitern.TabIndex = 5;
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(240, 6);
      this.buOK.TabIndex = 3;
      // 
      // buttonpanel
      // 
      this.buttonpanel.Location = new System.Drawing.Point(0, 600);
      this.buttonpanel.Size = new System.Drawing.Size(442, 37);
      // 
      // tsEinsatzplanung
      // 
      this.tsEinsatzplanung.AutoSize = false;
      this.tsEinsatzplanung.Image = ((System.Drawing.Image)(resources.GetObject("tsEinsatzplanung.Image")));
      this.tsEinsatzplanung.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
      this.tsEinsatzplanung.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.tsEinsatzplanung.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.tsEinsatzplanung.Name = "tsEinsatzplanung";
      this.tsEinsatzplanung.Size = new System.Drawing.Size(70, 36);
      this.tsEinsatzplanung.Text = "Übersicht";
      this.tsEinsatzplanung.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
      this.tsEinsatzplanung.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
      // 
      // tcFormular
      // 
      this.tcFormular.ControlGuid = new System.Guid("1b905bda-bab3-4c95-94f8-160e8ded4449");
      this.tcFormular.Controls.Add(this.tabPageArbeitsplatz);
      this.tcFormular.Controls.Add(this.tabAnlagegüter);
      this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tcFormular.Location = new System.Drawing.Point(0, 0);
      this.tcFormular.Name = "tcFormular";
      this.tcFormular.SelectedIndex = 0;
      this.tcFormular.Size = new System.Drawing.Size(529, 592);
      this.tcFormular.TabIndex = 1;
      // 
      // tabPageArbeitsplatz
      // 
      this.tabPageArbeitsplatz.Controls.Add(this.gbPersonal);
      this.tabPageArbeitsplatz.Controls.Add(this.gbArbeitsplatz);
      this.tabPageArbeitsplatz.Location = new System.Drawing.Point(4, 24);
      this.tabPageArbeitsplatz.Name = "tabPageArbeitsplatz";
      this.tabPageArbeitsplatz.Size = new System.Drawing.Size(521, 564);
      this.tabPageArbeitsplatz.TabIndex = 0;
      this.tabPageArbeitsplatz.Text = "Arbeitsplatz";
      // 
      // gbPersonal
      // 
      this.gbPersonal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gbPersonal.Controls.Add(this.lvRessourcen);
      this.gbPersonal.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.gbPersonal.Location = new System.Drawing.Point(0, 264);
      this.gbPersonal.Name = "gbPersonal";
      this.gbPersonal.Size = new System.Drawing.Size(518, 278);
      this.gbPersonal.TabIndex = 1;
      this.gbPersonal.TabStop = false;
      this.gbPersonal.Text = "zugeordnetes Personal";
      // 
      // lvRessourcen
      // 
      this.lvRessourcen.AllowColumnReorder = true;
      this.lvRessourcen.BackColor = System.Drawing.SystemColors.Window;
      this.lvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chName,
            this.chVorname,
            this.chDatumAb,
            this.chDatumBis});
      this.lvRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvRessourcen.FullRowSelect = true;
      this.lvRessourcen.GridLines = true;
      this.lvRessourcen.HideSelection = false;
      this.lvRessourcen.Location = new System.Drawing.Point(3, 17);
      this.lvRessourcen.MultiSelect = true;
      this.lvRessourcen.Name = "lvRessourcen";
      this.lvRessourcen.Protected = false;
      this.lvRessourcen.RecoverBackgroundColor = System.Drawing.Color.Empty;
      this.lvRessourcen.RecoverConditions = new bool[5];
      this.lvRessourcen.RecoverIndexes = new int[] {
        -1,
        -1};
      this.lvRessourcen.RecoverText = "";
      this.lvRessourcen.Size = new System.Drawing.Size(512, 258);
      this.lvRessourcen.SpalteAnpassen = true;
      this.lvRessourcen.SpaltenGeschützt = new int[5];
      this.lvRessourcen.TabIndex = 0;
      this.lvRessourcen.UseCompatibleStateImageBehavior = false;
      this.lvRessourcen.View = System.Windows.Forms.View.Details;
      // 
      // chNummer
      // 
      this.chNummer.Text = "Nummer";
      this.chNummer.Width = 62;
      // 
      // chName
      // 
      this.chName.Text = "Nachname";
      this.chName.Width = 151;
      // 
      // chVorname
      // 
      this.chVorname.Text = "Vorname";
      this.chVorname.Width = 130;
      // 
      // chDatumAb
      // 
      this.chDatumAb.Text = "ab Datum";
      this.chDatumAb.Width = 74;
      // 
      // chDatumBis
      // 
      this.chDatumBis.Text = "bis Datum";
      this.chDatumBis.Width = 75;
      // 
      // gbArbeitsplatz
      // 
      this.gbArbeitsplatz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gbArbeitsplatz.Controls.Add(this.cbMehrfach);
      this.gbArbeitsplatz.Controls.Add(this.cobRaum);
      this.gbArbeitsplatz.Controls.Add(this.tbArbeitsplatznummer);
      this.gbArbeitsplatz.Controls.Add(this.label4);
      this.gbArbeitsplatz.Controls.Add(this.laBereich);
      this.gbArbeitsplatz.Controls.Add(this.label6);
      this.gbArbeitsplatz.Controls.Add(this.rtbBemerkung);
      this.gbArbeitsplatz.Controls.Add(this.cobStatus);
      this.gbArbeitsplatz.Controls.Add(this.label5);
      this.gbArbeitsplatz.Controls.Add(this.tbBezeichnung);
      this.gbArbeitsplatz.Controls.Add(this.label3);
      this.gbArbeitsplatz.Controls.Add(this.tbMatchCode);
      this.gbArbeitsplatz.Controls.Add(this.label2);
      this.gbArbeitsplatz.Controls.Add(this.label1);
      this.gbArbeitsplatz.Controls.Add(this.ucBereich);
      this.gbArbeitsplatz.Location = new System.Drawing.Point(0, 0);
      this.gbArbeitsplatz.Name = "gbArbeitsplatz";
      this.gbArbeitsplatz.Size = new System.Drawing.Size(518, 264);
      this.gbArbeitsplatz.TabIndex = 0;
      this.gbArbeitsplatz.TabStop = false;
      this.gbArbeitsplatz.Text = "Allgemein";
      // 
      // cbMehrfach
      // 
      this.cbMehrfach.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.cbMehrfach.Location = new System.Drawing.Point(109, 152);
      this.cbMehrfach.Name = "cbMehrfach";
      this.cbMehrfach.ProtectedHelperMessage = null;
      this.cbMehrfach.Size = new System.Drawing.Size(184, 24);
      this.cbMehrfach.TabIndex = 18;
      this.cbMehrfach.Text = "mehrfach belegbar";
      this.cbMehrfach.CheckedChanged += new System.EventHandler(this.cbMehrfach_CheckedChanged);
      // 
      // cobRaum
      // 
      this.cobRaum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cobRaum.Location = new System.Drawing.Point(349, 121);
      this.cobRaum.Name = "cobRaum";
      this.cobRaum.SelectedID = 0;
      this.cobRaum.Size = new System.Drawing.Size(166, 23);
      this.cobRaum.Sorted = true;
      this.cobRaum.TabIndex = 5;
      // 
      // tbArbeitsplatznummer
      // 
      this.tbArbeitsplatznummer.Location = new System.Drawing.Point(109, 24);
      this.tbArbeitsplatznummer.MaxLength = 32767;
      this.tbArbeitsplatznummer.MinValue = 0;
      this.tbArbeitsplatznummer.Name = "tbArbeitsplatznummer";
      this.tbArbeitsplatznummer.Size = new System.Drawing.Size(112, 21);
      this.tbArbeitsplatznummer.TabIndex = 0;
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(274, 120);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(72, 23);
      this.label4.TabIndex = 17;
      this.label4.Text = "Raum";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // laBereich
      // 
      this.laBereich.Location = new System.Drawing.Point(4, 88);
      this.laBereich.Name = "laBereich";
      this.laBereich.Size = new System.Drawing.Size(86, 22);
      this.laBereich.TabIndex = 16;
      this.laBereich.Text = "Bereich";
      this.laBereich.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(4, 176);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(80, 16);
      this.label6.TabIndex = 11;
      this.label6.Text = "Bemerkung";
      this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // rtbBemerkung
      // 
      this.rtbBemerkung.AcceptsTab = true;
      this.rtbBemerkung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.rtbBemerkung.BilderNichtMöglich = false;
      this.rtbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
      this.rtbBemerkung.HideSelection = false;
      this.rtbBemerkung.IsBeschreibung = true;
      this.rtbBemerkung.Location = new System.Drawing.Point(109, 176);
      this.rtbBemerkung.Maxspeicherplatz = 0;
      this.rtbBemerkung.Name = "rtbBemerkung";
      this.rtbBemerkung.Palette = null;
      this.rtbBemerkung.Protected = false;
      this.rtbBemerkung.Size = new System.Drawing.Size(406, 80);
      this.rtbBemerkung.TabIndex = 6;
      this.rtbBemerkung.TabStop = false;
      this.rtbBemerkung.Text = "";
      // 
      // cobStatus
      // 
      this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobStatus.Location = new System.Drawing.Point(109, 120);
      this.cobStatus.Name = "cobStatus";
      this.cobStatus.SelectedID = 0;
      this.cobStatus.Size = new System.Drawing.Size(112, 23);
      this.cobStatus.TabIndex = 4;
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(4, 120);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(48, 23);
      this.label5.TabIndex = 8;
      this.label5.Text = "Status";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbBezeichnung
      // 
      this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbBezeichnung.Location = new System.Drawing.Point(109, 56);
      this.tbBezeichnung.MaxLength = 32767;
      this.tbBezeichnung.Name = "tbBezeichnung";
      this.tbBezeichnung.Size = new System.Drawing.Size(406, 21);
      this.tbBezeichnung.TabIndex = 2;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(4, 56);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(85, 23);
      this.label3.TabIndex = 4;
      this.label3.Text = "Bezeichnung";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbMatchCode
      // 
      this.tbMatchCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbMatchCode.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbMatchCode.Location = new System.Drawing.Point(349, 24);
      this.tbMatchCode.MaxLength = 32767;
      this.tbMatchCode.Name = "tbMatchCode";
      this.tbMatchCode.Size = new System.Drawing.Size(166, 21);
      this.tbMatchCode.TabIndex = 1;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(274, 24);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(72, 23);
      this.label2.TabIndex = 2;
      this.label2.Text = "Matchcode";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(4, 24);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(56, 23);
      this.label1.TabIndex = 0;
      this.label1.Text = "Nummer";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tabAnlagegüter
      // 
      this.tabAnlagegüter.Controls.Add(this.lvAnlageGut);
      this.tabAnlagegüter.Location = new System.Drawing.Point(4, 24);
      this.tabAnlagegüter.Name = "tabAnlagegüter";
      this.tabAnlagegüter.Size = new System.Drawing.Size(411, 564);
      this.tabAnlagegüter.TabIndex = 1;
      this.tabAnlagegüter.Text = "Anlagegüter";
      // 
      // lvAnlageGut
      // 
      this.lvAnlageGut.AllowColumnReorder = true;
      this.lvAnlageGut.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lvAnlageGut.BackColor = System.Drawing.SystemColors.Window;
      this.lvAnlageGut.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chInventarNr,
            this.chBezeichnung,
            this.chKategorie,
            this.chHersteller,
            this.chStandort,
            this.chNutzer,
            this.chNutzungsdauer,
            this.chKaufdatum,
            this.chEinkaufspreis,
            this.chAnschaffungskosten});
      this.lvAnlageGut.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.lvAnlageGut.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvAnlageGut.FullRowSelect = true;
      this.lvAnlageGut.GridLines = true;
      this.lvAnlageGut.HideSelection = false;
      this.lvAnlageGut.Location = new System.Drawing.Point(3, 4);
      this.lvAnlageGut.Name = "lvAnlageGut";
      this.lvAnlageGut.Protected = false;
      this.lvAnlageGut.RecoverBackgroundColor = System.Drawing.Color.Empty;
      this.lvAnlageGut.RecoverConditions = new bool[5];
      this.lvAnlageGut.RecoverIndexes = new int[] {
        -1,
        -1};
      this.lvAnlageGut.RecoverText = "";
      this.lvAnlageGut.SekundärSortierung = null;
      this.lvAnlageGut.Size = new System.Drawing.Size(528, 557);
      this.lvAnlageGut.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.lvAnlageGut.SpalteAnpassen = true;
      this.lvAnlageGut.SpaltenGeschützt = new int[10];
      this.lvAnlageGut.TabIndex = 4;
      this.lvAnlageGut.UseCompatibleStateImageBehavior = false;
      this.lvAnlageGut.View = System.Windows.Forms.View.Details;
      this.lvAnlageGut.ZweiteSortierungZulassen = true;
      // 
      // chInventarNr
      // 
      this.chInventarNr.Text = "InventarNr";
      this.chInventarNr.Width = 82;
      // 
      // chBezeichnung
      // 
      this.chBezeichnung.Text = "Bezeichnung";
      this.chBezeichnung.Width = 95;
      // 
      // chKategorie
      // 
      this.chKategorie.Text = "Kategorie";
      this.chKategorie.Width = 85;
      // 
      // chHersteller
      // 
      this.chHersteller.Text = "Hersteller";
      this.chHersteller.Width = 82;
      // 
      // chStandort
      // 
      this.chStandort.Text = "Standort";
      this.chStandort.Width = 68;
      // 
      // chNutzer
      // 
      this.chNutzer.Text = "Nutzer";
      this.chNutzer.Width = 73;
      // 
      // chNutzungsdauer
      // 
      this.chNutzungsdauer.Text = "Nutzungsdauer";
      this.chNutzungsdauer.Width = 81;
      // 
      // chKaufdatum
      // 
      this.chKaufdatum.Text = "Kaufdatum";
      this.chKaufdatum.Width = 81;
      // 
      // chEinkaufspreis
      // 
      this.chEinkaufspreis.Text = "Einkaufspreis";
      this.chEinkaufspreis.Width = 89;
      // 
      // chAnschaffungskosten
      // 
      this.chAnschaffungskosten.Text = "Anschaffungskosten";
      this.chAnschaffungskosten.Width = 128;
      // 
      // ucSuchPanel
      // 
      this.ucSuchPanel.AutomatischeSuche = true;
      this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ucSuchPanel.Location = new System.Drawing.Point(0, 45);
      this.ucSuchPanel.Name = "ucSuchPanel";
      this.ucSuchPanel.ProtectedSperre = true;
      this.ucSuchPanel.Size = new System.Drawing.Size(442, 555);
      this.ucSuchPanel.SucheBeimStart = true;
      this.ucSuchPanel.TabIndex = 0;
      // 
      // ucBereich
      // 
      this.ucBereich.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ucBereich.Location = new System.Drawing.Point(109, 88);
      this.ucBereich.Name = "ucBereich";
      this.ucBereich.Size = new System.Drawing.Size(406, 22);
      this.ucBereich.TabIndex = 3;
      this.ucBereich.AuswahlGeändert += new System.EventHandler(this.ucBereich_AuswahlGeändert);
      // 
      // ArbeitsplatzFormular
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.ClientSize = new System.Drawing.Size(992, 637);
      this.Controls.Add(this.ucSuchPanel);
      this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "ArbeitsplatzFormular";
      this.Text = "Arbeitsplatz";
      this.Controls.SetChildIndex(this.panelDetails, 0);
      this.Controls.SetChildIndex(this.splitterDetails, 0);
      this.Controls.SetChildIndex(this.buttonpanel, 0);
      this.Controls.SetChildIndex(this.ucSuchPanel, 0);
      this.panelDetails.ResumeLayout(false);
      this.splitterDetails.ResumeLayout(false);
      this.buttonpanel.ResumeLayout(false);
      this.tcFormular.ResumeLayout(false);
      this.tabPageArbeitsplatz.ResumeLayout(false);
      this.gbPersonal.ResumeLayout(false);
      this.gbArbeitsplatz.ResumeLayout(false);
      this.gbArbeitsplatz.PerformLayout();
      this.tabAnlagegüter.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
