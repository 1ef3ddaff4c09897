/*
 * Shows a balance sheet's structure as two tree views, one per side, on the tabs of a search
 * panel. Starting a search, and every tab change, reloads the tree of the selected tab. The tree
 * is rebuilt from the rows that Bilanzposition.Bilanz returns for that side, with up to three
 * levels of nodes taken from consecutive group IDs. The top node is then selected and focused. The
 * assigned user is passed on to both trees and supplies the database connection.
 */
using System;
using FiBuModul.AuswertungsAufbau.Bilanz;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using System.Drawing;

namespace FiBuModul
{
  public class BilanzaufbauSuchPanel : WindowsControlLibrary.SuchPanel
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TabPage tabAktiva;
    private WindowsControlLibrary.FocusableGroupBox gbAktivaPos;
    private FiBuModul.AuswertungsAufbau.Bilanz.BilanzTreeView tvAktiva;
    private System.Windows.Forms.TabPage tabPassiva;
    private WindowsControlLibrary.FocusableGroupBox gbPassivaPos;
    private FiBuModul.AuswertungsAufbau.Bilanz.BilanzTreeView tvPassiva;
    private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl;
    private DatabaseLibrary.ZephirDataTable zdtBilanz;

    /// <summary>
    /// Die verwendeten Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code
    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
      this.tabAktiva = new System.Windows.Forms.TabPage();
      this.gbAktivaPos = new WindowsControlLibrary.FocusableGroupBox();
      this.tvAktiva = new FiBuModul.AuswertungsAufbau.Bilanz.BilanzTreeView();
      this.tabPassiva = new System.Windows.Forms.TabPage();
      this.gbPassivaPos = new WindowsControlLibrary.FocusableGroupBox();
      this.tvPassiva = new FiBuModul.AuswertungsAufbau.Bilanz.BilanzTreeView();
      this.tabControl.SuspendLayout();
      this.tabAktiva.SuspendLayout();
      this.gbAktivaPos.SuspendLayout();
      this.tabPassiva.SuspendLayout();
      this.gbPassivaPos.SuspendLayout();
      this.SuspendLayout();
      this.tabControl.ControlGuid = new System.Guid("574abccb-12fc-4c3d-96e3-40becc845e7c");
      this.tabControl.Controls.Add(this.tabAktiva);
      this.tabControl.Controls.Add(this.tabPassiva);
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl.Location = new System.Drawing.Point(0, 0);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(432, 400);
      this.tabControl.TabIndex = 1;
      this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
      this.tabAktiva.Controls.Add(this.gbAktivaPos);
      this.tabAktiva.Location = new System.Drawing.Point(4, 24);
      this.tabAktiva.Name = "tabAktiva";
      this.tabAktiva.Size = new System.Drawing.Size(424, 372);
      this.tabAktiva.TabIndex = 0;
      this.tabAktiva.Text = "Aktiva";
      this.gbAktivaPos.Controls.Add(this.tvAktiva);
      this.gbAktivaPos.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbAktivaPos.ForeColor = System.Drawing.Color.Black;
      this.gbAktivaPos.Location = new System.Drawing.Point(0, 0);
      this.gbAktivaPos.Name = "gbAktivaPos";
      this.gbAktivaPos.Size = new System.Drawing.Size(424, 372);
      this.gbAktivaPos.TabIndex = 0;
      this.gbAktivaPos.TabStop = false;
      this.gbAktivaPos.Text = "Positionen";
      this.tvAktiva.BackColor = System.Drawing.SystemColors.Window;
      this.tvAktiva.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tvAktiva.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tvAktiva.HideSelection = false;
      this.tvAktiva.LabelEdit = true;
      this.tvAktiva.Location = new System.Drawing.Point(3, 17);
      this.tvAktiva.Name = "tvAktiva";
      this.tvAktiva.Protected = false;
      this.tvAktiva.Size = new System.Drawing.Size(418, 352);
      this.tvAktiva.TabIndex = 1;
      this.tvAktiva.User = null;
      this.tabPassiva.Controls.Add(this.gbPassivaPos);
      this.tabPassiva.Location = new System.Drawing.Point(4, 24);
      this.tabPassiva.Name = "tabPassiva";
      this.tabPassiva.Size = new System.Drawing.Size(424, 372);
      this.tabPassiva.TabIndex = 1;
      this.tabPassiva.Text = "Passiva";
      this.tabPassiva.Visible = false;
      this.gbPassivaPos.Controls.Add(this.tvPassiva);
      this.gbPassivaPos.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbPassivaPos.ForeColor = System.Drawing.Color.Black;
      this.gbPassivaPos.Location = new System.Drawing.Point(0, 0);
      this.gbPassivaPos.Name = "gbPassivaPos";
      this.gbPassivaPos.Size = new System.Drawing.Size(424, 372);
      this.gbPassivaPos.TabIndex = 0;
      this.gbPassivaPos.TabStop = false;
      this.gbPassivaPos.Text = "Positionen";
      this.tvPassiva.BackColor = System.Drawing.SystemColors.Window;
      this.tvPassiva.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tvPassiva.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tvPassiva.LabelEdit = true;
      this.tvPassiva.Location = new System.Drawing.Point(3, 17);
      this.tvPassiva.Name = "tvPassiva";
      this.tvPassiva.Protected = false;
      this.tvPassiva.Size = new System.Drawing.Size(418, 352);
      this.tvPassiva.TabIndex = 1;
      this.tvPassiva.User = null;
      this.Controls.Add(this.tabControl);
      this.Name = "BilanzaufbauSuchPanel";
      this.Size = new System.Drawing.Size(432, 400);
      this.tabControl.ResumeLayout(false);
      this.tabAktiva.ResumeLayout(false);
      this.gbAktivaPos.ResumeLayout(false);
      this.tabPassiva.ResumeLayout(false);
      this.gbPassivaPos.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

    public BilanzaufbauSuchPanel()
    {
      this.InitializeComponent();      
      
      // Each tree is fixed to its side here, right after the designer code has created the
      // controls.
      this.tvAktiva.Seite = BilanzSeite.Aktiva;
      this.tvPassiva.Seite = BilanzSeite.Passiva;
    }

    public override Benutzerverwaltung.User User
    {
      set
      {
        // Null is passed on to both trees, but dbConn keeps its previous value in that case.
        this.user = value;
        this.tvAktiva.User = value;
        this.tvPassiva.User = value;

        if (value != null)
          this.dbConn = this.user.Datenbankverbindung;
      }
    }

    public BilanzTreeView AktiveTreeView
    {
      get
      {
        // Any tab other than Aktiva counts as Passiva, which is the same rule the Seite getter
        // uses.
        if (this.tabControl.SelectedTab == this.tabAktiva)
          return this.tvAktiva;
        else
          return this.tvPassiva;
      }
    }

    public BilanzTreeView TreeViewAktiva
    {
      get
      {
        return this.tvAktiva;
      }
    }

    public BilanzTreeView TreeViewPassiva
    {
      get
      {
        return this.tvPassiva;
      }
    }

    #region Methoden

    private void Suchen()
    {
      if (this.AktiveTreeView.Nodes != null)
      {
        // Puts the selection on the first visible node, so navigation starts at the top of the
        // rebuilt tree.
        this.AktiveTreeView.SelectedNode = this.AktiveTreeView.TopNode;
        this.AktiveTreeView.Select();
      }
      this.AktiveTreeView.Focus();
    }

    public override void SuchfeldFokussieren()
    {
      if (this.DesignMode) { return; }

    }

    public override void SucheBeginnen()
    {      
      // Tree and side are both taken from the selected tab, so they always describe the same side.
      this.Init(this.AktiveTreeView, this.Seite);
    }

    public BilanzSeite Seite
    {
      get
      {
        if (this.tabControl.SelectedTab == this.tabAktiva) return BilanzSeite.Aktiva;
        else
          return BilanzSeite.Passiva;
      }
      set
      {
        // Selecting the other tab raises SelectedIndexChanged, which reloads that side's tree.
        if (value == BilanzSeite.Aktiva) 
          this.tabControl.SelectedTab = this.tabAktiva;
        else
          this.tabControl.SelectedTab = this.tabPassiva;
      }
    }

    #endregion

    #region private Methoden
    private void Init(WindowsControlLibrary.BaseControls.ZephirTreeView treeView, BilanzSeite seite)
    {
      try
      {
        //Datentabelle fül1en
        this.zdtBilanz = Bilanzposition.Bilanz(seite);

        // Redrawing is suppressed while the nodes are cleared and rebuilt, and EndUpdate repaints
        // once at the end.
        treeView.BeginUpdate();

        #region Bilanzknoten erstellen und mit Daten füllen
        treeView.Nodes.Clear();
        this.zdtBilanz.First();
        // These hold the group IDs of the previous row and start at 0, so a first row with a
        // nonzero GruppeID1 opens a root node.
        int AktKomplexIDNode1 = 0;
        int AktKomplexIDNode2 = 0;

        // knot and knot2 hold the latest root and second-level nodes, and later rows attach
        // beneath them, so the rows must arrive ordered by GruppeID1, then GruppeID2.
        TreeNode knot = new TreeNode();
        TreeNode knot2 = new TreeNode();
        while (!this.zdtBilanz.EOF)
        {
          // Example: rows with (GruppeID1, GruppeID2) of (1,0), (1,5), (1,5), (2,0) give root A, B
          // under A, C under B, and a new root D. A group that reappears after another group gets
          // a second root node.
          if (AktKomplexIDNode1 != this.zdtBilanz.GetInt32("GruppeID1"))
          {
            //Wenn die Gruppenart der aktuellen Node (Knot) und der nächsten zum lesenden Datensatz
            //unterschiedlich ist, dann einfach eine neue Node generieren.
            knot = new TreeNode(this.zdtBilanz.GetString("aBezeichnung"));
            // Tag carries the position ID on every level, and the node text is the description.
            knot.Tag = this.zdtBilanz.GetInt32("BilanzpositionID");
            treeView.Nodes.Add(knot);
          }
          else if (AktKomplexIDNode2 != this.zdtBilanz.GetInt32("GruppeID2"))
          {
            knot2 = new TreeNode(this.zdtBilanz.GetString("aBezeichnung"));
            knot2.Tag = this.zdtBilanz.GetInt32("BilanzpositionID");
            knot.Nodes.Add(knot2);
          }
          else
          {
            TreeNode knot4 = new TreeNode(this.zdtBilanz.GetString("aBezeichnung"));
            knot4.Tag = this.zdtBilanz.GetInt32("BilanzpositionID");
            knot2.Nodes.Add(knot4);
          }
          AktKomplexIDNode1 = this.zdtBilanz.GetInt32("GruppeID1");
          AktKomplexIDNode2 = this.zdtBilanz.GetInt32("GruppeID2");
          this.zdtBilanz.Next();
        }
        #endregion

        // This runs before ExpandAll, so TopNode is the first root node.
        this.Suchen();

        treeView.ExpandAll();
        treeView.EndUpdate();
      }
      catch (Exception ex)
      {
        // Errors are reported through the notification event instead of being passed to the
        // caller.
        WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);

      }
    }
    #endregion

    private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The tree of the newly visible side is reloaded on every tab switch.
      this.SucheBeginnen();
    }
  }
}
