namespace WaWi.Artikel.Rabatte.Ansichten {
  partial class VerkaufArtikelKundenpreiseDialog {
    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen, andernfalls False.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent() {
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
      this.gbDaten.Size = new System.Drawing.Size(486, 229);
      //
      // cobBezeichnung
      //
      this.cobBezeichnung.Size = new System.Drawing.Size(346, 23);
      //
      // buErweitert
      //
      this.buErweitert.Location = new System.Drawing.Point(12, 14);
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
      // ucLieferzeit
      //
      this.ucLieferzeit.Visible = false;
      //
      // label1
      //
      this.label1.Visible = false;
      //
      // cobWährung
      //
      this.cobWährung.Size = new System.Drawing.Size(72, 23);
      this.cobWährung.Visible = false;
      //
      // zlbWährung
      //
      this.zlbWährung.Visible = false;
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.Location = new System.Drawing.Point(400, 14);
      this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
      // 
      // buOK
      // 
      this.buOK.Location = new System.Drawing.Point(312, 14);
      this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
      //
      // buttonPanel
      //
      this.buttonPanel.Location = new System.Drawing.Point(0, 362);
      this.buttonPanel.Size = new System.Drawing.Size(486, 46);
      // 
      // VerkaufArtikelKundenpreiseDialog
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(486, 408);
      this.MinimumSize = new System.Drawing.Size(488, 200);
      this.Name = "VerkaufArtikelKundenpreiseDialog";
      this.Text = "Kundenpreise und Rabatte";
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
  }
}
