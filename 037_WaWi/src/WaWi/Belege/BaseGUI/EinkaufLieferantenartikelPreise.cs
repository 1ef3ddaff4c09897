/*
 * A WinForms control that shows an article's purchase prices on two tabs. On the catalog tab a
 * three-state archive checkbox filters the supplier catalog list, and the catalog entry selected
 * there feeds the tier-price editor below it. On the tier-price tab, selecting a discount shows
 * that discount's catalog article in a protected list at the bottom. The article is kept in one
 * field, and setting Variante or switching tabs loads only the visible tab.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Artikel.Rabatte.Ansichten;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.BaseGUI
{
  [ToolboxItem(false)]
  public class EinkaufLieferantenartikelPreise : WindowsControlLibrary.Base.ZephirUserControl, WindowsControlLibrary.IProtectableControl
  {
    #region -------------  Deklarationen --------------------
    /// <summary>
    /// Article shared by both tabs; while it is null the handlers load nothing.
    /// </summary>
    private WaWi.Artikel.Artikelstamm.Artikel artikel;
    /// <summary>
    /// Archive filter last read from the checkbox; it is updated only while an article is set.
    /// </summary>
    private CheckState          checkState;
    private bool                isProtected;
    
    private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControlEinkaufspreise;
    private System.Windows.Forms.TabPage tabKatalogartikel;
		private WindowsControlLibrary.FocusableGroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel laLieferantenkatalogAuswählen;
		private EinkaufKatalogartikelStaffelpreiseControl ucEinkaufKatalogartikelStaffelpreise;
		private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter1;
		private WindowsControlLibrary.FocusableGroupBox gbLieferantenPreis;
		private LieferantenKatListView lvLieferantenpreise;
		private System.Windows.Forms.TabPage tabStaffelpreiseUndRabatte;
    public EinkaufArtikelStaffelpreiseControl ucEinkaufStaffelpreise;
		private WindowsControlLibrary.FocusableGroupBox focusableGroupBox2;
    private GroupBox groupBox3;
    private LieferantenKatListView ucAktuellerKatalogartikel;
    private Panel panel1;
    private WindowsControlLibrary.BaseControls.ZephirCheckBox cbArchiviert;
    #endregion
    #region -------------  Konstruktoren, Initialisierungscode ------------------
    public EinkaufLieferantenartikelPreise()
    {
      // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
      InitializeComponent();

      // Without a current user none of the handlers below is attached, so the control never loads
      // data.
      if (User.Current == null)
        return;

      cbArchiviert.FireDirtyOn = false;
      cbArchiviert.ResetBeiMaskenLaden = false;

      lvLieferantenpreise.SelectedIndexChanged += new EventHandler(lvLieferantenpreise_SelectedIndexChanged);
      this.ucEinkaufStaffelpreise.SelectedIndexChanged += new EventHandler(ucEinkaufStaffelpreise_SelectedIndexChanged);
      this.tabControlEinkaufspreise.SelectedIndexChanged += new EventHandler(tabControlEinkaufspreise_SelectedIndexChanged);

      this.ucEinkaufStaffelpreise.Initialisierung = true;
      ucEinkaufStaffelpreise.AllowNew = false;
      this.ucEinkaufStaffelpreise.Initialisierung = false;
    }
    #endregion
    #region -------------  Eigenschaften -------------------
    public WaWi.Artikel.Artikelstamm.Artikel Variante
    {
      get 
      {
        return artikel; 
      }
      set 
      {
        // Assigning null leaves both tabs showing their previous content. Otherwise only the
        // visible tab is loaded; the other tab loads when
        // tabControlEinkaufspreise_SelectedIndexChanged fires for it.
        artikel = value;
        if (artikel == null)
          return;
        if (tabControlEinkaufspreise.SelectedTab == tabKatalogartikel)
        {
          // Reuses the checkbox handler so the catalog list reloads with the current archive
          // filter.
          this.cbArchiviert_CheckStateChanged(this, EventArgs.Empty);
          return;
        }
        this.ucEinkaufStaffelpreise.Artikel = artikel; 
      }
    }

    public bool Protected
    {
      get { return isProtected; }
      set
      {
        // ucAktuellerKatalogartikel is not included here; it keeps the protected state set in
        // InitializeComponent.
        isProtected = value;
        lvLieferantenpreise.Protected = isProtected;
        ucEinkaufKatalogartikelStaffelpreise.Protected = isProtected;
        ucEinkaufStaffelpreise.Protected = isProtected;
      }
    }
    #endregion
    #region -------------  Ereignisbehandlung -----------------------------
    private void cbArchiviert_CheckStateChanged(object sender, EventArgs e)
    {
      if (artikel != null)
        this.checkState = cbArchiviert.CheckState;

      if (artikel != null)
      {
        // Indeterminate shows the "ignore archive status" caption, while both Checked and
        // Unchecked show "only archived". The state itself is passed to Laden as the filter.
        this.cbArchiviert.Text = checkState == CheckState.Indeterminate ? Sprachtools.Translate("Archiv-Status ignorieren") : Sprachtools.Translate("Nur Archivierte");
        this.lvLieferantenpreise.Laden(artikel, this.checkState);
        // Called directly after reloading so that the hint label and the tier-price editor match
        // the list's current selection.
        this.lvLieferantenpreise_SelectedIndexChanged(this, EventArgs.Empty);
      }
    }


    private void lvLieferantenpreise_SelectedIndexChanged(object sender, EventArgs e)
    {
      Lieferantenkatalog katalogartikel = this.lvLieferantenpreise.Katalogartikel;
      // The hint label and the editor both fill groupBox1. The label shows when no catalog entry
      // is selected or the entry has no Artikel; the editor receives the entry, or null, either
      // way.
      laLieferantenkatalogAuswählen.Visible = (katalogartikel == null) || (katalogartikel.Artikel == null);
      ucEinkaufKatalogartikelStaffelpreise.Lieferantenartikel = katalogartikel;
    }

    private void tabControlEinkaufspreise_SelectedIndexChanged(object sender, EventArgs e)
    {
      // For example, switching to tabStaffelpreiseUndRabatte hands the stored article to the
      // tier-price control, and switching back reloads the catalog list with the current filter.
      if (tabControlEinkaufspreise.SelectedTab == tabKatalogartikel)
      {
        this.cbArchiviert_CheckStateChanged(this, EventArgs.Empty);
        return;
      }
      this.ucEinkaufStaffelpreise.Artikel = artikel;
    }
    #endregion

    private void ucEinkaufStaffelpreise_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Cleared first, so a selection without a discount, or a discount without a catalog article,
      // leaves the bottom list empty.
      ucAktuellerKatalogartikel.Empty();

      if (ucEinkaufStaffelpreise.AusgewählterRabatt != null && ucEinkaufStaffelpreise.AusgewählterRabatt.Katalogartikel != null)
      {
        this.ucAktuellerKatalogartikel.InsertLieferantenPreis(ucEinkaufStaffelpreise.AusgewählterRabatt.Katalogartikel);
      }
    }


    #region -------------  Vom Windows Form Designer generierter Code --------------
    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // components is disposed only on explicit disposal, not when the method is reached from a
      // finalizer.
      if( disposing && (components != null) ) 
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.tabControlEinkaufspreise = new WindowsControlLibrary.BaseControls.ZephirTabControl();
      this.tabKatalogartikel = new System.Windows.Forms.TabPage();
      this.groupBox1 = new WindowsControlLibrary.FocusableGroupBox();
      this.laLieferantenkatalogAuswählen = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
      this.gbLieferantenPreis = new WindowsControlLibrary.FocusableGroupBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.cbArchiviert = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.tabStaffelpreiseUndRabatte = new System.Windows.Forms.TabPage();
      this.focusableGroupBox2 = new WindowsControlLibrary.FocusableGroupBox();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.ucEinkaufKatalogartikelStaffelpreise = new WaWi.Artikel.Rabatte.Ansichten.EinkaufKatalogartikelStaffelpreiseControl();
      this.lvLieferantenpreise = new WaWi.Artikel.Lieferantenkatalog.LieferantenKatListView();
      this.ucEinkaufStaffelpreise = new WaWi.Artikel.Rabatte.Ansichten.EinkaufArtikelStaffelpreiseControl();
      this.ucAktuellerKatalogartikel = new WaWi.Artikel.Lieferantenkatalog.LieferantenKatListView();
      this.tabControlEinkaufspreise.SuspendLayout();
      this.tabKatalogartikel.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.gbLieferantenPreis.SuspendLayout();
      this.panel1.SuspendLayout();
      this.tabStaffelpreiseUndRabatte.SuspendLayout();
      this.focusableGroupBox2.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControlEinkaufspreise
      // 
      this.tabControlEinkaufspreise.ControlGuid = new System.Guid("c6450e39-7b89-49e6-9bce-8f9394f7e23b");
      this.tabControlEinkaufspreise.Controls.Add(this.tabKatalogartikel);
      this.tabControlEinkaufspreise.Controls.Add(this.tabStaffelpreiseUndRabatte);
      this.tabControlEinkaufspreise.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlEinkaufspreise.Location = new System.Drawing.Point(0, 0);
      this.tabControlEinkaufspreise.Name = "tabControlEinkaufspreise";
      this.tabControlEinkaufspreise.SelectedIndex = 0;
      this.tabControlEinkaufspreise.Size = new System.Drawing.Size(620, 632);
      this.tabControlEinkaufspreise.TabIndex = 2;
      // 
      // tabKatalogartikel
      // 
      this.tabKatalogartikel.Controls.Add(this.groupBox1);
      this.tabKatalogartikel.Controls.Add(this.zephirSplitter1);
      this.tabKatalogartikel.Controls.Add(this.gbLieferantenPreis);
      this.tabKatalogartikel.Location = new System.Drawing.Point(4, 24);
      this.tabKatalogartikel.Name = "tabKatalogartikel";
      this.tabKatalogartikel.Size = new System.Drawing.Size(612, 604);
      this.tabKatalogartikel.TabIndex = 0;
      this.tabKatalogartikel.Text = "Katalogartikel";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.laLieferantenkatalogAuswählen);
      this.groupBox1.Controls.Add(this.ucEinkaufKatalogartikelStaffelpreise);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox1.Location = new System.Drawing.Point(0, 175);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(612, 429);
      this.groupBox1.TabIndex = 1;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Lieferantenspezifische Preise && Konditionen";
      // 
      // laLieferantenkatalogAuswählen
      // 
      this.laLieferantenkatalogAuswählen.Dock = System.Windows.Forms.DockStyle.Fill;
      this.laLieferantenkatalogAuswählen.Location = new System.Drawing.Point(3, 17);
      this.laLieferantenkatalogAuswählen.Name = "laLieferantenkatalogAuswählen";
      this.laLieferantenkatalogAuswählen.Size = new System.Drawing.Size(606, 409);
      this.laLieferantenkatalogAuswählen.TabIndex = 0;
      this.laLieferantenkatalogAuswählen.Text = "Sie müssen zuerst einen Katalogartikel auswählen, um Einkaufsstaffelpreise anlegen" +
    " zu können";
      this.laLieferantenkatalogAuswählen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // zephirSplitter1
      // 
      this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
      this.zephirSplitter1.Location = new System.Drawing.Point(0, 160);
      this.zephirSplitter1.MinExtra = 50;
      this.zephirSplitter1.MinSize = 50;
      this.zephirSplitter1.Name = "zephirSplitter1";
      this.zephirSplitter1.Size = new System.Drawing.Size(612, 15);
      this.zephirSplitter1.TabIndex = 3;
      this.zephirSplitter1.TabStop = false;
      // 
      // gbLieferantenPreis
      // 
      this.gbLieferantenPreis.Controls.Add(this.panel1);
      this.gbLieferantenPreis.Controls.Add(this.cbArchiviert);
      this.gbLieferantenPreis.Dock = System.Windows.Forms.DockStyle.Top;
      this.gbLieferantenPreis.ForeColor = System.Drawing.Color.Black;
      this.gbLieferantenPreis.Location = new System.Drawing.Point(0, 0);
      this.gbLieferantenPreis.Name = "gbLieferantenPreis";
      this.gbLieferantenPreis.Size = new System.Drawing.Size(612, 160);
      this.gbLieferantenPreis.TabIndex = 0;
      this.gbLieferantenPreis.TabStop = false;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.lvLieferantenpreise);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(3, 36);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(606, 121);
      this.panel1.TabIndex = 2;
      // 
      // cbArchiviert
      // 
      this.cbArchiviert.AutoSize = true;
      this.cbArchiviert.Dock = System.Windows.Forms.DockStyle.Top;
      this.cbArchiviert.Location = new System.Drawing.Point(3, 17);
      this.cbArchiviert.Name = "cbArchiviert";
      this.cbArchiviert.Size = new System.Drawing.Size(606, 19);
      this.cbArchiviert.TabIndex = 1;
      this.cbArchiviert.Text = "Nur Archivierte";
      this.cbArchiviert.ThreeState = true;
      this.cbArchiviert.UseVisualStyleBackColor = true;
      this.cbArchiviert.CheckStateChanged += new System.EventHandler(this.cbArchiviert_CheckStateChanged);
      // 
      // tabStaffelpreiseUndRabatte
      // 
      this.tabStaffelpreiseUndRabatte.Controls.Add(this.focusableGroupBox2);
      this.tabStaffelpreiseUndRabatte.Controls.Add(this.groupBox3);
      this.tabStaffelpreiseUndRabatte.Location = new System.Drawing.Point(4, 24);
      this.tabStaffelpreiseUndRabatte.Name = "tabStaffelpreiseUndRabatte";
      this.tabStaffelpreiseUndRabatte.Size = new System.Drawing.Size(612, 604);
      this.tabStaffelpreiseUndRabatte.TabIndex = 1;
      this.tabStaffelpreiseUndRabatte.Text = "Staffelpreise und Rabatte";
      this.tabStaffelpreiseUndRabatte.Visible = false;
      // 
      // focusableGroupBox2
      // 
      this.focusableGroupBox2.Controls.Add(this.ucEinkaufStaffelpreise);
      this.focusableGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.focusableGroupBox2.Location = new System.Drawing.Point(0, 0);
      this.focusableGroupBox2.Name = "focusableGroupBox2";
      this.focusableGroupBox2.Size = new System.Drawing.Size(612, 520);
      this.focusableGroupBox2.TabIndex = 6;
      this.focusableGroupBox2.TabStop = false;
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.ucAktuellerKatalogartikel);
      this.groupBox3.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.groupBox3.Location = new System.Drawing.Point(0, 520);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(612, 84);
      this.groupBox3.TabIndex = 4;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Katalogartikeldaten des ausgewählten Staffelpreises";
      // 
      // ucEinkaufKatalogartikelStaffelpreise
      // 
      this.ucEinkaufKatalogartikelStaffelpreise.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ucEinkaufKatalogartikelStaffelpreise.Location = new System.Drawing.Point(3, 17);
      this.ucEinkaufKatalogartikelStaffelpreise.Name = "ucEinkaufKatalogartikelStaffelpreise";
      this.ucEinkaufKatalogartikelStaffelpreise.Protected = false;
      this.ucEinkaufKatalogartikelStaffelpreise.Rabatte = null;
      this.ucEinkaufKatalogartikelStaffelpreise.Size = new System.Drawing.Size(606, 409);
      this.ucEinkaufKatalogartikelStaffelpreise.StaffelImportierenMöglich = false;
      this.ucEinkaufKatalogartikelStaffelpreise.TabIndex = 1;
      // 
      // lvLieferantenpreise
      // 
      this.lvLieferantenpreise.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvLieferantenpreise.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvLieferantenpreise.Location = new System.Drawing.Point(0, 0);
      this.lvLieferantenpreise.LvKatalogartikel_MultiSelect = true;
      this.lvLieferantenpreise.Name = "lvLieferantenpreise";
      this.lvLieferantenpreise.Protected = false;
      this.lvLieferantenpreise.Size = new System.Drawing.Size(606, 121);
      this.lvLieferantenpreise.TabIndex = 0;
      // 
      // ucEinkaufStaffelpreise
      // 
      this.ucEinkaufStaffelpreise.AllowNew = false;
      this.ucEinkaufStaffelpreise.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ucEinkaufStaffelpreise.Location = new System.Drawing.Point(3, 17);
      this.ucEinkaufStaffelpreise.Name = "ucEinkaufStaffelpreise";
      this.ucEinkaufStaffelpreise.Protected = false;
      this.ucEinkaufStaffelpreise.Rabatte = null;
      this.ucEinkaufStaffelpreise.Size = new System.Drawing.Size(606, 500);
      this.ucEinkaufStaffelpreise.StaffelImportierenMöglich = false;
      this.ucEinkaufStaffelpreise.TabIndex = 0;
      // 
      // ucAktuellerKatalogartikel
      // 
      this.ucAktuellerKatalogartikel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ucAktuellerKatalogartikel.Location = new System.Drawing.Point(3, 17);
      this.ucAktuellerKatalogartikel.LvKatalogartikel_MultiSelect = false;
      this.ucAktuellerKatalogartikel.Name = "ucAktuellerKatalogartikel";
      this.ucAktuellerKatalogartikel.Protected = true;
      this.ucAktuellerKatalogartikel.ProtectedSperre = true;
      this.ucAktuellerKatalogartikel.Size = new System.Drawing.Size(606, 64);
      this.ucAktuellerKatalogartikel.TabIndex = 0;
      // 
      // EinkaufLieferantenartikelPreise
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tabControlEinkaufspreise);
      this.Name = "EinkaufLieferantenartikelPreise";
      this.Size = new System.Drawing.Size(620, 632);
      this.tabControlEinkaufspreise.ResumeLayout(false);
      this.tabKatalogartikel.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.gbLieferantenPreis.ResumeLayout(false);
      this.gbLieferantenPreis.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.tabStaffelpreiseUndRabatte.ResumeLayout(false);
      this.focusableGroupBox2.ResumeLayout(false);
      this.groupBox3.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
