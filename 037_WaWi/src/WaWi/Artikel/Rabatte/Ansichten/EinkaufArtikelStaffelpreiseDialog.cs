/*
 * Edits a single purchase tiered price or discount. The supplier field is the dialog's main input,
 * while the article and supplier group boxes are set read-only. If the entry already has a
 * supplier, focus starts in the quantity field. Otherwise it starts in the supplier field.
 * Confirming with OK is refused until a supplier is chosen. Cancelling closes without this check.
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
  public class EinkaufArtikelStaffelpreiseDialog : RabattDialog
  {
    #region Vom Komponenten-Designer generierter Code
    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private IContainer components;

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.gbDaten.SuspendLayout();
      this.gbArtikel.SuspendLayout();
      this.gbKunden.SuspendLayout();
      this.gbLieferant.SuspendLayout();
      this.gbRabatt.SuspendLayout();
      this.buttonPanel.SuspendLayout();
      this.SuspendLayout();
      //
      // gbDaten
      //
      this.gbDaten.Size = new System.Drawing.Size(482, 293);
      //
      // cobBezeichnung
      //
      this.cobBezeichnung.Size = new System.Drawing.Size(346, 23);
      //
      // toolTip
      //
      this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
      //
      // cobRabattTyp
      //
      this.cobRabattTyp.Size = new System.Drawing.Size(112, 23);
      //
      // cobArtikelOderArtikelgruppe
      //
      this.cobArtikelOderArtikelgruppe.Size = new System.Drawing.Size(112, 23);
      //
      // cobKundeOderKundegruppe
      //
      this.cobKundeOderKundegruppe.Size = new System.Drawing.Size(112, 23);
      //
      // cobWährung
      //
      this.cobWährung.Size = new System.Drawing.Size(72, 23);
      //
      // toolTip
      //
      this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
      this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
      //
      // buttonPanel
      //
      this.buttonPanel.Location = new System.Drawing.Point(0, 423);
      //
      // Dialog
      //
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(482, 463);
      this.MinimumSize = new System.Drawing.Size(488, 200);
      this.Name = "EinkaufArtikelStaffelpreiseDialog";
      this.Text = "Staffelpreise und Rabatte";
      this.gbDaten.ResumeLayout(false);
      this.gbDaten.PerformLayout();
      this.gbArtikel.ResumeLayout(false);
      this.gbKunden.ResumeLayout(false);
      this.gbLieferant.ResumeLayout(false);
      this.gbRabatt.ResumeLayout(false);
      this.gbRabatt.PerformLayout();
      this.buttonPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

    #endregion

    public EinkaufArtikelStaffelpreiseDialog(Rabatt R, AnzeigeFilter AnzeigeFilter)
      : base(R, AnzeigeFilter)
    {
      InitializeComponent();
      if (User.Current == null)
        return;

      // The extended options start collapsed each time the dialog opens.
      Erweitert = false;
      SetHauptControl(ucLieferant);

      
      // The article cannot be changed here because the calling list already fixes it.
      SetEditable(gbArtikel, false);
      SetEditable(gbLieferant, false);
      

      // An existing supplier means only the quantity and price values are likely to need editing,
      // so focus skips the supplier field.
      if (R.Lieferant != null)
        ActiveControl = tbMenge;
      else
        ActiveControl = ucLieferant;

    }
    protected override  void OnClosing(CancelEventArgs e)
    {
      // The supplier check runs only for OK, so Escape or Cancel always closes the dialog.
      if (DialogResult == System.Windows.Forms.DialogResult.OK)
      {
        if (ucLieferant.Lieferant == null)
        {
          ZephirEvents.Notification(Sprachtools.Translate("Sie müssen einen Lieferanten eingeben."));
          // Setting Cancel keeps the dialog open, and the early return skips the base handler for
          // this close attempt.
          e.Cancel = true;
          return;
        }
      }
      // The base handler is reached only when the supplier check passes or the dialog was not
      // confirmed.
      base.OnClosing(e);
    }

  }
}
