using WindowsControlLibrary.BaseControls;
using System.Windows.Forms;

using FormularModul;
using WindowsControlLibrary;

namespace AuswertungModul
  {
  partial class KstKontenblätterFormular
    {
    /// <summary>
    /// Designer Variable
    ///</summary>
    private System.ComponentModel.IContainer components;
    private ImageList imageList1;

    /// <summary>
    /// Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">Wahr, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls Falsch.</param>
    protected override void Dispose(bool disposing)
      {
      if (disposing && (components != null))
        {
        components.Dispose();
        }
      base.Dispose(disposing);
      }

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
      {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KstKontenblätterFormular));
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
      this.tabEinzel = new System.Windows.Forms.TabPage();
      this.ucKontenblätterSuchPanel = new AuswertungModul.KstKontenblätterSuchPanel();
      this.contextMenu2 = new System.Windows.Forms.ContextMenu();
      this.miEinzel = new System.Windows.Forms.MenuItem();
      this.miKontenliste = new System.Windows.Forms.MenuItem();
      this.ucSuchPanel = new AuswertungModul.KstKontenSuchPanel();
      this.tcFormular.SuspendLayout();
      this.tabEinzel.SuspendLayout();
      this.SuspendLayout();
      //
      // buAbbrechen
      //
      this.buAbbrechen.Location = new System.Drawing.Point(224, 616);
      this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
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
      this.imageList.Images.SetKeyName(15, "Info2.gif");
      this.imageList.Images.SetKeyName(16, "");
      this.imageList.Images.SetKeyName(17, "");
      this.imageList.Images.SetKeyName(18, "Historie.gif");
      this.imageList.Images.SetKeyName(19, "reload.gif");
      this.imageList.Images.SetKeyName(20, "lkw2.gif");
      //
      // toolBar
      //
      this.toolBar.Size = new System.Drawing.Size(1004, 50);
      //
      // buDrucken
      //
      this.buDrucken.DropDownMenu = this.contextMenu2;
      this.buDrucken.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
      this.buDrucken.Visible = true;
      //
      //buErweitern
      //
      this.buErweitern.Location = new System.Drawing.Point(328, 616);
      this.buErweitern.Size = new System.Drawing.Size(38, 24);
      //
      //buOK
      //
      this.buOK.Location = new System.Drawing.Point(120, 616);
      this.buOK.Size = new System.Drawing.Size(96, 24);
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
      this.imageList1.Images.SetKeyName(5, "");
      this.imageList1.Images.SetKeyName(6, "");
      this.imageList1.Images.SetKeyName(7, "");
      this.imageList1.Images.SetKeyName(8, "");
      this.imageList1.Images.SetKeyName(9, "");
      this.imageList1.Images.SetKeyName(10, "");
      //
      // tcFormular
      //
      this.tcFormular.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
      this.tcFormular.ControlGuid = new System.Guid("47f93c0c-33da-4f3e-b905-0015d266df66");
      this.tcFormular.Controls.Add(this.tabEinzel);
      this.tcFormular.ItemSize = new System.Drawing.Size(69, 18);
      this.tcFormular.Location = new System.Drawing.Point(448, 52);
      this.tcFormular.Name = "tcFormular";
      this.tcFormular.SelectedIndex = 0;
      this.tcFormular.Size = new System.Drawing.Size(555, 588);
      this.tcFormular.TabIndex = 1;
      //
      // tabEinzel
      //
      this.tabEinzel.Controls.Add(this.ucKontenblätterSuchPanel);
      this.tabEinzel.Location = new System.Drawing.Point(4, 22);
      this.tabEinzel.Name = "tabEinzel";
      this.tabEinzel.Size = new System.Drawing.Size(547, 562);
      this.tabEinzel.TabIndex = 1;
      this.tabEinzel.Text = "Einzelkontennachweis";
      //
      // ucKontenblätterSuchPanel
      //
      this.ucKontenblätterSuchPanel.AutomatischeSuche = true;
      this.ucKontenblätterSuchPanel.DisplayMax = 5000;
      this.ucKontenblätterSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ucKontenblätterSuchPanel.Jahr = null;
      this.ucKontenblätterSuchPanel.KstKtr = null;
      this.ucKontenblätterSuchPanel.Location = new System.Drawing.Point(0, 0);
      this.ucKontenblätterSuchPanel.Name = "ucKontenblätterSuchPanel";
      this.ucKontenblätterSuchPanel.ProtectedSperre = true;
      this.ucKontenblätterSuchPanel.Size = new System.Drawing.Size(547, 562);
      this.ucKontenblätterSuchPanel.SucheBeimStart = true;
      this.ucKontenblätterSuchPanel.TabIndex = 0;
      //
      // contextMenu2
      //
      this.contextMenu2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                  this.miEinzel,
                                                                                  this.miKontenliste});
      //
      // miEinzel
      //
      this.miEinzel.Index = 0;
      this.miEinzel.Text = "Einzelnachweis";
      this.miEinzel.Click += new System.EventHandler(this.miEinzel_Click);
      //
      // miKontenliste
      //
      this.miKontenliste.Index = 1;
      this.miKontenliste.Text = "Liste";
      this.miKontenliste.Click += new System.EventHandler(this.miKontenliste_Click);
      //
      // ucSuchPanel
      //
      this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                      | System.Windows.Forms.AnchorStyles.Left)));
      this.ucSuchPanel.AutomatischeSuche = true;
      this.ucSuchPanel.DisplayMax = 5000;
      this.ucSuchPanel.Location = new System.Drawing.Point(2, 52);
      this.ucSuchPanel.Name = "ucSuchPanel";
      this.ucSuchPanel.ProtectedSperre = true;
      this.ucSuchPanel.Size = new System.Drawing.Size(442, 590);
      this.ucSuchPanel.SucheBeimStart = true;
      this.ucSuchPanel.TabIndex = 46;
      //
      // KstKontenblätterFormular
      //
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(1004, 642);
      this.Controls.Add(this.tcFormular);
      this.Controls.Add(this.ucSuchPanel);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "KstKontenblätterFormular";
      this.Text = "Kostenstellen / Kostenträger";
      this.Controls.SetChildIndex(this.ucSuchPanel, 0);
      this.Controls.SetChildIndex(this.tcFormular, 0);
      this.Controls.SetChildIndex(this.buErweitern, 0);
      this.Controls.SetChildIndex(this.buOK, 0);
      this.Controls.SetChildIndex(this.buAbbrechen, 0);
      this.Controls.SetChildIndex(this.toolBar, 0);
      this.tcFormular.ResumeLayout(false);
      this.tabEinzel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

      }
    #endregion

        private ZephirTabControl tcFormular;
        private TabPage tabEinzel;
        private ContextMenu contextMenu2;
        private MenuItem miEinzel;
        private MenuItem miKontenliste;
        private KstKontenblätterSuchPanel ucKontenblätterSuchPanel;
        private KstKontenSuchPanel ucSuchPanel;

    }
  }
