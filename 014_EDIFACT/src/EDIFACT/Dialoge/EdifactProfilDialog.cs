/*
 * Browses EDIFACT profiles: the search panel on the left holds the current selection, and each
 * selection change reloads the tab pages on the right through DatenEintragen. DatenEintragen loads
 * the profile XML, rebuilds the structure tree and fills the read-only fields. A profile type of
 * "rahmen" shows syntax, recipient and message-list data, and any other type shows single-message
 * data instead. Neu and Bearbeiten open the mapping editor as a modal dialog, then run the panel's
 * search again and move the selection in its list, so the data shown always follows the panel's
 * current item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using DatabaseLibrary;
using EDIFACT.Controls;
using EDIFACT.Tools;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.TreeListView;
using CallaTia;


namespace EDIFACT.Dialoge
{
  public class EdifactProfilDialog : WindowsControlLibrary.Base.ZephirFormular2
  {
    private System.ComponentModel.IContainer components;
    private ZephirTabControl tabControl2;
    /// <summary>
    /// Single source of the selected profile's ID, name and type; every property and load below
    /// reads from it.
    /// </summary>
    private EdifactProfilSuchPanel edifactProfilSuchPanel1;
    // Menüpunkte, deren Text und Tastenkürzel der Designer setzt (ZephirFormular2 hat sie nicht)
    private MenuItem miNeu = new MenuItem(), miBearbeiten = new MenuItem(), miKopieren = new MenuItem(), miLöschen = new MenuItem();
    private TreeListView tlvEdifactStruktur;
    private ColumnHeader colStruktur;
    private ColumnHeader colZuordnung;
    private TabPage tabEdiffact;
    private TabPage tabAllgemein;
    private ZephirListView lvNachrichten;
    private GroupBox groupBox1;
    private ZephirLabel label1;
    private ZephirLabel label2;
    private ZephirTextBox tbProfilNr;
    private ZephirTextBox tbProfilName;
    private ZephirTextBox tbSyntaxIdentifier;
    private ZephirTextBox tbSyntaxVersion;
    private ColumnHeader colNachrichtenNr;
    private ColumnHeader colNachrichtenTyp;
    private ColumnHeader colNachrichtenVersion;
    private ColumnHeader colNachrichtenProfil;
    private ImageList imageList1;
    private ZephirTextBox tbReleaseNummer;
    private ZephirTextBox tbEmpfängerID;
    private ZephirTextBox tbEmpfängerName;
    private GroupBox gbNachrichten;
    private GroupBox gbSyntax;
    private ZephirLabel labelRelease;
    private ZephirLabel labelIdentifier;
    private ZephirLabel labelVersion;
    private ZephirLabel label3;
    private GroupBox gbEmpfänger;
    private ZephirTextBox tbProfilTyp;
    private ZephirLabel labelEmpfänger;
    private GroupBox gbNachrichtenInfo;
    private ZephirLabel label5;
    private ZephirTextBox tbNachrichtenTyp;
    private ZephirLabel label6;
    private ZephirTextBox tbNachrichtenVersion;
    private ZephirLabel label4;
    private ZephirTextBox tbNachrichtenRelease;
    private ZephirLabel label8;
    private ZephirTextBox tbAufsichtsbehörde;
    private ZephirTextBox tbZephirObjekt;
    private ZephirLabel label7;
    private System.Windows.Forms.ColumnHeader colNachrichtenPos;
    /// <summary>
    /// Forwards to the panel's active list, so the handlers wired in the constructors go to
    /// whichever list the panel exposes at construction time.
    /// </summary>
    protected ZephirListView LvProfil
    {
      get { return edifactProfilSuchPanel1.ActiveListView; }
    }
    
    public string ProfilName
    {
      get { return edifactProfilSuchPanel1.ProfilName; }
    }

    public string ProfilTyp
    {
      get { return edifactProfilSuchPanel1.ProfilTyp; }
    }
    public int ProfilID
    {
      get { return edifactProfilSuchPanel1.ProfilID; }
    }
    /// <summary>
    /// Column mapping handed to EdifactParser.EdifactStrukturAusProfil; its struktur member also
    /// selects the root item's sub-item whose text DatenEintragen overwrites.
    /// </summary>
    private TreeListViewColumnIndex tlvCI = new TreeListViewColumnIndex(0, 2, 3, 4, 5, 6, 7, 1, 8);

    /// <summary>
    /// This overload neither sets a profile type nor fills the tabs, so the first load happens on
    /// the first selection change.
    /// </summary>
    public EdifactProfilDialog(User user) : base(CallaTia.LizenzTyp.EDIFACTDialog, "43")
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      //Profilsuchsteuerelement setzen
      InitZephirBaseClass(edifactProfilSuchPanel1, tabControl2, true);

      // Selects which manual section the base form opens for this dialog.
      this.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.EdifactProfile;

      LvProfil.DoubleClick += lvProfil_DoubleClick;
      LvProfil.SelectedIndexChanged += LvProfil_SelectedIndexChanged;
    }

    public EdifactProfilDialog(User user, string profilTyp) : base(CallaTia.LizenzTyp.EDIFACTProfilAllgemein, "43")
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // The type is stored on the panel before the panel is handed to InitZephirBaseClass, so the
      // panel carries it from that call on.
      edifactProfilSuchPanel1.ProfilTyp = profilTyp;
      //Profilsuchsteuerelement setzen
      InitZephirBaseClass(edifactProfilSuchPanel1, tabControl2, true);


      //Doubleclick Ereignis handler
      LvProfil.DoubleClick += lvProfil_DoubleClick;
      LvProfil.SelectedIndexChanged += LvProfil_SelectedIndexChanged;

      //Bezeichnungen setzen
      ProfilBezeichnungenSetzen(profilTyp);

      //Daten eintragen
      if (LvProfil.Items.Count > 0)
      {
        // Skipped when the search found nothing, since DatenEintragen reads the selected profile's
        // ID.
        DatenEintragen();
      }
    }


    /// <summary>
    /// Opens an empty mapping editor whose mode follows the panel's profile type, then searches
    /// again and selects in the refreshed list.
    /// </summary>
    protected override void Neu()
    {
      try
      {
        if (ProfilTyp.Equals("rahmen"))
        {
          using (EdifactMappingEditor m = new EdifactMappingEditor(this.user, EdifactEnums.Bearbeitungstyp.rahmen))
          {
            // The dialog is shown only when the freshly constructed editor's DialogResult is not
            // Cancel.
            if (m.DialogResult != DialogResult.Cancel)
            {
              m.ShowDialog(this);
            }
          }
        }
        else
        {
          using (EdifactMappingEditor m = new EdifactMappingEditor(this.user, EdifactEnums.Bearbeitungstyp.nachricht))
          {
            if (m.DialogResult != DialogResult.Cancel)
            {
              m.ShowDialog(this);
            }
          }
        }

        edifactProfilSuchPanel1.SucheBeginnen();
        edifactProfilSuchPanel1.ActiveListView.Focus();
        // The empty body keeps calling SelectNextItem until it returns false, leaving the
        // selection wherever stepping stops.
        while (edifactProfilSuchPanel1.ActiveListView.SelectNextItem())
        {
        }
      }
      catch (Exception ex)
      {
        // A LicenseException ends the action quietly; every other exception is rethrown.
        if (!(ex is LicenseException)) throw;
      }
    }

    protected override void Bearbeiten()
    {
      // The ID is captured as text before the editor opens so the same row can be found again
      // after the search reruns.
      string AlteProfilID = edifactProfilSuchPanel1.ProfilID.ToString();
      using (EdifactMappingEditor m = new EdifactMappingEditor(this.user, edifactProfilSuchPanel1.ProfilID.ToString(), edifactProfilSuchPanel1.ProfilTyp))
      {
        m.ShowDialog(this);
      }

      //Wenn durch die Mappingeditor die Suche neu ausgeführt wird, dann muss der gleiche Tabeliteneintrag selectiert werden
      edifactProfilSuchPanel1.SucheBeginnen();

      // Steps through the refreshed list and stops at the first row whose first column equals the
      // old ID; with no match it stops when SelectNextItem returns false.
      while (edifactProfilSuchPanel1.ActiveListView.SelectNextItem())
      {
        if (edifactProfilSuchPanel1.ActiveListView.FocusedItem.SubItems[0].Text.Equals(AlteProfilID))
        {
          break;
        }
      }
    }
    /// <summary>
    /// Enables all five toolbar buttons, whatever the selection state.
    /// </summary>
    protected override void UpdateButtons()
    {
      tsNeu.Enabled = true;
      tsBearbeiten.Enabled = true;
      tsLöschen.Enabled = true;
      tsSpeichern.Enabled = true;
      tsVerwerfen.Enabled = true;
    }

    /// <summary>
    /// Opens the interface editor modally and disposes it when it closes.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
      using (SchnittstellenEditor se = new SchnittstellenEditor(this.user))
      {
        se.ShowDialog(this);
      }
    }

    /// <summary>
    /// Same modal pattern for the interface definition dialog.
    /// </summary>
    private void buSchnittstellenDef_Click(object sender, EventArgs e)
    {
      using (EdifactSchnittstellenDialog esd = new EDIFACT.EdifactSchnittstellenDialog())
      {
        esd.ShowDialog(this);
      }
    }

    /// <summary>
    /// Reloads the tabs on every selection change.
    /// </summary>
    private void LvProfil_SelectedIndexChanged(object sender, EventArgs e)
    {
      DatenEintragen();
    }

    private void toolStripBase_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {

    }

    private void lvProfil_DoubleClick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Switches the visible group boxes between the two layouts and returns true only for "rahmen",
    /// so callers can branch on the result; typ must not be null, since Equals is called on it.
    /// </summary>
    private bool ProfilBezeichnungenSetzen(string typ)
    {
      if (typ.Equals("rahmen"))
      {
        gbSyntax.Visible = true;
        gbNachrichten.Visible = true;
        gbNachrichtenInfo.Visible = false;
        tbNachrichtenRelease.Visible = false;

        return true;
      }
      else
      {
        gbSyntax.Visible = false;
        gbNachrichten.Visible = false;
        gbNachrichtenInfo.Visible = true;
        tbNachrichtenRelease.Visible = true;

        return false;
      }
    }

    /// <summary>
    /// The profile XML decides whether anything is shown: a null document only leads to an error
    /// message, and the fields keep their previous contents.
    /// </summary>
    private void DatenEintragen()
    {
      
      //Aktuelles Nachrichtenprofil ermitteln
      XmlDocument xd = EdifactParser.ProfilLaden(dbConn, edifactProfilSuchPanel1.ProfilID.ToString());

      if (xd != null)
      {

        //Eintrag in die Struktur- und Nachrichtenliste
        lvNachrichten.Items.Clear();

        //Struktur erstellen
        TreeListViewItem tlvItemRahmen = EdifactParser.EdifactStrukturAusProfil(dbConn, xd, tlvCI, false, "");
        // The root item is always captioned with the translated word "Rahmen", for message
        // profiles too.
        tlvItemRahmen.SubItems[tlvCI.struktur].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Rahmen");

        // The tree is cleared and refilled with a single root item on each load.
        tlvEdifactStruktur.Items.Clear();
        tlvEdifactStruktur.Items.Add(tlvItemRahmen);


        //Allgemein
        tbProfilName.Text = edifactProfilSuchPanel1.ProfilName;
        tbProfilNr.Text = edifactProfilSuchPanel1.ProfilID.ToString();
        tbProfilTyp.Text = edifactProfilSuchPanel1.ProfilTyp;

        // The layout is switched again here, so the visible groups follow the type of each newly
        // selected profile.
        if (ProfilBezeichnungenSetzen(edifactProfilSuchPanel1.ProfilTyp))
        {
          // The array is read at indexes 0 to 2, so the call must return at least three entries.
          string[] tempStrings = EdifactParser.GetInterchangeIdentifikation(dbConn, tbProfilNr.Text);
          tbSyntaxIdentifier.Text = tempStrings[0];
          tbSyntaxVersion.Text = tempStrings[1];
          tbReleaseNummer.Text = tempStrings[2];

          // The array is read at indexes 0 and 1.
          string[] empfänger = EdifactParser.GetEmpfängerIdentifikation(dbConn, edifactProfilSuchPanel1.ProfilID.ToString());
          tbEmpfängerID.Text = empfänger[0];
          tbEmpfängerName.Text = empfänger[1];

          lvNachrichten.Items.Clear();
          ZephirListView zlv = EdifactParser.GetNachrichtenImProfil(dbConn, edifactProfilSuchPanel1.ProfilID.ToString());
          
          if (zlv != null)
          {
            foreach (ListViewItem lvItem in zlv.Items)
            {
              // The row starts with one empty string per column, so every sub-item exists before
              // it is addressed by column index.
              ListViewItem lvi = new ListViewItem(new string[lvNachrichten.Columns.Count]);
              // Source columns 0 to 4 go to the columns by their position in the Columns
              // collection, so dragging columns on screen leaves the mapping unchanged.
              lvi.SubItems[this.colNachrichtenPos.Index].Text = lvItem.SubItems[0].Text;
              lvi.SubItems[this.colNachrichtenNr.Index].Text = lvItem.SubItems[1].Text;
              lvi.SubItems[this.colNachrichtenTyp.Index].Text = lvItem.SubItems[2].Text;
              lvi.SubItems[this.colNachrichtenVersion.Index].Text = lvItem.SubItems[3].Text;
              lvi.SubItems[this.colNachrichtenProfil.Index].Text = lvItem.SubItems[4].Text;
              // The source item's tag is carried over as well.
              lvi.Tag = lvItem.Tag;
              lvNachrichten.Items.Add(lvi);
            }
          }
        }
        else
        {
          // Five entries are read here, indexes 0 to 4.
          string[] tempStrings = EdifactParser.GetNachrichtenInfo(dbConn, edifactProfilSuchPanel1.ProfilID.ToString());
          tbNachrichtenTyp.Text = tempStrings[0];
          tbNachrichtenVersion.Text = tempStrings[1];
          tbNachrichtenRelease.Text = tempStrings[2];
          tbAufsichtsbehörde.Text = tempStrings[3];
          tbZephirObjekt.Text = tempStrings[4];
          return;
        }
      }
      else
      {
        // The ID is inserted into the translated text through the {0} placeholder.
        MessageBox.Show(this, Sprachtools.Translate("Fehler beim Laden des Profils ProfilID: {0}", edifactProfilSuchPanel1.ProfilID.ToString()));
        return;
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // The components container exists only when InitializeComponent created it.
        if (components != null) 
        {
          components.Dispose();
        }
      }
      // The base form disposes its own controls after the designer components are released.
      base.Dispose(disposing);
    }

    #region Vom Windows Form Designer generierter Code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdifactProfilDialog));
      TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new TreeListViewItemCollection.TreeListViewItemCollectionComparer();
      this.tabControl2 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
      this.tabAllgemein = new System.Windows.Forms.TabPage();
      this.gbNachrichtenInfo = new System.Windows.Forms.GroupBox();
      this.tbAufsichtsbehörde = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbZephirObjekt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbNachrichtenRelease = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbNachrichtenVersion = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbNachrichtenTyp = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.gbEmpfänger = new System.Windows.Forms.GroupBox();
      this.tbEmpfängerID = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.tbEmpfängerName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.labelEmpfänger = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.gbNachrichten = new System.Windows.Forms.GroupBox();
      this.lvNachrichten = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
      this.colNachrichtenPos = new System.Windows.Forms.ColumnHeader();
      this.colNachrichtenNr = new System.Windows.Forms.ColumnHeader();
      this.colNachrichtenTyp = new System.Windows.Forms.ColumnHeader();
      this.colNachrichtenVersion = new System.Windows.Forms.ColumnHeader();
      this.colNachrichtenProfil = new System.Windows.Forms.ColumnHeader();
      this.gbSyntax = new System.Windows.Forms.GroupBox();
      this.tbReleaseNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.labelRelease = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbSyntaxIdentifier = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.labelIdentifier = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbSyntaxVersion = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.labelVersion = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.tbProfilTyp = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbProfilNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbProfilName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tabEdiffact = new System.Windows.Forms.TabPage();
      this.tlvEdifactStruktur = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListView();
      this.colStruktur = new System.Windows.Forms.ColumnHeader();
      this.colZuordnung = new System.Windows.Forms.ColumnHeader();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.edifactProfilSuchPanel1 = new EDIFACT.EdifactProfilSuchPanel();
      this.tabControl2.SuspendLayout();
      this.tabAllgemein.SuspendLayout();
      this.gbNachrichtenInfo.SuspendLayout();
      this.gbEmpfänger.SuspendLayout();
      this.gbNachrichten.SuspendLayout();
      this.gbSyntax.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.tabEdiffact.SuspendLayout();
      this.SuspendLayout();
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(280, 496);
      // 
      // miBearbeiten
      // 
      this.miBearbeiten.Text = "Bearbeiten";
      this.miBearbeiten.Shortcut = System.Windows.Forms.Shortcut.F4;
      // 
      // miDrucken
      // 
      this.miDrucken.Text = "Drucken";
      this.miDrucken.Shortcut = System.Windows.Forms.Shortcut.F9;
      // 
      // miKopieren
      // 
      this.miKopieren.Text = "Kopieren";
      this.miKopieren.Shortcut = System.Windows.Forms.Shortcut.ShiftF5;
      // 
      // miLöschen
      // 
      this.miLöschen.Text = "Löschen";
      this.miLöschen.Shortcut = System.Windows.Forms.Shortcut.Del;
      // 
      // miNeu
      // 
      this.miNeu.Text = "Neu";
      this.miNeu.Shortcut = System.Windows.Forms.Shortcut.F7;
      // 
      // tsBeenden
      // 
      this.tsBeenden.Visible = false;
      // 
      // tsSpeichern
      // 
      this.tsSpeichern.Visible = false;
      // 
      // buErweitern
      // 
      this.buErweitern.Location = new System.Drawing.Point(160, 496);
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(200, 496);
      // 
      // tabControl2
      // 
      this.tabControl2.ControlGuid = new System.Guid("1148e5a2-23b2-425c-aef2-632275ef2ac2");
      this.tabControl2.Controls.Add(this.tabAllgemein);
      this.tabControl2.Controls.Add(this.tabEdiffact);
      this.tabControl2.ItemSize = new System.Drawing.Size(42, 20);
      this.tabControl2.Location = new System.Drawing.Point(392, 48);
      this.tabControl2.Name = "tabControl2";
      this.tabControl2.SelectedIndex = 0;
      this.tabControl2.Size = new System.Drawing.Size(424, 480);
      this.tabControl2.TabIndex = 49;
      // 
      // tabAllgemein
      // 
      this.tabAllgemein.Controls.Add(this.gbNachrichtenInfo);
      this.tabAllgemein.Controls.Add(this.gbEmpfänger);
      this.tabAllgemein.Controls.Add(this.gbNachrichten);
      this.tabAllgemein.Controls.Add(this.gbSyntax);
      this.tabAllgemein.Controls.Add(this.groupBox1);
      this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
      this.tabAllgemein.Name = "tabAllgemein";
      this.tabAllgemein.Size = new System.Drawing.Size(416, 452);
      this.tabAllgemein.TabIndex = 1;
      this.tabAllgemein.Text = "Allgemein";
      // 
      // gbNachrichtenInfo
      // 
      this.gbNachrichtenInfo.Controls.Add(this.tbAufsichtsbehörde);
      this.gbNachrichtenInfo.Controls.Add(this.label8);
      this.gbNachrichtenInfo.Controls.Add(this.tbZephirObjekt);
      this.gbNachrichtenInfo.Controls.Add(this.label7);
      this.gbNachrichtenInfo.Controls.Add(this.tbNachrichtenRelease);
      this.gbNachrichtenInfo.Controls.Add(this.label4);
      this.gbNachrichtenInfo.Controls.Add(this.tbNachrichtenVersion);
      this.gbNachrichtenInfo.Controls.Add(this.label5);
      this.gbNachrichtenInfo.Controls.Add(this.tbNachrichtenTyp);
      this.gbNachrichtenInfo.Controls.Add(this.label6);
      this.gbNachrichtenInfo.Location = new System.Drawing.Point(0, 64);
      this.gbNachrichtenInfo.Name = "gbNachrichtenInfo";
      this.gbNachrichtenInfo.Size = new System.Drawing.Size(416, 128);
      this.gbNachrichtenInfo.TabIndex = 53;
      this.gbNachrichtenInfo.TabStop = false;
      this.gbNachrichtenInfo.Text = "Nachricht";
      // 
      // tbAufsichtsbehörde
      // 
      this.tbAufsichtsbehörde.BackColor = System.Drawing.Color.Beige;
      this.tbAufsichtsbehörde.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbAufsichtsbehörde.Location = new System.Drawing.Point(288, 56);
      this.tbAufsichtsbehörde.Name = "tbAufsichtsbehörde";
      this.tbAufsichtsbehörde.Protected = true;
      this.tbAufsichtsbehörde.ReadOnly = true;
      this.tbAufsichtsbehörde.Size = new System.Drawing.Size(64, 21);
      this.tbAufsichtsbehörde.TabIndex = 26;
      this.tbAufsichtsbehörde.TabStop = false;
      // 
      // label8
      // 
      this.label8.Location = new System.Drawing.Point(176, 56);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(104, 23);
      this.label8.TabIndex = 27;
      this.label8.Text = "Aufsichtsbehörde";
      this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbZephirObjekt
      // 
      this.tbZephirObjekt.BackColor = System.Drawing.Color.Beige;
      this.tbZephirObjekt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.tbZephirObjekt.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbZephirObjekt.Location = new System.Drawing.Point(96, 88);
      this.tbZephirObjekt.Name = "tbZephirObjekt";
      this.tbZephirObjekt.Protected = true;
      this.tbZephirObjekt.ReadOnly = true;
      this.tbZephirObjekt.Size = new System.Drawing.Size(312, 21);
      this.tbZephirObjekt.TabIndex = 24;
      this.tbZephirObjekt.TabStop = false;
      // 
      // label7
      // 
      this.label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.label7.Location = new System.Drawing.Point(8, 88);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(80, 23);
      this.label7.TabIndex = 25;
      this.label7.Text = "Beschreibung";
      this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbNachrichtenRelease
      // 
      this.tbNachrichtenRelease.BackColor = System.Drawing.Color.Beige;
      this.tbNachrichtenRelease.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbNachrichtenRelease.Location = new System.Drawing.Point(96, 56);
      this.tbNachrichtenRelease.Name = "tbNachrichtenRelease";
      this.tbNachrichtenRelease.Protected = true;
      this.tbNachrichtenRelease.ReadOnly = true;
      this.tbNachrichtenRelease.Size = new System.Drawing.Size(56, 21);
      this.tbNachrichtenRelease.TabIndex = 22;
      this.tbNachrichtenRelease.TabStop = false;
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(8, 56);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(56, 23);
      this.label4.TabIndex = 23;
      this.label4.Text = "Release";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbNachrichtenVersion
      // 
      this.tbNachrichtenVersion.BackColor = System.Drawing.Color.Beige;
      this.tbNachrichtenVersion.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbNachrichtenVersion.Location = new System.Drawing.Point(288, 24);
      this.tbNachrichtenVersion.Name = "tbNachrichtenVersion";
      this.tbNachrichtenVersion.Protected = true;
      this.tbNachrichtenVersion.ReadOnly = true;
      this.tbNachrichtenVersion.Size = new System.Drawing.Size(64, 21);
      this.tbNachrichtenVersion.TabIndex = 20;
      this.tbNachrichtenVersion.TabStop = false;
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(176, 24);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(72, 23);
      this.label5.TabIndex = 21;
      this.label5.Text = "Version";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbNachrichtenTyp
      // 
      this.tbNachrichtenTyp.BackColor = System.Drawing.Color.Beige;
      this.tbNachrichtenTyp.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbNachrichtenTyp.Location = new System.Drawing.Point(96, 24);
      this.tbNachrichtenTyp.Name = "tbNachrichtenTyp";
      this.tbNachrichtenTyp.Protected = true;
      this.tbNachrichtenTyp.ReadOnly = true;
      this.tbNachrichtenTyp.Size = new System.Drawing.Size(56, 21);
      this.tbNachrichtenTyp.TabIndex = 18;
      this.tbNachrichtenTyp.TabStop = false;
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(8, 24);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(48, 23);
      this.label6.TabIndex = 19;
      this.label6.Text = "Typ";
      this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // gbEmpfänger
      // 
      this.gbEmpfänger.Controls.Add(this.tbEmpfängerID);
      this.gbEmpfänger.Controls.Add(this.tbEmpfängerName);
      this.gbEmpfänger.Controls.Add(this.labelEmpfänger);
      this.gbEmpfänger.Location = new System.Drawing.Point(0, 128);
      this.gbEmpfänger.Name = "gbEmpfänger";
      this.gbEmpfänger.Size = new System.Drawing.Size(424, 64);
      this.gbEmpfänger.TabIndex = 50;
      this.gbEmpfänger.TabStop = false;
      // 
      // tbEmpfängerID
      // 
      this.tbEmpfängerID.BackColor = System.Drawing.Color.Beige;
      this.tbEmpfängerID.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbEmpfängerID.Location = new System.Drawing.Point(120, 24);
      this.tbEmpfängerID.Name = "tbEmpfängerID";
      this.tbEmpfängerID.Protected = true;
      this.tbEmpfängerID.ReadOnly = true;
      this.tbEmpfängerID.Size = new System.Drawing.Size(72, 21);
      this.tbEmpfängerID.TabIndex = 11;
      this.tbEmpfängerID.TabStop = false;
      // 
      // tbEmpfängerName
      // 
      this.tbEmpfängerName.BackColor = System.Drawing.Color.Beige;
      this.tbEmpfängerName.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbEmpfängerName.Location = new System.Drawing.Point(192, 24);
      this.tbEmpfängerName.Name = "tbEmpfängerName";
      this.tbEmpfängerName.Protected = true;
      this.tbEmpfängerName.ReadOnly = true;
      this.tbEmpfängerName.Size = new System.Drawing.Size(216, 21);
      this.tbEmpfängerName.TabIndex = 12;
      this.tbEmpfängerName.TabStop = false;
      // 
      // labelEmpfänger
      // 
      this.labelEmpfänger.Location = new System.Drawing.Point(16, 24);
      this.labelEmpfänger.Name = "labelEmpfänger";
      this.labelEmpfänger.Size = new System.Drawing.Size(104, 23);
      this.labelEmpfänger.TabIndex = 10;
      this.labelEmpfänger.Text = "Empfänger";
      this.labelEmpfänger.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // gbNachrichten
      // 
      this.gbNachrichten.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.gbNachrichten.Controls.Add(this.lvNachrichten);
      this.gbNachrichten.Location = new System.Drawing.Point(0, 192);
      this.gbNachrichten.Name = "gbNachrichten";
      this.gbNachrichten.Size = new System.Drawing.Size(416, 256);
      this.gbNachrichten.TabIndex = 52;
      this.gbNachrichten.TabStop = false;
      this.gbNachrichten.Text = "Nachrichten";
      // 
      // lvNachrichten
      // 
      this.lvNachrichten.AllowColumnReorder = true;
      this.lvNachrichten.BackColor = System.Drawing.SystemColors.Window;
      this.lvNachrichten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colNachrichtenPos,
            this.colNachrichtenNr,
            this.colNachrichtenTyp,
            this.colNachrichtenVersion,
            this.colNachrichtenProfil});
      this.lvNachrichten.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvNachrichten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.lvNachrichten.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvNachrichten.FullRowSelect = true;
      this.lvNachrichten.GridLines = true;
      this.lvNachrichten.HideSelection = false;
      this.lvNachrichten.Location = new System.Drawing.Point(3, 17);
      this.lvNachrichten.Name = "lvNachrichten";
      this.lvNachrichten.Protected = false;
      this.lvNachrichten.Size = new System.Drawing.Size(410, 236);
      this.lvNachrichten.TabIndex = 48;
      this.lvNachrichten.UseCompatibleStateImageBehavior = false;
      this.lvNachrichten.View = System.Windows.Forms.View.Details;
      // 
      // colNachrichtenPos
      // 
      this.colNachrichtenPos.Text = "Pos";
      this.colNachrichtenPos.Width = 35;
      // 
      // colNachrichtenNr
      // 
      this.colNachrichtenNr.Text = "Nr";
      this.colNachrichtenNr.Width = 50;
      // 
      // colNachrichtenTyp
      // 
      this.colNachrichtenTyp.Text = "Typ";
      this.colNachrichtenTyp.Width = 69;
      // 
      // colNachrichtenVersion
      // 
      this.colNachrichtenVersion.Text = "Version";
      this.colNachrichtenVersion.Width = 55;
      // 
      // colNachrichtenProfil
      // 
      this.colNachrichtenProfil.Text = "Profil";
      this.colNachrichtenProfil.Width = 240;
      // 
      // gbSyntax
      // 
      this.gbSyntax.Controls.Add(this.tbReleaseNummer);
      this.gbSyntax.Controls.Add(this.labelRelease);
      this.gbSyntax.Controls.Add(this.tbSyntaxIdentifier);
      this.gbSyntax.Controls.Add(this.labelIdentifier);
      this.gbSyntax.Controls.Add(this.tbSyntaxVersion);
      this.gbSyntax.Controls.Add(this.labelVersion);
      this.gbSyntax.Location = new System.Drawing.Point(0, 64);
      this.gbSyntax.Name = "gbSyntax";
      this.gbSyntax.Size = new System.Drawing.Size(416, 64);
      this.gbSyntax.TabIndex = 51;
      this.gbSyntax.TabStop = false;
      this.gbSyntax.Text = "Syntax";
      // 
      // tbReleaseNummer
      // 
      this.tbReleaseNummer.BackColor = System.Drawing.Color.Beige;
      this.tbReleaseNummer.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbReleaseNummer.Location = new System.Drawing.Point(352, 24);
      this.tbReleaseNummer.Name = "tbReleaseNummer";
      this.tbReleaseNummer.Protected = true;
      this.tbReleaseNummer.ReadOnly = true;
      this.tbReleaseNummer.Size = new System.Drawing.Size(56, 21);
      this.tbReleaseNummer.TabIndex = 16;
      this.tbReleaseNummer.TabStop = false;
      // 
      // labelRelease
      // 
      this.labelRelease.Location = new System.Drawing.Point(288, 24);
      this.labelRelease.Name = "labelRelease";
      this.labelRelease.Size = new System.Drawing.Size(72, 23);
      this.labelRelease.TabIndex = 17;
      this.labelRelease.Text = "Release";
      this.labelRelease.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbSyntaxIdentifier
      // 
      this.tbSyntaxIdentifier.BackColor = System.Drawing.Color.Beige;
      this.tbSyntaxIdentifier.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbSyntaxIdentifier.Location = new System.Drawing.Point(210, 24);
      this.tbSyntaxIdentifier.Name = "tbSyntaxIdentifier";
      this.tbSyntaxIdentifier.Protected = true;
      this.tbSyntaxIdentifier.ReadOnly = true;
      this.tbSyntaxIdentifier.Size = new System.Drawing.Size(59, 21);
      this.tbSyntaxIdentifier.TabIndex = 14;
      this.tbSyntaxIdentifier.TabStop = false;
      // 
      // labelIdentifier
      // 
      this.labelIdentifier.Location = new System.Drawing.Point(146, 24);
      this.labelIdentifier.Name = "labelIdentifier";
      this.labelIdentifier.Size = new System.Drawing.Size(72, 23);
      this.labelIdentifier.TabIndex = 15;
      this.labelIdentifier.Text = "Identifier";
      this.labelIdentifier.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbSyntaxVersion
      // 
      this.tbSyntaxVersion.BackColor = System.Drawing.Color.Beige;
      this.tbSyntaxVersion.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbSyntaxVersion.Location = new System.Drawing.Point(72, 24);
      this.tbSyntaxVersion.Name = "tbSyntaxVersion";
      this.tbSyntaxVersion.Protected = true;
      this.tbSyntaxVersion.ReadOnly = true;
      this.tbSyntaxVersion.Size = new System.Drawing.Size(56, 21);
      this.tbSyntaxVersion.TabIndex = 12;
      this.tbSyntaxVersion.TabStop = false;
      // 
      // labelVersion
      // 
      this.labelVersion.Location = new System.Drawing.Point(16, 24);
      this.labelVersion.Name = "labelVersion";
      this.labelVersion.Size = new System.Drawing.Size(48, 23);
      this.labelVersion.TabIndex = 13;
      this.labelVersion.Text = "Version";
      this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.tbProfilTyp);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.tbProfilNr);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.tbProfilName);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(416, 64);
      this.groupBox1.TabIndex = 49;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Profil";
      // 
      // tbProfilTyp
      // 
      this.tbProfilTyp.BackColor = System.Drawing.Color.Beige;
      this.tbProfilTyp.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbProfilTyp.Location = new System.Drawing.Point(344, 24);
      this.tbProfilTyp.Name = "tbProfilTyp";
      this.tbProfilTyp.Protected = true;
      this.tbProfilTyp.ReadOnly = true;
      this.tbProfilTyp.Size = new System.Drawing.Size(64, 21);
      this.tbProfilTyp.TabIndex = 7;
      this.tbProfilTyp.TabStop = false;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(312, 24);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(40, 23);
      this.label3.TabIndex = 6;
      this.label3.Text = "Typ";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbProfilNr
      // 
      this.tbProfilNr.BackColor = System.Drawing.Color.Beige;
      this.tbProfilNr.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbProfilNr.Location = new System.Drawing.Point(48, 24);
      this.tbProfilNr.Name = "tbProfilNr";
      this.tbProfilNr.Protected = true;
      this.tbProfilNr.ReadOnly = true;
      this.tbProfilNr.Size = new System.Drawing.Size(48, 21);
      this.tbProfilNr.TabIndex = 2;
      this.tbProfilNr.TabStop = false;
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(112, 24);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(40, 23);
      this.label2.TabIndex = 5;
      this.label2.Text = "Name";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbProfilName
      // 
      this.tbProfilName.BackColor = System.Drawing.Color.Beige;
      this.tbProfilName.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbProfilName.Location = new System.Drawing.Point(160, 24);
      this.tbProfilName.Name = "tbProfilName";
      this.tbProfilName.Protected = true;
      this.tbProfilName.ReadOnly = true;
      this.tbProfilName.Size = new System.Drawing.Size(136, 21);
      this.tbProfilName.TabIndex = 4;
      this.tbProfilName.TabStop = false;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(16, 24);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(40, 23);
      this.label1.TabIndex = 3;
      this.label1.Text = "Nr";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tabEdiffact
      // 
      this.tabEdiffact.Controls.Add(this.tlvEdifactStruktur);
      this.tabEdiffact.Location = new System.Drawing.Point(4, 24);
      this.tabEdiffact.Name = "tabEdiffact";
      this.tabEdiffact.Size = new System.Drawing.Size(416, 452);
      this.tabEdiffact.TabIndex = 0;
      this.tabEdiffact.Text = "EDIFACT";
      // 
      // tlvEdifactStruktur
      // 
      this.tlvEdifactStruktur.AllowColumnReorder = true;
      this.tlvEdifactStruktur.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.tlvEdifactStruktur.AutoArrange = false;
      this.tlvEdifactStruktur.BackColor = System.Drawing.Color.Beige;
      this.tlvEdifactStruktur.CollapseOnDblClick = true;
      this.tlvEdifactStruktur.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colStruktur,
            this.colZuordnung});
      treeListViewItemCollectionComparer1.Column = 0;
      treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
      this.tlvEdifactStruktur.Comparer = treeListViewItemCollectionComparer1;
      this.tlvEdifactStruktur.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tlvEdifactStruktur.GridLines = true;
      this.tlvEdifactStruktur.HideSelection = false;
      this.tlvEdifactStruktur.Location = new System.Drawing.Point(0, 0);
      this.tlvEdifactStruktur.Name = "tlvEdifactStruktur";
      this.tlvEdifactStruktur.Protected = true;
      this.tlvEdifactStruktur.Size = new System.Drawing.Size(416, 448);
      this.tlvEdifactStruktur.SmallImageList = this.imageList1;
      this.tlvEdifactStruktur.SucheErmöglichen = false;
      this.tlvEdifactStruktur.TabIndex = 0;
      this.tlvEdifactStruktur.UseCompatibleStateImageBehavior = false;
      // 
      // colStruktur
      // 
      this.colStruktur.Text = "Struktur";
      this.colStruktur.Width = 209;
      // 
      // colZuordnung
      // 
      this.colZuordnung.Text = "Zuordnung";
      this.colZuordnung.Width = 210;
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "");
      this.imageList1.Images.SetKeyName(1, "");
      this.imageList1.Images.SetKeyName(2, "");
      this.imageList1.Images.SetKeyName(3, "");
      this.imageList1.Images.SetKeyName(4, "");
      // 
      // edifactProfilSuchPanel1
      // 
      this.edifactProfilSuchPanel1.AutomatischeSuche = true;
      this.edifactProfilSuchPanel1.Location = new System.Drawing.Point(0, 48);
      this.edifactProfilSuchPanel1.Name = "edifactProfilSuchPanel1";
      this.edifactProfilSuchPanel1.ProfilID = 0;
      this.edifactProfilSuchPanel1.ProfilName = null;
      this.edifactProfilSuchPanel1.ProfilTyp = null;
      this.edifactProfilSuchPanel1.ProtectedSperre = true;
      this.edifactProfilSuchPanel1.Size = new System.Drawing.Size(384, 440);
      this.edifactProfilSuchPanel1.SucheBeimStart = true;
      this.edifactProfilSuchPanel1.TabIndex = 0;
      // 
      // EdifactProfilDialog
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(816, 525);
      this.Controls.Add(this.tabControl2);
      this.Controls.Add(this.edifactProfilSuchPanel1);
      this.Name = "EdifactProfilDialog";
      this.Text = "Profile";
      this.Controls.SetChildIndex(this.edifactProfilSuchPanel1, 0);
      this.Controls.SetChildIndex(this.tabControl2, 0);
      this.Controls.SetChildIndex(this.buErweitern, 0);
      this.Controls.SetChildIndex(this.buOK, 0);
      this.Controls.SetChildIndex(this.buAbbrechen, 0);
      this.Controls.SetChildIndex(this.toolStripBase, 0);
      this.tabControl2.ResumeLayout(false);
      this.tabAllgemein.ResumeLayout(false);
      this.gbNachrichtenInfo.ResumeLayout(false);
      this.gbNachrichtenInfo.PerformLayout();
      this.gbEmpfänger.ResumeLayout(false);
      this.gbEmpfänger.PerformLayout();
      this.gbNachrichten.ResumeLayout(false);
      this.gbSyntax.ResumeLayout(false);
      this.gbSyntax.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.tabEdiffact.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
