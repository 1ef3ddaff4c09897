/*
 * Read-only viewing window for the purchase tiered prices of one article. It hosts an
 * EinkaufArtikelStaffelpreiseControl that fills the group box. The constructor that takes an
 * article hides OK, hands the article to the control and switches off adding entries. The window
 * is therefore closed only through the cancel button. That button is relabelled "Schließen" when
 * no article is given or no user is logged in.
 */
#nullable disable
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Rabatte.Ansichten
{
  public class EinkaufArtikelStaffelpreisePPSDialog : ZephirDialog
  {
    #region Vom Komponenten-Designer generierter Code
    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.Windows.Forms.GroupBox groupBox1;
    /// <summary>
    /// Embedded list that loads and shows the entries. It is created with AllowNew, Protected and
    /// StaffelImportierenMöglich all false.
    /// </summary>
    private EinkaufArtikelStaffelpreiseControl ucEinkaufArtikelStaffelpreiseControl;

    private IContainer components;

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Vom Komponenten-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.ucEinkaufArtikelStaffelpreiseControl = new WaWi.Artikel.Rabatte.Ansichten.EinkaufArtikelStaffelpreiseControl();
      this.buttonPanel.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(397, 6);
      this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(316, 6);
      this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
      // 
      // buttonPanel
      // 
      this.buttonPanel.Location = new System.Drawing.Point(0, 312);
      this.buttonPanel.Size = new System.Drawing.Size(484, 40);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.ucEinkaufArtikelStaffelpreiseControl);
      this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(484, 312);
      this.groupBox1.TabIndex = 1001;
      this.groupBox1.TabStop = false;
      // 
      // ucEinkaufArtikelStaffelpreiseControl
      // 
      this.ucEinkaufArtikelStaffelpreiseControl.AllowNew = false;
      this.ucEinkaufArtikelStaffelpreiseControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ucEinkaufArtikelStaffelpreiseControl.Location = new System.Drawing.Point(3, 17);
      this.ucEinkaufArtikelStaffelpreiseControl.Name = "ucEinkaufArtikelStaffelpreiseControl";
      this.ucEinkaufArtikelStaffelpreiseControl.Protected = false;
      this.ucEinkaufArtikelStaffelpreiseControl.Rabatte = null;
      this.ucEinkaufArtikelStaffelpreiseControl.Size = new System.Drawing.Size(478, 292);
      this.ucEinkaufArtikelStaffelpreiseControl.StaffelImportierenMöglich = false;
      this.ucEinkaufArtikelStaffelpreiseControl.TabIndex = 0;
      // 
      // EinkaufArtikelStaffelpreisePPSDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(484, 352);
      this.Controls.Add(this.groupBox1);
      this.Name = "EinkaufArtikelStaffelpreisePPSDialog";
      this.Text = "Staffelpreise und Rabatte";
      this.Controls.SetChildIndex(this.buttonPanel, 0);
      this.Controls.SetChildIndex(this.groupBox1, 0);
      this.buttonPanel.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    #endregion

    public EinkaufArtikelStaffelpreisePPSDialog()
    {
      InitializeComponent();
      if (User.Current == null)
        return;
    }

    public EinkaufArtikelStaffelpreisePPSDialog(WaWi.Artikel.Artikelstamm.Artikel Artikel)
      : this()
    {
      // The button label changes only in these cases. With an article and a logged-in user it
      // keeps its base text.
      if (Artikel == null || User.Current == null)
        buAbbrechen.Text = Sprachtools.Translate("Schließen");

      buOK.Visible = false;

      // This assignment runs the control's Artikel setter, which queries the entries for this
      // article. A null article leaves the list empty.
      ucEinkaufArtikelStaffelpreiseControl.Artikel = Artikel;
      // AllowNew is set to false again after loading. The toggle is wrapped in Initialisierung as
      // in the control's own constructor.
      ucEinkaufArtikelStaffelpreiseControl.Initialisierung = true;
      ucEinkaufArtikelStaffelpreiseControl.AllowNew = false;
      ucEinkaufArtikelStaffelpreiseControl.Initialisierung = false;
    }

  }
}
